namespace TalriNix.SDK
{
	/// <summary>
	/// One row of a score table, as the SDK's get-scores callback hands it to the game.
	/// </summary>
	public class Scores {
		public int Position;
		public string Name;
		public long Score;
	}

	/// <summary>
	/// A user of a social network.
	/// </summary>
	public class SNUser {
		public string id;
	}
}
