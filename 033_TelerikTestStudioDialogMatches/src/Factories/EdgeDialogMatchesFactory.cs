/*
 * Maps each requested contract to one legacy Edge match class, chosen by the simple name of T,
 * with no version thresholds. It covers alert, confirm, prompt, log-on and main-element dialogs as
 * well as both download notification bars. Contracts that are not listed return null.
 */
using System.Windows.Automation;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchFactoriesContracts;

namespace Telerik.TestStudio.DialogMatches.Factories
{
    /// <summary>
    /// Dialog Matches factory for Edge
    /// </summary>
    internal class EdgeDialogMatchesFactory : IAutomationElementDialogMatchesFactory
    {
        private int windowsBuildVersion;

        #region Constructor
        public EdgeDialogMatchesFactory(int windowsBuildVersion)
        {
            this.windowsBuildVersion = windowsBuildVersion;

            // A build value of -1 is stored as int.MaxValue.
            if (this.windowsBuildVersion == -1)
                this.windowsBuildVersion = int.MaxValue;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates the dialog match for Edge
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
                    return new Edge.EdgeAlertDialogMatch(dialogElement) as T;

                case "IConfirmDialogMatch":
                    return new Edge.EdgeConfirmDialogMatch(dialogElement) as T;

                case "IPromptDialogMatch":
                    return new Edge.EdgePromptDialogMatch(dialogElement) as T;

                case "ILogOnDialogMatch":
                    return new Edge.EdgeLogOnDialogMatch(dialogElement) as T;

                case "IMainElementDialogMatch":
                    return new Edge.EdgeMainElementDialogMatch(dialogElement) as T;

                case "IDownloadNotificationBarDialogMatch":
                    return new Edge.EdgeDownloadNotificationBarDialogMatch(dialogElement) as T;

                case "IDownloadCompleteNotificationBarDialogMatch":
                    // This match class reads RegistryConstants.WindowsBuildVersion itself to
                    // decide which buttons it requires.
                    return new Edge.EdgeDownloadCompleteNotificationBarDialogMatch(dialogElement) as T;

                default:
                    return default(T);
            }
        }
        #endregion
    }
}
