// Stand-in for the Amazon GameCircle sign-in service. Init makes it ready, and a request for the
// achievements answers with the ids it was configured with, at the progress last reported, each
// half a second later, as a network round trip; overlays and scores are recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Amazon.GameCircle
{
	/// <summary>What the service holds for this game: its achievement ids, in order.</summary>
	public static class GameCircleConfig
	{
		public static List<string> AchievementIds = new List<string>();
		internal static readonly Dictionary<string, float> progress = new Dictionary<string, float>();
		internal static bool ready;
	}
}

public static class AGSClient
{
	public static event Action ServiceReadyEvent;
	public static event Action<string> ServiceNotReadyEvent;

	public static void Init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync)
	{
		Player.After(0.5f, () =>
		{
			Amazon.GameCircle.GameCircleConfig.ready = true;
			Player.Report("GameCircle signed in");
			if (ServiceReadyEvent != null) ServiceReadyEvent();
		});
	}

	public static bool IsServiceReady() { return Amazon.GameCircle.GameCircleConfig.ready; }
}

public class AGSAchievement
{
	public string id;
	public float progress;
}

public static class AGSAchievementsClient
{
	public static event Action<List<AGSAchievement>> RequestAchievementsSucceededEvent;
	public static event Action<string> RequestAchievementsFailedEvent;

	public static void RequestAchievements() { Player.After(0.5f, Answer); }

	static void Answer()
	{
		if (!AGSClient.IsServiceReady())
		{
			if (RequestAchievementsFailedEvent != null) RequestAchievementsFailedEvent("service not ready");
			return;
		}
		var list = Amazon.GameCircle.GameCircleConfig.AchievementIds.Select(id =>
		{
			float p;
			Amazon.GameCircle.GameCircleConfig.progress.TryGetValue(id, out p);
			return new AGSAchievement { id = id, progress = p };
		}).ToList();
		if (RequestAchievementsSucceededEvent != null) RequestAchievementsSucceededEvent(list);
	}

	public static void UpdateAchievementProgress(string achievementId, float progress)
	{
		Amazon.GameCircle.GameCircleConfig.progress[achievementId] = progress;
		Player.Report("GameCircle achievement " + achievementId + " " + progress + "%");
	}

	public static void ShowAchievementsOverlay() { Player.Report("GameCircle achievements overlay"); }
}

public static class AGSLeaderboardsClient
{
	public static void SubmitScore(string leaderboardId, long score) { Player.Report("GameCircle score " + leaderboardId + " " + score); }
	public static void ShowLeaderboardsOverlay() { Player.Report("GameCircle leaderboards overlay"); }
}
