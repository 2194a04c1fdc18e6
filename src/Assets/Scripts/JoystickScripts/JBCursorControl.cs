using UnityEngine;

namespace Assets.Scripts.JoystickScripts
{
	/// <summary>
	/// The frame that marks the button the gamepad has selected.
	/// </summary>
	public class JBCursorControl : MonoBehaviour
	{
		public bool isActive {
			get { return gameObject.activeSelf; }
		}

		public void SetActiveF(bool active) {
			gameObject.SetActive(active);
		}

		public void SetPosition(Vector3 position) {
			transform.position = position;
		}

		/// <summary>
		/// The frame takes the size of the button it marks.
		/// </summary>
		public void ReDraw(float scale) {
			transform.localScale = new Vector3(scale, scale, 1f);
		}
	}
}
