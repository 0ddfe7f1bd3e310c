/*
 * Picks the Firefox dialog match class for a requested contract type, using the Firefox major
 * version given to the constructor. CreateDialogMatch switches on the simple name of T and, for
 * most contracts, walks descending strict thresholds to the first one the version exceeds. The
 * download and open-download contracts each map to one class for every version. Contracts that are
 * not listed return null.
 */
using System.Windows.Automation;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchFactoriesContracts;

namespace Telerik.TestStudio.DialogMatches.Factories
{
    /// <summary>
    /// Dialog Matches factory for Firefox
    /// </summary>
    internal class FirefoxDialogMatchesFactory : IAutomationElementDialogMatchesFactory
    {
        /// <summary>
        /// Major version used for the threshold tests; -1 is replaced by int.MaxValue.
        /// </summary>
        private int firefoxMajorVersion;

        #region Constructor
        public FirefoxDialogMatchesFactory(int firefoxMajorVersion)
        {
            this.firefoxMajorVersion = firefoxMajorVersion;

            // For example, -1 becomes int.MaxValue and selects the Firefox89 classes wherever a
            // chain exists.
            if (this.firefoxMajorVersion == -1)
                this.firefoxMajorVersion = int.MaxValue;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates the dialog match for Firefox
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
                case "IAlertDialogMatch":

                    // Version 89 and up gets Firefox89, 84–88 gets Firefox84, 50–83 gets
                    // Firefox50, and lower versions get the base class. For example, 60 gets
                    // Firefox50AlertDialogMatch.
                    if (firefoxMajorVersion > 88)
                        return new Firefox.Firefox89AlertDialogMatch(dialogElement) as T;
                    else if (firefoxMajorVersion > 83)
                        return new Firefox.Firefox84AlertDialogMatch(dialogElement) as T;
                    else if (firefoxMajorVersion > 49)
                        return new Firefox.Firefox50AlertDialogMatch(dialogElement) as T;
                    else
                        return new Firefox.FirefoxAlertDialogMatch(dialogElement) as T;

                case "IConfirmDialogMatch":

                    // Same bands as the alert chain.
                    if (firefoxMajorVersion > 88)
                        return new Firefox.Firefox89ConfirmDialogMatch(dialogElement) as T;
                    else if (firefoxMajorVersion > 83)
                        return new Firefox.Firefox84ConfirmDialogMatch(dialogElement) as T;
                    else if (firefoxMajorVersion > 49)
                        return new Firefox.Firefox50ConfirmDialogMatch(dialogElement) as T;
                    else
                        return new Firefox.FirefoxConfirmDialogMatch(dialogElement) as T;

                case "IPromptDialogMatch":

                    // Prompts add a band for 71–83. For example, 75 gets
                    // Firefox71PromptDialogMatch, while 70 fails "> 70" and gets
                    // Firefox50PromptDialogMatch.
                    if (firefoxMajorVersion > 88)
                        return new Firefox.Firefox89PromptDialogMatch(dialogElement) as T;
                    else if (firefoxMajorVersion > 83)
                        return new Firefox.Firefox84PromptDialogMatch(dialogElement) as T;
                    else if (firefoxMajorVersion > 70)
                        return new Firefox.Firefox71PromptDialogMatch(dialogElement) as T;
                    else if (firefoxMajorVersion > 49)
                        return new Firefox.Firefox50PromptDialogMatch(dialogElement) as T;
                    else
                        return new Firefox.FirefoxPromptDialogMatch(dialogElement) as T;

                case "ILogOnDialogMatch":

                    // Only two splits exist here: 89 and up, 84–88, and the base class for
                    // everything lower.
                    if (firefoxMajorVersion > 88)
                        return new Firefox.Firefox89LogOnDialogMatch(dialogElement) as T;
                    else if (firefoxMajorVersion > 83)
                        return new Firefox.Firefox84LogOnDialogMatch(dialogElement) as T;
                    else
                        return new Firefox.FirefoxLogOnDialogMatch(dialogElement) as T;

                case "IDownloadDialogMatch":
                    // The version is not consulted for either download contract.
                    return new Firefox.FirefoxBinaryDownloadDialogMatch(dialogElement) as T;

                case "IOpenDownloadDialogMatch":
                    return new Firefox.FirefoxOpenDownloadDialogMatch(dialogElement) as T;

                case "IMainElementDialogMatch":

                    // Version 89 and up gets Firefox89, 60–88 gets Firefox60, and lower versions
                    // get the base class.
                    if (firefoxMajorVersion > 88)
                        return new Firefox.Firefox89MainElementDialogMatch(dialogElement) as T;
                    else if (firefoxMajorVersion > 59)
                        return new Firefox.Firefox60MainElementDialogMatch(dialogElement) as T;
                    else
                        return new Firefox.FirefoxMainElementDialogMatch(dialogElement) as T;

                default:
                    // Contract names not listed here return null.
                    return default(T);
            }
        }
        #endregion
    }
}
