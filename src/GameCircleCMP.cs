/*
 * Starts the AGS service in Start, but only when the AMAZONPRDCTS property is non-empty, and
 * tracks progress in static flags. When the service reports ready while UploadAchievementsOnRedy
 * is set, it requests the achievement list. The success handler stores that list in Achievements
 * and, if the upload flag is still set, calls Menu.UploadAmazonAchievement and clears every
 * request flag. Handlers are attached in Start and removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameCircleCMP : MonoBehaviour
{
    public const bool usesLeaderboards = true;
    public const bool usesAchievements = true;
    public const bool usesWhispersync = false;

    public static bool InitializeRun;
    public static bool RequestedAchievements;
    public static bool RequestAchievementsRun;
    public static bool UploadAchievementsOnRedy;
    public static List<AGSAchievement> Achievements
    {
        get;
        private set;
    }

    void Start()
    {
        // Statics outlive this component, so Start resets them to drop any values left by an
        // earlier instance.
        InitializeRun = false;
        UploadAchievementsOnRedy = false;
        RequestAchievementsRun = false;
        RequestedAchievements = false;

        AGSClient.ServiceReadyEvent += serviceReadyHandler;
        AGSClient.ServiceNotReadyEvent += serviceNotReadyHandler;

        AGSAchievementsClient.RequestAchievementsSucceededEvent += RequestAchievementsSucceeded;
        AGSAchievementsClient.RequestAchievementsFailedEvent += RequestAchievementsFailed;

        // Without the property, no service starts and the flags stay false, though the handlers
        // stay attached.
        if (TalriNix.SDK.Properties.Get("AMAZONPRDCTS", string.Empty) == string.Empty) return;
        AGSClient.Init(true, true, false);
        InitializeRun = true;
    }

    void OnDestroy()
    {
        AGSClient.ServiceReadyEvent -= serviceReadyHandler;
        AGSClient.ServiceNotReadyEvent -= serviceNotReadyHandler;
        AGSAchievementsClient.RequestAchievementsSucceededEvent -= RequestAchievementsSucceeded;
        AGSAchievementsClient.RequestAchievementsFailedEvent -= RequestAchievementsFailed;
    }

    void RequestAchievementsFailed(string error)
    {
        Debug.Log("Achievements Request is not ready with error: " + error);
        RequestAchievementsRun = false;
        RequestedAchievements = false;
    }

    void RequestAchievementsSucceeded(List<AGSAchievement> achievements)
    {
        Debug.Log("Achievements Request is ready");
        Achievements = achievements;
        if (UploadAchievementsOnRedy)
        {
            Menu.UploadAmazonAchievement();
            UploadAchievementsOnRedy = false;
            RequestAchievementsRun = false;
            RequestedAchievements = false;
            return;
        }
        // RequestedAchievements marks a stored list; the upload branch above leaves it false
        // because the upload has already run.
        RequestAchievementsRun = false;
        RequestedAchievements = true;
    }

    void serviceNotReadyHandler(string error)
    {
        Debug.Log("Service is not ready with error: " + error);
        InitializeRun = false;
    }

    void serviceReadyHandler()
    {
        Debug.Log("Service is ready");
        // Both the ready and not-ready handlers clear InitializeRun, so it is true only while Init
        // awaits a reply.
        InitializeRun = false;
        if (UploadAchievementsOnRedy)
        {
            RequestAchievementsRun = true;
            AGSAchievementsClient.RequestAchievements();
        }
    }
}
