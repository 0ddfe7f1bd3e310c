/*
 * Builds matches for dialogs found as Win32 Window objects rather than automation elements,
 * choosing the class by the simple name of T. It covers Save As and file upload dialogs, a prompt
 * window, and the Chrome and Edge Chromium security and developer-extension notifications.
 * Contracts that are not listed return null.
 */
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchFactoriesContracts;
using ArtOfTest.Common.Win32;

namespace Telerik.TestStudio.DialogMatches.Factories
{
    internal class WindowDialogMatchesFactory : IWindowDialogMatchesFactory
    {
        /// <summary>
        /// T must implement IWindowDialogMatch, and the "as" cast gives null if the created class
        /// does not implement T.
        /// </summary>
        public T CreateDialogMatch<T>(Window dialogWindow) where T : class, IWindowDialogMatch
        {
            switch (typeof(T).Name)
            {
                case "ISaveAsDialogMatch":
                    return new WindowBased.SaveAsDialogMatch(dialogWindow) as T;

                case "IFileUploadDialogMatch":
                    return new WindowBased.FileUploadDialogMatch(dialogWindow) as T;

                case "IPromptWindowDialogMatch":
                    // The window-based prompt contract is served by IEPromptDialogMatch.
                    return new WindowBased.IEPromptDialogMatch(dialogWindow) as T;

                case "IChromeSecurityNotificationDialogMatch":
                    return new WindowBased.ChromeSecurityNotificationDialogMatch(dialogWindow) as T;

                case "IEdgeChromiumSecurityNotificationDialogMatch":
                    return new WindowBased.EdgeChromiumSecurityNotificationDialogMatch(dialogWindow) as T;

                case "IEdgeChromiumDeveloperExtNotificationMatch":
                    return new WindowBased.EdgeChromiumDeveloperExtNotificationMatch(dialogWindow) as T;


                default:
                    return default(T);
            }
        }
    }
}
