using System.Windows.Automation;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace ArtOfTest.WebAii.Win32.Dialogs.DialogMatchProviders
{
    /// <summary>
    /// The versions of the installed browsers (and of Windows), by which the provider picks the
    /// matches; -1 where a browser is not installed.
    /// </summary>
    public interface IDialogBrowserVersionInformation
    {
        int ChromeMajorVersion { get; }
        int FirefoxMajorVersion { get; }
        int EdgeChromiumMajorVersion { get; }
        int WindowsBuildVersion { get; }
    }

    /// <summary>
    /// The dialog handlers' way to the dialog matches: one factory per browser type, and one for
    /// native windows.
    /// </summary>
    public interface IDialogMatchProvider
    {
        T CreateDialogMatch<T>(BrowserType browserType, AutomationElement dialogElement) where T : class, IAutomationElementDialogMatch;

        T CreateDialogMatch<T>(Window dialogWindow) where T : class, IWindowDialogMatch;

        void Initialize(IDialogBrowserVersionInformation dialogBrowserVersionInformation);
    }
}
