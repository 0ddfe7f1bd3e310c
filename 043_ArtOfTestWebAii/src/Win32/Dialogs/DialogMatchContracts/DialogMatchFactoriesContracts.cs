using System.Windows.Automation;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace ArtOfTest.WebAii.Win32.Dialogs.DialogMatchFactoriesContracts
{
    /// <summary>
    /// Makes the matches of one browser (of the version the factory was made for).
    /// </summary>
    public interface IAutomationElementDialogMatchesFactory
    {
        /// <summary>
        /// The match of contract T on the element; null when the browser has no such match.
        /// </summary>
        T CreateDialogMatch<T>(AutomationElement dialogElement) where T : class, IAutomationElementDialogMatch;
    }

    /// <summary>
    /// Makes the matches of native dialog windows, whatever the browser.
    /// </summary>
    public interface IWindowDialogMatchesFactory
    {
        T CreateDialogMatch<T>(Window dialogWindow) where T : class, IWindowDialogMatch;
    }
}
