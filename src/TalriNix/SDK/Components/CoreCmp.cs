using System.IO;
using UnityEngine;
using TalriNix.SDK.UnitySDK;

namespace TalriNix.SDK.Components
{
	/// <summary>
	/// The SDK's component: loads the game's settings before any other script starts, and hands its
	/// initialisation parameters to the DrawCmp beside it.
	/// </summary>
	public class CoreCmp : MonoBehaviour {
		/// <summary>The plain "key: value" settings file, in StreamingAssets.</summary>
		public const string SETTINGS_FILE = "sdksettings.txt";

		public string	locales;
		public bool		separateFiles;
		public int		achievementsCount;
		public int		rmsProtocol;
		public int		xorKey;

		/// <summary>Whether the SDK draws over the game; DrawCmp does nothing while it is off.</summary>
		public static bool SDKDraw = true;
		public static bool ServerPropertyLoaded = false;

		void Awake() {
			UserProperties.htUserProperties = UserProperties.getSettings(Path.Combine(Application.streamingAssetsPath, SETTINGS_FILE));
			ServerPropertyLoaded = UserProperties.htUserProperties != null;

			DrawCmp draw = GetComponent<DrawCmp>();
			if (draw != null) {
				draw.SetInitSDKParams(this);
			}
		}
	}
}
