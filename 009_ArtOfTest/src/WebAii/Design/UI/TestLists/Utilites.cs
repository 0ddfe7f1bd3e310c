using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI.TestLists
{
    class Utilites
    {

        /// <summary>
        /// Falls back to NotSet (no browser chosen) when user settings are missing, when the user is asked every time,
        /// or when the OS default browser is used.
        /// </summary>
        public static BrowserExecutionType SelectedDefaultBrowser(Project project)
        {
            var defaultBrowserType = BrowserExecutionType.NotSet;
            try
            {
                if (project.UserSettings == null) return defaultBrowserType;

                if (project.UserSettings.SelectedBrowserOption == PersistableBrowserOptions.AskEverytime || project.UserSettings.SelectedBrowserOption == PersistableBrowserOptions.UserDefaultBrowser)
                    return defaultBrowserType;

                // Relies on BrowserExecutionType having a member with the same name as the
                // persisted option; if not, the exception is traced and NotSet is returned.
                defaultBrowserType = (BrowserExecutionType)Enum.Parse(typeof(BrowserExecutionType), project.UserSettings.SelectedBrowserOption.ToString());
            }
            catch (Exception ex)
            {
                Common.TraceInfo.TestStudio.ReportException(ex);
            }
            return defaultBrowserType;
        }
    }
}
