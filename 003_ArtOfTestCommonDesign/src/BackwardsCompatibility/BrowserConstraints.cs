namespace ArtOfTest.Common.Design.BackwardsCompatibility
{
	/// <summary>
	/// Use in FindParams to indicate in which browser a given FindParams applies
	/// </summary>
	public enum BrowserConstraints
	{
		#region Constraints

		/// <summary>
		/// AllBrowsers is 0, the default value of this enum.
		/// </summary>
		AllBrowsers = 0,
		InternetExplorerOnly,
		FirefoxOnly,
		SafariOnly,
		ChromeOnly,
		MicrosoftEdgeOnly,
		EdgeChromiumOnly

		#endregion
	}
}
