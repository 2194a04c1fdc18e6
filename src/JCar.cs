using UnityEngine;

/// <summary>
/// The car component on each car prefab, with the car state that the menus share. The driving
/// itself is not part of these scripts.
/// </summary>
public class JCar : MonoBehaviour {
	public static Menu menu;
	public static int credits = 0;
	/// <summary>
	/// The car's tank, in hundredths of a litre, as the global fuel is counted.
	/// </summary>
	public static float fuel = 0;
	public static bool is_pause = false;
	public static bool isShowAchive = false;
	public static int current_tutorial_step = 0;
	public static GameObject tutorial_text;

	public static int engine_lvl;
	public static int wheels_lvl;
	public static int fuel_lvl;
	public static int saw_lvl;
	public static int nitro_lvl;
	public static int gun_lvl;

	public int scores = 0;

	void Awake() {
		menu = Menu.instance;
	}

	/// <summary>
	/// Shows the hint prefab of the given type above the car, with the text on its TextMesh.
	/// </summary>
	public void DisplayHints(int type, string text) {
		GameObject hint = (GameObject) Instantiate(menu.prefab_hints[type], transform.position, Quaternion.identity);
		TextMesh hint_text = hint.GetComponent<TextMesh>();
		if (hint_text != null) {
			hint_text.text = text;
		}
	}

	/// <summary>
	/// Counts a killed zombie in the saved counter that the achievements and the rank read.
	/// </summary>
	public void ZombieKill() {
		PlayerPrefs.SetInt("ach_1", PlayerPrefs.GetInt("ach_1") + 1);
	}
}
