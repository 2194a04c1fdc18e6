/*
 * Pins this object to a screen edge midpoint or corner chosen by CurPos by converting that screen
 * point to world space through uiCamera, keeping the object's own z.
 */
using UnityEngine;

public class ScreenPoser : MonoBehaviour {
	public Camera uiCamera;
	public Vector2 position;

	public enum Position {
		Left,
		LeftTop,
		LeftBottom,
		Right,
		RightTop,
		RightBottom,
		Bottom,
		Top
	}

	public Position CurPos;

	private void Start() {
		updatePosition();

		// Turns off the GUILayout pass for this behaviour.
		useGUILayout = false;
	}

	private void updatePosition() {
		Vector3 v;

		// Example: on a 1280 by 720 screen, Right uses screen point (1280, 360) and RightTop uses
		// (1280, 720); an unlisted value falls back to the bottom-left corner, the same as
		// LeftBottom.
		switch (CurPos) {
		case Position.Top:
			v = uiCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height, 0));
			break;
		case Position.Right:
			v = uiCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height / 2f, 0));
			break;
		case Position.RightTop:
			v = uiCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
			break;
		case Position.RightBottom:
			v = uiCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
			break;
		case Position.Bottom:
			v = uiCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2f, 0, 0));
			break;
		case Position.Left:
			v = uiCamera.ScreenToWorldPoint(new Vector3(0, Screen.height / 2f, 0));
			break;
		case Position.LeftTop:
			v = uiCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
			break;
		case Position.LeftBottom:
			v = uiCamera.ScreenToWorldPoint(new Vector3(0, 0, 0));
			break;
		default:
			v = uiCamera.ScreenToWorldPoint(new Vector3(0, 0, 0));
			break;
		}
			
		transform.position = new Vector3(v.x, v.y, transform.position.z);
	}

	/// <summary>
	/// Recomputed every frame so the anchor follows changes in resolution or orientation.
	/// </summary>
	private void Update() {
		updatePosition();
	}

	protected void OnDrawGizmos() {
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position, 0.5f);
	}
}
