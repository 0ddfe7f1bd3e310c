/*
 * Picks which Chrome dialog match class to build for a requested contract type, using the Chrome
 * major version given to the constructor. CreateDialogMatch switches on the simple name of T, then
 * walks a descending chain of strict version thresholds and builds the first class whose threshold
 * the version exceeds. Each match class does its own element checks; the factory only chooses the
 * class. Contracts that are not listed yield null.
 */
using System.Windows.Automation;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchFactoriesContracts;

namespace Telerik.TestStudio.DialogMatches.Factories
{
    /// <summary>
    /// Dialog Matches factory for Chrome
    /// </summary>
    internal class ChromeDialogMatchesFactory : IAutomationElementDialogMatchesFactory
    {
        /// <summary>
        /// Major version used to choose between classes; the constructor replaces -1 with
        /// int.MaxValue.
        /// </summary>
        private int chromeMajorVersion;

        #region Constructor
        public ChromeDialogMatchesFactory(int chromeMajorVersion)
        {
            this.chromeMajorVersion = chromeMajorVersion;

            // For example, -1 becomes int.MaxValue, which passes every "greater than" test and
            // selects the newest class in each chain, such as Chrome99AlertDialogMatch.
            if (this.chromeMajorVersion == -1)
                this.chromeMajorVersion = int.MaxValue;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates the dialog match for Chrome
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dialogElement"></param>
        /// <returns></returns>
        public T CreateDialogMatch<T>(AutomationElement dialogElement) where T : class, IAutomationElementDialogMatch
        {
            // The match uses only the type's simple name, without its namespace. The created
            // object is cast with "as", which gives null if it does not implement T.
            switch (typeof(T).Name)
            {
                case "IAlertDialogMatch":

                    // Version 99 and up gets Chrome99, 92–98 gets Chrome92, 78–91 gets Chrome78,
                    // 68–77 gets Chrome68, and anything lower gets the base class. For example, 95
                    // fails "> 98" and passes "> 91", so it gets Chrome92AlertDialogMatch.
                    if (chromeMajorVersion > 98)
                        return new Chrome.Chrome99AlertDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 91)
                        return new Chrome.Chrome92AlertDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 77)
                        return new Chrome.Chrome78AlertDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 67)
                        return new Chrome.Chrome68AlertDialogMatch(dialogElement) as T;
                    else
                        return new Chrome.ChromeAlertDialogMatch(dialogElement) as T;

                case "IConfirmDialogMatch":

                    // Confirm dialogs have the finest split. For example, 97 passes "> 96" and
                    // gets Chrome97ConfirmDialogMatch, while 77 passes only "> 76" and gets
                    // Chrome77ConfirmDialogMatch.
                    if (chromeMajorVersion > 98)
                        return new Chrome.Chrome99ConfirmDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 96)
                        return new Chrome.Chrome97ConfirmDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 91)
                        return new Chrome.Chrome92ConfirmDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 88)
                        return new Chrome.Chrome89ConfirmDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 85)
                        return new Chrome.Chrome86ConfirmDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 77)
                        return new Chrome.Chrome78ConfirmDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 76)
                        return new Chrome.Chrome77ConfirmDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 67)
                        return new Chrome.Chrome68ConfirmDialogMatch(dialogElement) as T;
                    else
                        return new Chrome.ChromeConfirmDialogMatch(dialogElement) as T;

                case "IPromptDialogMatch":

                    if (chromeMajorVersion > 98)
                        return new Chrome.Chrome99PromptDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 91)
                        return new Chrome.Chrome92PromptDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 88)
                        return new Chrome.Chrome89PromptDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 77)
                        return new Chrome.Chrome78PromptDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 67)
                        return new Chrome.Chrome68PromptDialogMatch(dialogElement) as T;
                    else
                        return new Chrome.ChromePromptDialogMatch(dialogElement) as T;

                case "ILogOnDialogMatch":

                    // A single base class covers every version of 91 or lower.
                    if (chromeMajorVersion > 98)
                        return new Chrome.Chrome99LogOnDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 96)
                        return new Chrome.Chrome97LogOnDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 91)
                        return new Chrome.Chrome92LogOnDialogMatch(dialogElement) as T;
                    else
                        return new Chrome.ChromeLogOnDialogMatch(dialogElement) as T;

                case "IDownloadDialogMatch":

                    // Both upper branches build the same class, so every version above 77 gets
                    // Chrome78DownloadInProgressDialogMatch.
                    if (chromeMajorVersion > 91)
                        return new Chrome.Chrome78DownloadInProgressDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 77)
                        return new Chrome.Chrome78DownloadInProgressDialogMatch(dialogElement) as T;
                    else
                        return new Chrome.ChromeDownloadInProgressDialogMatch(dialogElement) as T;

                case "IMainElementDialogMatch":

                    // Version 94 and up, including int.MaxValue, gets Chrome94; 92–93 gets
                    // Chrome92; 68–91 gets Chrome68.
                    if (chromeMajorVersion > 93)
                        return new Chrome.Chrome94MainElementDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 91)
                        return new Chrome.Chrome92MainElementDialogMatch(dialogElement) as T;
                    else if (chromeMajorVersion > 67)
                        return new Chrome.Chrome68MainElementDialogMatch(dialogElement) as T;
                    else
                        return new Chrome.ChromeMainElementDialogMatch(dialogElement) as T;

                default:
                    // Contract names not listed here, such as the notification-bar contracts,
                    // return null, so callers must handle a null match.
                    return default(T);
            }
        }
        #endregion
    }
}
