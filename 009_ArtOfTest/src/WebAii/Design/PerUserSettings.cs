using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The settings that belong to the user on this machine rather than to a project; UserSettings writes them to
    /// PerUserSettings.json under the application data folder (WritePerUserSettings) and reads them back
    /// (ReadPerUserSettings). Passwords are held as given.
    /// </summary>
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class PerUserSettings
    {
        [DataMember]
        public List<Uri> UrlHistory { get; set; }

        [DataMember]
        public double MenuHoldTime { get; set; }

        [DataMember]
        public int SilverlightConnectTimeout { get; set; }

        [DataMember]
        public int HighlightBorderColor { get; set; }

        [DataMember]
        public int HighlightBorderSize { get; set; }

        [DataMember]
        public bool SkipSavePrompt { get; set; }

        [DataMember]
        public Dictionary<Guid, bool> SkipUploadScheduledJobToStoragePromptPerProject { get; set; }

        [DataMember]
        public bool HideFindExpWelcome { get; set; }

        [DataMember]
        public bool ShouldDeleteElement { get; set; }

        [DataMember]
        public bool SkipDeleteElementPrompt { get; set; }

        [DataMember]
        public bool SkipFindExpressionSetDataDrivenWarning { get; set; }

        [DataMember]
        public bool SkipTPAuthDialog { get; set; }

        [DataMember]
        public bool UseWindowsAuthentication { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public bool ShowLoadFeatureTour { get; set; }

        [DataMember]
        public bool StopShowingHandlerViewTips { get; set; }

        [DataMember]
        public bool StopShowingLoadConditionsViewTips { get; set; }

        [DataMember]
        public bool StopShowingLoadResultsViewTips { get; set; }

        [DataMember]
        public bool StopShowingLoadUserGroupsViewTips { get; set; }

        [DataMember]
        public bool StopShowingLoadRunViewTips { get; set; }

        [DataMember]
        public string QcUserName { get; set; }

        [DataMember]
        public string QcPassword { get; set; }

        [DataMember]
        public bool QcSkipAuthDialog { get; set; }

        [DataMember]
        public string TfsUserName { get; set; }

        [DataMember]
        public string TfsPassword { get; set; }

        [DataMember]
        public bool TfsSkipAuthDialog { get; set; }

        [DataMember]
        public string TfsDomain { get; set; }

        [DataMember]
        public PersistableBrowserOptions SelectedBrowserOption { get; set; }

        [DataMember]
        public bool TrackActiveFile { get; set; }

        [DataMember]
        public bool PreserveProjectState { get; set; }
    }
}
