/*
 * Builds Internet Explorer match classes for the two download notification bar contracts only,
 * chosen by the simple name of T. No version is involved. Every other contract, including alerts
 * and prompts, returns null.
 */
using ArtOfTest.WebAii.Win32.Dialogs;
using System.Windows.Automation;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchFactoriesContracts;

namespace Telerik.TestStudio.DialogMatches.Factories
{
    /// <summary>
    /// Dialog Matches factory for Internet Explorer
    /// </summary>
    internal class InternetExplorerDialogMatchesFactory : IAutomationElementDialogMatchesFactory
    {
        /// <summary>
        /// Creates the dialog match for Internet Explorer
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dialogElement"></param>
        /// <returns></returns>
        public T CreateDialogMatch<T>(AutomationElement dialogElement) where T : class, IAutomationElementDialogMatch
        {
            // The match uses the simple type name only, and the "as" cast gives null if the
            // created class does not implement T.
            switch (typeof(T).Name)
            {
                case "IDownloadNotificationBarDialogMatch":
                    return new DialogMatches.InternetExplorer.IEDownloadNotificationBarDialogMatch(dialogElement) as T;

                case "IDownloadCompleteNotificationBarDialogMatch":
                    return new DialogMatches.InternetExplorer.IEDownloadCompleteNotificationBarDialogMatch(dialogElement) as T;

                default:
                    return default(T);
            }
        }
    }
}
