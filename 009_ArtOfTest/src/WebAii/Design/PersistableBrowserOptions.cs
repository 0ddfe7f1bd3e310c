using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The browser a project keeps as its choice for recording and quick execution
    /// (UserSettings.SelectedBrowserOption). Except for AskEverytime and UserDefaultBrowser, each
    /// member is named as the BrowserType it stands for.
    /// </summary>
    [DataContract]
    public enum PersistableBrowserOptions
    {
        /// <summary>
        /// No browser is kept: the user is asked each time.
        /// </summary>
        [EnumMember]
        AskEverytime,

        /// <summary>
        /// The browser the operating system opens by default.
        /// </summary>
        [EnumMember]
        UserDefaultBrowser,

        [EnumMember]
        InternetExplorer,

        [EnumMember]
        FireFox,

        [EnumMember]
        Chrome,

        [EnumMember]
        Safari,

        [EnumMember]
        MicrosoftEdge,

        [EnumMember]
        EdgeChromium
    }
}
