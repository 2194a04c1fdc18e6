using UnityEngine;

namespace Assets.Scripts.JoystickScripts
{
	/// <summary>
	/// Reads the gamepad beside the Menu and presses its buttons through Menu.PressJButton: 1-4 the
	/// left stick's left, right, down and up, 5 A, 6 B (fire), 7/8 RB held and let go (pedal), 9/10
	/// X held and let go (nitro), 11/14/13 the right stick left, right and back to the middle
	/// (steering), 12 start, 15 back.
	/// </summary>
	public class JoysticController : MonoBehaviour
	{
		private static bool navigateBlocked = false;
		private Menu menu;
		private int lastHorizontal;
		private int lastVertical;
		private int lastSteer;
		private bool lastPedal;
		private bool lastNitro;

		/// <summary>
		/// While blocked, the left stick (1-4) moves nothing.
		/// </summary>
		public static void BlockNavigateButtons() {
			navigateBlocked = true;
		}

		public static void UnblockNavigateButtons() {
			navigateBlocked = false;
		}

		void Start() {
			menu = GetComponent<Menu>();
		}

		private static int Direction(string axis) {
			float value = Input.GetAxis(axis);
			return value > 0.5f ? 1 : value < -0.5f ? -1 : 0;
		}

		void Update() {
			int horizontal = Direction("Horizontal");
			int vertical = Direction("Vertical");
			if (!navigateBlocked) {
				// A push counts once, when the stick leaves the middle.
				if (horizontal != lastHorizontal && horizontal != 0) {
					menu.PressJButton(horizontal < 0 ? 1 : 2);
				}
				if (vertical != lastVertical && vertical != 0) {
					menu.PressJButton(vertical < 0 ? 3 : 4);
				}
			}
			lastHorizontal = horizontal;
			lastVertical = vertical;

			if (Input.GetKeyDown(KeyCode.JoystickButton0)) {
				menu.PressJButton(5);
			}
			if (Input.GetKeyDown(KeyCode.JoystickButton1)) {
				menu.PressJButton(6);
			}
			bool pedal = Input.GetKey(KeyCode.JoystickButton5);
			if (pedal != lastPedal) {
				menu.PressJButton(pedal ? 7 : 8);
				lastPedal = pedal;
			}
			bool nitro = Input.GetKey(KeyCode.JoystickButton2);
			if (nitro != lastNitro) {
				menu.PressJButton(nitro ? 9 : 10);
				lastNitro = nitro;
			}
			int steer = Direction("Right Horizontal");
			if (steer != lastSteer) {
				menu.PressJButton(steer < 0 ? 11 : steer > 0 ? 14 : 13);
				lastSteer = steer;
			}
			if (Input.GetKeyDown(KeyCode.JoystickButton7)) {
				menu.PressJButton(12);
			}
			if (Input.GetKeyDown(KeyCode.JoystickButton6)) {
				menu.PressJButton(15);
			}
		}
	}
}
