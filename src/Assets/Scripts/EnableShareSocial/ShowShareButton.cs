namespace Assets.Scripts.EnableShareSocial
{
	/// <summary>
	/// Whether the share button shows: the settings name at least one share network. The flags are
	/// the ones Translate reads, one character a network, '0' for off.
	/// </summary>
	public static class ShowShareButton
	{
		public static bool Show() {
			string lang = Translate.GetApplicationSystemLanguageName();
			string flags = TalriNix.SDK.Properties.Get((lang == "Russian" || lang == "Ukrainian") ? "SSLSTRU" : "SSLST", string.Empty);
			return flags.Trim('0') != string.Empty;
		}
	}
}
