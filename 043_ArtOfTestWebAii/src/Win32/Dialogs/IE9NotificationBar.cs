using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;
using System.Text.RegularExpressions;
using System.Windows.Automation;

using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Core;

using ArtOfTest.Common;
using ArtOfTest.Common.Extensions;
namespace ArtOfTest.WebAii.Win32.Dialogs
{
  /// <summary>
  /// This class and all its derived classes provide the API for handling IE 9 notification bars.
  /// </summary>
  /// <remarks>
  /// <para>
  /// This class uses the UI automation framework for performing automation.
  /// </para>
  /// <para>
  /// The various dialogs derived from this dialog are:
  /// DownloadCompleteNotificationBar, DownloadCompleteButSecureNotificationBar, DownloadSaveOrRunNotificationBar, DownloadSaveOrOpenNotificationBar, DownloadSaveNotificationBar
  /// </para>
  /// <para>
  /// Provides an interface for handling various notification bars.
  /// </para>
  /// </remarks>
  public abstract class IE9NotificationBar : BaseDialog, IDialogUIAutomation
  {
    /// <summary>
    /// Every localised string below is read from this one resource module, so a missing or
    /// different-language module changes all the names the bar is searched by at once.
    /// </summary>
    internal static readonly string s_strIEResourceModulePath = Path.Combine(MUI.MUIDirectory, "ieframe.dll.mui");

    /// <summary>
    /// The format strings come from the module with a fallback text; each %n placeholder becomes
    /// ".+" so any file name and source match. The pattern is not anchored, so it also matches
    /// longer text that contains it.
    /// </summary>
    internal static readonly Regex s_IE9DownloadSavePromptRegex = new Regex(MUI.GetString(s_strIEResourceModulePath, 53762, "Do you want to save %1 from %2?", (string s) => { return s.Replace("%1", ".+").Replace("%2", ".+"); }), RegexOptions.Compiled);
    internal static readonly Regex s_IE9DownloadOpenOrSavePromptRegex = new Regex(MUI.GetString(s_strIEResourceModulePath, 53800, "Do you want to open or save %1 from %2?", (string s) => { return s.Replace("%1", ".+").Replace("%2", ".+"); }), RegexOptions.Compiled);
    internal static readonly Regex s_IE9DownloadRunOrOpenPromptRegex = new Regex(MUI.GetString(s_strIEResourceModulePath, 53768, "Do you want to run or save %1 from %2?", (string s) => { return s.Replace("%1", ".+").Replace("%2", ".+"); }), RegexOptions.Compiled);
    /// <summary>
    /// Only one placeholder here, so only %1 is replaced.
    /// </summary>
    internal static readonly Regex s_IE9DownloadCompletePromptRegex = new Regex(MUI.GetString(s_strIEResourceModulePath, 53764, "The %1 download has completed.", (string s) => { return s.Replace("%1", ".+"); }), RegexOptions.Compiled);
    internal static readonly Regex s_IE9DownloadCompleteSecurePromptRegex = new Regex(MUI.GetString(s_strIEResourceModulePath, 53790, "%1 is not commonly downloaded and could harm your computer.", (string s) => { return s.Replace("%1", ".+"); }), RegexOptions.Compiled);

    //IE9 Notification bar automation names.
    internal static readonly string s_strIE9AutomationControlName_Notificationbar = MUI.GetString(s_strIEResourceModulePath, 41152, "Notification bar");
    internal static readonly string s_strIE9AutomationControlName_NotificationbarText = MUI.GetString(s_strIEResourceModulePath, 41154, "Notification bar Text");
    internal static readonly string s_strIE9AutomationControlName_SaveButton = MUI.GetString(s_strIEResourceModulePath, 20070, "Save");
    /// <summary>
    /// The resource holds an accelerator marker, so "&amp;Run" becomes "Run"; otherwise the name
    /// test against the button text would fail.
    /// </summary>
    internal static readonly string s_strIE9AutomationControlName_RunButton = MUI.GetString(s_strIEResourceModulePath, 34053, "&Run").Replace("&", string.Empty);
    internal static readonly string s_strIE9AutomationControlName_OpenButton = MUI.GetString(s_strIEResourceModulePath, 12850, "Open");
    internal static readonly string s_strIE9AutomationControlName_CloseButton = MUI.GetString(s_strIEResourceModulePath, 12719, "Close");
    internal static readonly string s_strIE9AutomationControlName_CancelButton = MUI.GetString(s_strIEResourceModulePath, 41609, "Cancel");

    /// <summary>
    /// UI automation element for notification bar.
    /// </summary>
    protected AutomationElement NotificationBar;

    /// <summary>
    /// Gets a cancel button control, for any parent control.
    /// </summary>
    /// <param name="anyParentElement">Search starts at the provided control.</param>
    /// <returns>A cancel button UI automation element, or null.</returns>
    public static AutomationElement GetCancelButton(AutomationElement anyParentElement)
    {
      // Unlike the other button lookups, Cancel must also be enabled and invokable, so a disabled
      // Cancel is passed over and returns null.
      return anyParentElement.FindFirst(TreeScope.Descendants, AutomationElement.NameProperty.AsOperand() == s_strIE9AutomationControlName_CancelButton &&
                                                               AutomationElement.IsEnabledProperty.AsOperand() &&
                                                               AutomationElement.IsInvokePatternAvailableProperty.AsOperand());
    }

    /// <summary>
    /// Gets a close button control, for any parent control.
    /// </summary>
    /// <param name="anyParentElement">Search starts at the provided control.</param>
    /// <returns>A close button UI automation element, or null.</returns>
    public static AutomationElement GetCloseButton(AutomationElement anyParentElement)
    {
      return anyParentElement.FindFirst(TreeScope.Descendants, AutomationElement.NameProperty.AsOperand() == s_strIE9AutomationControlName_CloseButton);
    }

    /// <summary>
    /// Gets a notification bar control
    /// </summary>
    /// <param name="anySubTreeElement">Any UI automation element inside the notification bar.</param>
    public static AutomationElement GetNotificationBar(AutomationElement anySubTreeElement)
    {
      // Walks up from the given element, not down; the bar is the first ancestor with the
      // localised name and the "DirectUIHWND" class, or null if none has both.
      return anySubTreeElement.EnumControlAncestors().FirstOrDefault(e => { return e.Current.Name == s_strIE9AutomationControlName_Notificationbar && e.Current.ClassName == "DirectUIHWND"; });
    }

    /// <summary>
    /// Gets the notification bar text UI automation element
    /// </summary>
    /// <param name="anyParentElement">the parent Notificationbar UIAutomation element</param>
    public static AutomationElement GetNotificationBarText(AutomationElement anyParentElement)
    {
      return anyParentElement.FindFirst(TreeScope.Descendants, AutomationElement.NameProperty.AsOperand() == s_strIE9AutomationControlName_NotificationbarText);
    }

    /// <summary>
    /// Gets a open button control, for any parent control.
    /// </summary>
    /// <param name="anyParentElement">Search starts at the provided control.</param>
    /// <returns>A open button UI automation element, or null.</returns>
    public static AutomationElement GetOpenButton(AutomationElement anyParentElement)
    {
      return anyParentElement.FindFirst(TreeScope.Descendants, AutomationElement.NameProperty.AsOperand() == s_strIE9AutomationControlName_OpenButton);
    }

    /// <summary>
    /// Gets a run button control, for any parent control.
    /// </summary>
    /// <param name="anyParentElement">Search starts at the provided control.</param>
    /// <returns>A run button UI automation element, or null.</returns>
    public static AutomationElement GetRunButton(AutomationElement anyParentElement)
    {
      return anyParentElement.FindFirst(TreeScope.Descendants, AutomationElement.NameProperty.AsOperand() == s_strIE9AutomationControlName_RunButton);
    }

    /// <summary>
    /// Gets a save button control, for any parent control.
    /// </summary>
    /// <param name="anyParentElement">Search starts at the provided control.</param>
    /// <returns>A save button UI automation element, or null.</returns>
    public static AutomationElement GetSaveButton(AutomationElement anyParentElement)
    {
      return anyParentElement.FindFirst(TreeScope.Descendants, AutomationElement.NameProperty.AsOperand() == s_strIE9AutomationControlName_SaveButton);
    }

    /// <summary>
    /// Ctor used for adding a new dialog handler.
    /// </summary>
    /// <param name="parentBrowser">The parent AUT that abstracts an IE browser</param>
    /// <param name="dismissButton">The dismiss button on the dialog box to handle.</param>
    public IE9NotificationBar(Browser parentBrowser, DialogButton dismissButton)
      : base(parentBrowser, dismissButton)
    {
    }

    /// <summary>
    /// Overridden IsActive method that is used to find out if this particular
    /// notification bar instance is shown on the desktop.
    /// </summary>
    /// <returns>True if the dialog is active else false</returns>
    public override bool IsDialogActive(WindowCollection dialogs)
    {
      // True on the first window whose automation element a derived class accepts; with an empty
      // collection the result is false.
      foreach (Window dialog in dialogs)
      {
        AutomationElement automationElement = AutomationElement.FromHandle(dialog.Handle);
        if (this.MatchesUIAutomationElement(automationElement))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Virtual method to be overrided by derived classes to determine whether the particular automation element provided matches that dialog.
    /// </summary>
    /// <param name="element">The automation element.</param>
    /// <returns>True if the automation element matches the dialog, else false.</returns>
    public virtual bool MatchesUIAutomationElement(AutomationElement element)
    {
      // The base matches nothing, so a derived class that does not override this is never seen as
      // active.
      return false;
    }

    #region BaseDialog Overrides
    /// <summary>
    /// Handles an IE 9 notification bar.
    /// </summary>
    public override void Handle()
    {
      // Raised before the delegate check, so listeners see every call, including custom handling.
      OnBeforeHandle(new EventArgs());

      // If a custom handler is specified, just call
      // the delegate and return.
      if (this.HandlerDelegate != null)
      {
        HandlerDelegate(this);
      }
      else
      {
        // Nothing is found without a bar; the state is left unchanged rather than set to error.
        if (NotificationBar == null)
        {
          return;
        }

        switch (this.DismissButton)
        {
          case DialogButton.CLOSE:
            {
              AutomationElement closeButton = GetCloseButton(NotificationBar);
              if (closeButton == null)
              {
                // A missing button also returns without touching CurrentState, so the dialog is
                // not marked handled.
                return;
              }
              // The pause comes after the lookup and before the invoke, so a missing button
              // returns at once.
              Thread.Sleep(1000);//let the notification bar expand
              closeButton.PerformInvoke();
              break;
            }
          case DialogButton.CANCEL:
            {
              // Falls back to Close when no enabled, invokable Cancel exists.
              AutomationElement cancelButton = GetCancelButton(NotificationBar);
              if (cancelButton == null)
                cancelButton = GetCloseButton(NotificationBar);
              if (cancelButton == null)
              {
                return;
              }
              Thread.Sleep(1000);//let the notification bar expand
              cancelButton.PerformInvoke();
              break;
            }
          case DialogButton.OPEN:
            {
              AutomationElement openButton = GetOpenButton(NotificationBar);
              if (openButton == null)
              {
                return;
              }
              Thread.Sleep(1000);//let the notification bar expand
              openButton.PerformInvoke();
              break;
            }
          case DialogButton.RUN:
            {
              AutomationElement runButton = GetRunButton(NotificationBar);
              if (runButton == null)
              {
                return;
              }
              Thread.Sleep(1000);//let the notification bar expand
              runButton.PerformInvoke();
              break;
            }
          case DialogButton.SAVE:
            {
              AutomationElement saveButton = GetSaveButton(NotificationBar);
              if (saveButton == null)
              {
                return;
              }
              Thread.Sleep(1000);
              saveButton.PerformInvoke();
              break;
            }
          default:
            {
              // Only an unsupported dismiss button marks the dialog as in error; missing buttons
              // do not.
              this.CurrentState = DialogCurrentState.InError;

              TraceInfo.Error.WriteLine("IE9NotificationBar.Handle(): No handler exists for option {0}.", this.DismissButton);
              return;
            }
        }

        // Reached only after a button was invoked; the custom-delegate path never sets this state
        // here.
        this.CurrentState = DialogCurrentState.Handled;
      }
    }
    #endregion
  }
}
