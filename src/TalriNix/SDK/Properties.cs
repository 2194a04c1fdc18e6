using TalriNix.SDK.UnitySDK;

namespace TalriNix.SDK
{
	/// <summary>
	/// The game's settings: the native SDK's property where the SDK is present, else the settings
	/// file that CoreCmp loaded, else the default.
	/// </summary>
	public static class Properties {
		public static string Get(string key, string def_val) {
			if (Natives.Available()) {
				return Natives.stringsGetPropertyStrDef(key, def_val);
			}
			string val;
			if (UserProperties.htUserProperties != null && UserProperties.htUserProperties.TryGetValue(key, out val)) {
				return val;
			}
			return def_val;
		}//func
	}//cls
}//namespace
