/*
 * Picks the Edge Chromium dialog match class for a requested contract type, using the Edge major
 * version passed to the constructor. CreateDialogMatch switches on the simple name of T and walks
 * a descending chain of strict thresholds, building the first class whose threshold the version
 * exceeds. Among these factories, only this one handles the download-open contract
 * IEdgeChromiumDownloadOpenDialogMatch. Contracts that are not listed return null.
 */
using ArtOfTest.WebAii.Win32.Dialogs;
using System.Windows.Automation;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchFactoriesContracts;

namespace Telerik.TestStudio.DialogMatches.Factories
{
    /// <summary>
    /// Dialog Matches factory for Edge Chromium
    /// </summary>
    internal class EdgeChromiumDialogMatchesFactory : IAutomationElementDialogMatchesFactory
    {
        /// <summary>
        /// Major version used for every threshold test below; -1 is replaced by int.MaxValue in the
        /// constructor.
        /// </summary>
        private int edgeMajorVersion;

        #region Constructor
        public EdgeChromiumDialogMatchesFactory(int edgeMajorVersion)
        {
            this.edgeMajorVersion = edgeMajorVersion;

            // For example, -1 becomes int.MaxValue, which passes "> 100" and selects
            // EdgeChromium101ConfirmDialogMatch for confirm dialogs.
            if (this.edgeMajorVersion == -1)
                this.edgeMajorVersion = int.MaxValue;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates the dialog match for Edge Chromium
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

                    // Version 99 and up gets EdgeChromium99, 92–98 gets EdgeChromium92, and all
                    // lower versions get the base class.
                    if (edgeMajorVersion > 98)
                        return new EdgeChromium.EdgeChromium99AlertDialogMatch(dialogElement) as T;
                    else if (edgeMajorVersion > 91)
                        return new EdgeChromium.EdgeChromium92AlertDialogMatch(dialogElement) as T;
                    else
                        return new EdgeChromium.EdgeChromiumAlertDialogMatch(dialogElement) as T;

                case "IConfirmDialogMatch":

                    // Confirm thresholds differ from the alert thresholds. For example, 100 fails
                    // "> 100" and passes "> 97", so it gets EdgeChromium98ConfirmDialogMatch.
                    if (edgeMajorVersion > 100)
                        return new EdgeChromium.EdgeChromium101ConfirmDialogMatch(dialogElement) as T;
                    else if (edgeMajorVersion > 97)
                        return new EdgeChromium.EdgeChromium98ConfirmDialogMatch(dialogElement) as T;
                    else if (edgeMajorVersion > 91)
                        return new EdgeChromium.EdgeChromium92ConfirmDialogMatch(dialogElement) as T;
                    else if (edgeMajorVersion > 88)
                        return new EdgeChromium.EdgeChromium89ConfirmDialogMatch(dialogElement) as T;
                    else if (edgeMajorVersion > 85)
                        return new EdgeChromium.EdgeChromium86ConfirmDialogMatch(dialogElement) as T;
                    else
                        return new EdgeChromium.EdgeChromiumConfirmDialogMatch(dialogElement) as T;

                case "IPromptDialogMatch":

                    // Version 92 and up gets EdgeChromium92, 89–91 gets EdgeChromium89, and lower
                    // versions get the base class.
                    if (edgeMajorVersion > 91)
                        return new EdgeChromium.EdgeChromium92PromptDialogMatch(dialogElement) as T;
                    else if (edgeMajorVersion > 88)
                        return new EdgeChromium.EdgeChromium89PromptDialogMatch(dialogElement) as T;
                    else
                        return new EdgeChromium.EdgeChromiumPromptDialogMatch(dialogElement) as T;

                case "ILogOnDialogMatch":

                    if (edgeMajorVersion > 98)
                        return new EdgeChromium.EdgeChromium99LogOnDialogMatch(dialogElement) as T;
                    else if (edgeMajorVersion > 97)
                        return new EdgeChromium.EdgeChromium98LogOnDialogMatch(dialogElement) as T;
                    else if (edgeMajorVersion > 93)
                        return new EdgeChromium.EdgeChromium94LogOnDialogMatch(dialogElement) as T;
                    else if (edgeMajorVersion > 91)
                        return new EdgeChromium.EdgeChromium92LogOnDialogMatch(dialogElement) as T;
                    // The chain above has no final else, so every version of 91 or lower reaches
                    // this return and gets the base log-on class.
                    return new EdgeChromium.EdgeChromiumLogOnDialogMatch(dialogElement) as T;

                case "IEdgeChromiumDownloadOpenDialogMatch":

                    // For example, 88 fails "> 90" and passes "> 86", so it gets
                    // EdgeChromium87OpenDownloadDialogMatch.
                    if (edgeMajorVersion > 90)
                        return new EdgeChromium.EdgeChromium91OpenDownloadDialogMatch(dialogElement) as T;
                    else if (edgeMajorVersion > 86)
                        return new EdgeChromium.EdgeChromium87OpenDownloadDialogMatch(dialogElement) as T;
                    else
                        return new EdgeChromium.EdgeChromiumOpenDownloadDialogMatch(dialogElement) as T;

                case "IDownloadDialogMatch":

                    // Five bands: 91 and up, 87–90, exactly 86, 80–85, and anything lower. For
                    // example, 83 gets EdgeChromium80DownloadInProgressDialogMatch.
                    if (edgeMajorVersion > 90)
                        return new EdgeChromium.EdgeChromium91DownloadInProgressDialogMatch(dialogElement) as T;
                    else if (edgeMajorVersion > 86)
                        return new EdgeChromium.EdgeChromium87DownloadInProgressDialogMatch(dialogElement) as T;
                    else if (edgeMajorVersion > 85)
                        return new EdgeChromium.EdgeChromium86DownloadInProgressDialogMatch(dialogElement) as T;
                    else if (edgeMajorVersion > 79)
                        return new EdgeChromium.EdgeChromium80DownloadInProgressDialogMatch(dialogElement) as T;
                    else
                        return new EdgeChromium.EdgeChromiumDownloadInProgressDialogMatch(dialogElement) as T;

                case "IMainElementDialogMatch":

                    // Version 92 and up gets EdgeChromium92, exactly 91 gets EdgeChromium91, and
                    // lower versions get the base class.
                    if (edgeMajorVersion > 91)
                        return new EdgeChromium.EdgeChromium92MainElementDialogMatch(dialogElement) as T;
                    else if (edgeMajorVersion > 90)
                        return new EdgeChromium.EdgeChromium91MainElementDialogMatch(dialogElement) as T;
                    else
                        return new EdgeChromium.EdgeChromiumMainElementDialogMatch(dialogElement) as T;
                default:
                    // Contract names not listed here return null.
                    return default(T);
            }
        }
        #endregion
    }
}
