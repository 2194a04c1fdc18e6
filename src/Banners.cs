/// <summary>
/// The game's screen state, which StateChanger turns into banner visibility, and the key that
/// marks ads as bought.
/// </summary>
public class Banners {
	public enum state {
		loading,
		logo,
		window,
		game,
		selectLevel,
		garage,
		menu,
		EndOfRace,
		DonateMenu,
		exitMenu
	}

	public static state gameState = state.loading;
	/// <summary>
	/// 329 (saved as 329 or 3290) means ads were bought.
	/// </summary>
	public static int other_key = 0;
	public static bool final_window_Active = false;
}
