/*
 * Builds Safari match classes for six dialog contracts, chosen by the simple name of T, with no
 * version branching. Contracts that are not listed return null.
 */
using ArtOfTest.WebAii.Win32.Dialogs;
using System.Windows.Automation;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchFactoriesContracts;

namespace Telerik.TestStudio.DialogMatches.Factories
{
    /// <summary>
    /// Dialog Matches factory for Safari
    /// </summary>
    internal class SafariDialogMatchesFactory : IAutomationElementDialogMatchesFactory
    {
        /// <summary>
        /// The switch uses the simple type name, and each result goes through an "as" cast, which
        /// gives null if the created class does not implement T.
        /// </summary>
        public T CreateDialogMatch<T>(AutomationElement dialogElement) where T : class, IAutomationElementDialogMatch
        {
            switch (typeof(T).Name)
            {
                case "IAlertDialogMatch":
                    return new DialogMatches.Safari.SafariAlertDialogMatch(dialogElement) as T;

                case "IConfirmDialogMatch":
                    return new DialogMatches.Safari.SafariConfirmDialogMatch(dialogElement) as T;

                case "IPromptDialogMatch":
                    return new DialogMatches.Safari.SafariPromptDialogMatch(dialogElement) as T;

                case "ILogOnDialogMatch":
                    return new DialogMatches.Safari.SafariLogOnDialogMatch(dialogElement) as T;

                case "IDownloadDialogMatch":
                    return new DialogMatches.Safari.SafariDownloadDialogMatch(dialogElement) as T;

                case "IDownloadCompleteDialogMatch":
                    // Among these factories, only Safari handles IDownloadCompleteDialogMatch,
                    // which is a different contract from
                    // IDownloadCompleteNotificationBarDialogMatch.
                    return new DialogMatches.Safari.SafariDownloadCompleteDialogMatch(dialogElement) as T;

                default:
                    return default(T);
            }
        }
    }
}
