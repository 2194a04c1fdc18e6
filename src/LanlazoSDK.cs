/*
 * Bridges game code to a Java plugin on Android through Unity's JNI wrappers. A static constructor
 * fetches one plugin instance from the Java adapter class and keeps it in a shared static field.
 * Every public method then checks the platform, logs its own name and forwards its arguments to a
 * Java method of the same name on that instance. On other platforms each call returns at once and
 * nothing is sent. The nested enums and string constants give callers fixed codes and event names
 * to pass in.
 */
using UnityEngine;

public class LanlazoSDK
{
    /// Various codes to report the result back
    public enum LanlazoExitCodes
    {
        /// <summary>
        /// Numbering starts at 1, so default(LanlazoExitCodes) is 0 and matches no named code.
        /// </summary>
        OK = 1,
        UNAVAILABLE = 2,
        START_NATIVE_STORE = 3,
        GO_TO_GAME_SHOP = 4
    }

    /// Various failure codes
    public enum StoreFailureReasons
    {
        /// <summary>
        /// These numbers are sent as plain ints by trackStorePurchaseFailure(StoreFailureReasons),
        /// so changing a value changes what the Java side receives even though the names stay the
        /// same.
        /// </summary>
        USER_CANCELED = 0,
        ERROR = 1,
        SIGNATURE_VERIFICATION = 2
    }

    /// Different Lanlazo events
    public static class LanlazoEventNames
    {
        /// <summary>
        /// Only the string values reach the plugin, passed as eventName to track; the field names
        /// themselves are never sent.
        /// </summary>
        public const string NEW_PLAYER = "newPlayer";
        public const string CLIENT_DEVICE = "clientDevice";
        public const string GAME_STARTED = "gameStarted";
        public const string LEVEL_UP = "levelUp";
        public const string TRANSACTION = "transaction";
        public const string UI_INTERACTION = "uiInteraction";
        public const string OPTIONS = "options";

        public const string ACHIEVEMENT = "achievement";
        public const string CHARACTER_CREATED = "characterCreated";
        public const string CHARACTER_DELETED = "characterDeleted";
        public const string CHARACTER_UPDATED = "characterUpdated";
        public const string ENGAGEMENT = "engagement";
        public const string FEATURE_UNLOCKED = "featureUnlocked";
        public const string GAME_ENDED = "gameEnded";
        public const string GIFT_RECEIVED = "giftReceived";
        public const string GIFT_SENT = "giftSent";
        public const string GROUP = "group";
        public const string HAND_ACTION = "handAction";
        public const string HAND_SUMMARY = "handSummary";
        public const string HELP = "help";
        public const string INVITE_RECEIVED = "inviteReceived";
        public const string INVITE_SENT = "inviteSent";
        public const string ITEM_ACTIONED = "itemActioned";
        public const string ITEM_COLLECTED = "itemCollected";
        public const string JOIN_TABLE = "joinTable";
        public const string MATCH_DRAWN = "matchDrawn";
        public const string MATCH_LOST = "matchLost";
        public const string MATCH_OBJECTIVE = "matchObjective";
        public const string MATCH_STARTED = "matchStarted";
        public const string MATCH_SUMMARY = "matchSummary";
        public const string MATCH_WON = "matchWon";
        public const string MESSAGE_RECEIVED = "messageReceived";
        public const string MESSAGE_SENT = "messageSent";
        public const string MISSION_ABANDONED = "missionAbandoned";
        public const string MISSION_COMPLETED = "missionCompleted";
        public const string MISSION_FAILED = "missionFailed";
        public const string MISSION_STARTED = "missionStarted";
        public const string PLAYER_ASSIST = "playerAssist";
        public const string PLAYER_DEFEATED = "playerDefeated";
        public const string PLAYER_HEALED = "playerHealed";
        public const string PLAYER_KILL = "playerKill";
        public const string PLAYER_SPAWNED = "playerSpawned";
        public const string PRODUCT_VIEWED = "productViewed";
        public const string SHOP_ENTERED = "shopEntered";
        public const string SKILL_UPGRADED = "skillUpgraded";
        public const string SKILL_USED = "skillUsed";
        public const string SOCIAL = "social";
        public const string SOCIAL_REWARD = "socialReward";
        public const string SPIN_SUMMARY = "spinSummary";
        public const string SUPPORT = "support";

        // adnetwork-callbacks
        public const string GAME_INITIALIZED = "gameInitialized";
        public const string THIRD_PARTY_AD_SHOWN = "thirdPartyAdShown";
        public const string THIRD_PARTY_AD_CLOSED = "thirdPartyAdClosed";

        // playstore
        public const string PLAYSTORE_PURCHASE_STARTED = "storeStarted";
        public const string PLAYSTORE_PURCHASE_SUCCESS = "storeSuccess";
        public const string PLAYSTORE_PURCHASE_FAILURE = "storeFailed";
    }

    //--------------------------------------------------------------------------

    private static AndroidJavaObject _plugin;

    /// <summary>
    /// The static constructor runs once, before the first static method call, so the plugin is
    /// fetched on the first SDK call. Off Android it returns early and _plugin stays null, which is
    /// why every method below repeats the platform check; dropping a check would make that method
    /// throw NullReferenceException in the editor or on other platforms.
    /// </summary>
    static LanlazoSDK()
    {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
        // The using block releases only the Java class reference; the object returned by the
        // static "instance" method is kept in _plugin and is not disposed here.
        using (var pluginClass = new AndroidJavaClass("com.lanlazo.unity.adapter.Adapter")) {
            _plugin = pluginClass.CallStatic<AndroidJavaObject>("instance");
        }
    }

    //--------------------------------------------------------------------------

    public static void setLogEnabled(bool enable)
    {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
        Debug.Log("LanlazoSDK: call setLogEnabled");
        // Call finds the Java method by this name and the types of the arguments, so a rename or
        // type change on either side fails only at run time, not at compile time.
        _plugin.Call("setLogEnabled", enable);
    }

    public static void setAppUserId(string appUserId)
    {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
        Debug.Log("LanlazoSDK: call setAppUserId");
        _plugin.Call("setAppUserId", appUserId);
    }

    public static void startPurchase(string sku, bool showMenu, string developerPayload)
    {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
        Debug.Log("LanlazoSDK: call startPurchase");
        // Arguments go in this order: sku, showMenu, developerPayload. The Java method must take a
        // string, a boolean and a string in the same order.
        _plugin.Call("startPurchase", sku, showMenu, developerPayload);
    }

    public static void showNotification()
    {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
        Debug.Log("LanlazoSDK: call showNotification");
        // No arguments are passed, so this matches only a parameterless Java method of this name.
        _plugin.Call("showNotification");
    }

    public static void startLanlazoCenter(string developerPayload)
    {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
        Debug.Log("LanlazoSDK: call startLanlazoCenter");
        _plugin.Call("startLanlazoCenter", developerPayload);
    }

    public static void track(string eventName)
    {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
        Debug.Log("LanlazoSDK: call track");
        // Both track overloads call the same Java name; the argument count decides which Java
        // overload runs.
        _plugin.Call("track", eventName);
    }

    public static void track(string eventName, string jsonParams)
    {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
        Debug.Log("LanlazoSDK: call track");
        // jsonParams is sent as an opaque string; nothing here parses it or checks that it is
        // valid JSON.
        _plugin.Call("track", eventName, jsonParams);
    }

    public static void trackStorePurchaseStarted(string sku)
    {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
        Debug.Log("LanlazoSDK: call trackStorePurchaseStarted");
        _plugin.Call("trackStorePurchaseStarted", sku);
    }

    public static void trackStorePurchaseSuccess(string sku)
    {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
        Debug.Log("LanlazoSDK: call trackStorePurchaseSuccess");
        _plugin.Call("trackStorePurchaseSuccess", sku);
    }

    public static void trackStorePurchaseFailure()
    {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
        Debug.Log("LanlazoSDK: call trackStorePurchaseFailure");
        // This overload sends no reason code at all; the overload below passes one.
        _plugin.Call("trackStorePurchaseFailure");
    }

    public static void trackStorePurchaseFailure(StoreFailureReasons reason)
    {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
        Debug.Log("LanlazoSDK: call trackStorePurchaseFailure");
        // The enum is cast to int because JNI has no C# enum type; for example,
        // SIGNATURE_VERIFICATION arrives as 2 and USER_CANCELED as 0.
        _plugin.Call("trackStorePurchaseFailure", (int)reason);
    }
}
