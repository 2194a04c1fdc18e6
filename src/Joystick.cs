using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.JoystickScripts;

/// <summary>
/// Gamepad helpers for the menus: which pad is connected, the rows of buttons the pad moves
/// through, and the selection frame.
/// </summary>
public static class Joystick {
	private static GameObject last_donate;

	public static bool Detect() {
		return Input.GetJoystickNames().Any(name => !string.IsNullOrEmpty(name));
	}

	/// <summary>
	/// Adds a button to a row only while it is shown.
	/// </summary>
	public static void AddJbButtonToCollection(List<GameObject> collection, GameObject button) {
		if (button != null && button.activeSelf) {
			collection.Add(button);
		}
	}

	public static void RemoveFromJbButtonCollections(List<GameObject> collection, GameObject button) {
		collection.Remove(button);
	}

	/// <summary>
	/// On a move to another row, the button of that row nearest across to the one selected now.
	/// </summary>
	public static int GetNeedButUsePosition(List<GameObject> collection, int max_lvl, int hor_cur, GameObject cur_sjb) {
		if (cur_sjb == null || collection == null || collection.Count == 0) {
			return hor_cur;
		}
		float x = cur_sjb.transform.position.x;
		int nearest = 0;
		for (int i = 1; i < collection.Count; i++) {
			if (Mathf.Abs(collection[i].transform.position.x - x) < Mathf.Abs(collection[nearest].transform.position.x - x)) {
				nearest = i;
			}
		}
		return nearest;
	}

	/// <summary>
	/// A store button's price and label take its colour too; reset gives the last one back its
	/// colour.
	/// </summary>
	public static void SetColorForDonate(GameObject button, Color color, bool reset = false) {
		if (reset) {
			button = last_donate;
		}
		if (button == null || !button.name.StartsWith("don_")) {
			return;
		}
		last_donate = button;
		foreach (Transform child in button.transform) {
			if (child.renderer != null) {
				child.renderer.material.color = color;
			}
		}
	}

	public static void ReDrawJBC(Vector3 position, float scale, List<GameObject> collection, int hor_cur, JBCursorControl cursor) {
		cursor.SetPosition(position);
		if (!cursor.isActive) {
			cursor.SetActiveF(true);
		}
		cursor.ReDraw(scale);
	}

	public static void ShowJbHelp(GameObject popup) {
		popup.SetActive(true);
	}

	public static void CloseJbHelp(GameObject popup) {
		popup.SetActive(false);
	}

	/// <summary>
	/// Without a pad the frame goes and the selected button gets its colour back.
	/// </summary>
	public static void UpdatingJbCursor(bool hasJoystick, JBCursorControl cursor, GameObject cur_sjb, Color color) {
		if (hasJoystick) {
			return;
		}
		if (cursor.isActive) {
			cursor.SetActiveF(false);
		}
		if (cur_sjb != null) {
			cur_sjb.renderer.material.color = color;
		}
	}
}
