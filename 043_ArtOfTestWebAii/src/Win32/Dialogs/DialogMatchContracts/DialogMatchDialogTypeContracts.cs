using System.Windows.Automation;
using ArtOfTest.Common.Win32;

// The contracts between the dialog handlers and the dialog-match plug-in, which recognises each
// browser's dialogs in the UI-automation tree (or among the windows) and hands back their parts.
// The plug-in's factories pick a match by the contract's simple name, so the names stay as they are.
namespace ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts
{
    /// <summary>
    /// A recognised dialog: Success tells whether the element or window is the dialog.
    /// </summary>
    public interface IDialogMatch
    {
        bool Success { get; }
    }

    /// <summary>
    /// A match made on an element of the UI-automation tree.
    /// </summary>
    public interface IAutomationElementDialogMatch : IDialogMatch
    {
    }

    /// <summary>
    /// A match made on a native window.
    /// </summary>
    public interface IWindowDialogMatch : IDialogMatch
    {
    }

    public interface IAlertDialogMatch : IAutomationElementDialogMatch
    {
        AutomationElement OkButton { get; }
    }

    public interface IConfirmDialogMatch : IAutomationElementDialogMatch
    {
        AutomationElement OkButton { get; }
        AutomationElement CancelButton { get; }
    }

    public interface IPromptDialogMatch : IAutomationElementDialogMatch
    {
        AutomationElement OkButton { get; }
        AutomationElement CancelButton { get; }
        AutomationElement TextEdit { get; }
    }

    public interface ILogOnDialogMatch : IAutomationElementDialogMatch
    {
        AutomationElement UserEdit { get; }
        AutomationElement PassEdit { get; }
        AutomationElement LogInButton { get; }
    }

    /// <summary>
    /// The element of the browser window that holds its dialogs.
    /// </summary>
    public interface IMainElementDialogMatch : IAutomationElementDialogMatch
    {
        AutomationElement DialogElement { get; }
    }

    public interface IDownloadDialogMatch : IAutomationElementDialogMatch
    {
        AutomationElement OkButton { get; }
        AutomationElement SaveButton { get; }
        AutomationElement CancelButton { get; }
    }

    /// <summary>
    /// The dialog that asks whether to open or to save a download.
    /// </summary>
    public interface IOpenDownloadDialogMatch : IAutomationElementDialogMatch
    {
        AutomationElement OkButton { get; }
        AutomationElement SaveButton { get; }
        AutomationElement OpenButton { get; }
        AutomationElement CancelButton { get; }
    }

    public interface IDownloadCompleteDialogMatch : IAutomationElementDialogMatch
    {
    }

    public interface IDownloadNotificationBarDialogMatch : IAutomationElementDialogMatch
    {
        AutomationElement NotificationBar { get; }
    }

    public interface IDownloadCompleteNotificationBarDialogMatch : IAutomationElementDialogMatch
    {
        AutomationElement NotificationBar { get; }
        AutomationElement TextElement { get; }
        AutomationElement CloseButton { get; }
    }

    public interface IEdgeChromiumDownloadOpenDialogMatch : IAutomationElementDialogMatch
    {
        AutomationElement OpenButton { get; }
        AutomationElement SaveAsButton { get; }
        AutomationElement OptionsButton { get; }
    }

    public interface IChromeSecurityNotificationDialogMatch : IWindowDialogMatch
    {
        AutomationElement CloseButton { get; }
    }

    public interface IEdgeChromiumSecurityNotificationDialogMatch : IWindowDialogMatch
    {
        AutomationElement CloseButton { get; }
    }

    public interface IEdgeChromiumDeveloperExtNotificationMatch : IWindowDialogMatch
    {
        AutomationElement CloseButton { get; }
    }

    public interface IFileUploadDialogMatch : IWindowDialogMatch
    {
        Button OpenButton { get; }
        Button CancelButton { get; }
        Window FileNameEdit { get; }
        Window AddressToolbar { get; }
    }

    public interface ISaveAsDialogMatch : IWindowDialogMatch
    {
        Button SaveButton { get; }
        Button CancelButton { get; }
        Window FileNameEdit { get; }
        Window AddressToolbar { get; }
    }

    /// <summary>
    /// A prompt dialog that is a native window.
    /// </summary>
    public interface IPromptWindowDialogMatch : IWindowDialogMatch
    {
        Button OkButton { get; }
    }
}
