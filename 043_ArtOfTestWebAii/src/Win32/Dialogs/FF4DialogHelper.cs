using System;
using System.Windows.Automation;

using ArtOfTest.Common.Extensions;
using ArtOfTest.Common.Win32;
namespace ArtOfTest.WebAii.Win32.Dialogs
{
  /// <summary>
  /// This class provides helper methods for FF 4 dialogs. 
  /// </summary>
  internal static class FF4DialogHelper
  {
    #region Automation Ids
    /// <summary>
    /// These names are fixed English text, unlike the localised names used for the IE bar.
    /// </summary>
    private static readonly string s_strFF4AutomationControlName_OKButton = "OK";
    private static readonly string s_strFF4AutomationControlName_CancelButton = "Cancel";
    private static readonly string s_strFF4AutomationControlName_MenuBarToolBar = "Menu Bar";
    #endregion Automation Ids

    #region FF 4
    // Thanks to Windows Automation API for the following AutomationElement tree for
    // Open With dialog:
    //
    // Desktop
    // --> (ControlType.Window)MozillaWindowClass
    //     --> (ControlType.Custom)<no name>
    //         --> (ControlType.Custom)<no name>
    //             --> (ControlType.Custom)<no name>
    //                 --> (ControlType.Window)#32770 (Dialog)
    private static AutomationElement GetFF4Dialog(AutomationElement parentElement)
    {
      // Each lookup below walks a fixed path of unnamed Custom elements; any null step yields
      // null, and any exception while reading the tree is swallowed and also yields null.
      AutomationElement ui = null;
      try
      {
        ui = parentElement.GetControlFirstChild(child => child.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(child.Current.Name));
        if (ui == null)
        {
          return null;
        }

        ui = ui.GetControlFirstChild(child => child.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(child.Current.Name));
        if (ui == null)
        {
          return null;
        }

        ui = ui.GetControlFirstChild(child => child.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(child.Current.Name));
        if (ui == null)
        {
          return null;
        }

        // The dialog is taken to be the last child of the third unnamed level.
        ui = ui.GetControlLastChild();
        if (ui == null)
        {
          return null;
        }
      }
      catch
      {
        ui = null;
      }
      return ui;
    }
    #endregion FF 4 

    #region FF 16
    // Thanks to Windows Automation API for the following AutomationElement tree for
    // Open With dialog:
    //
    // WindowControl-Mozilla Firefox:
    //	RootObject-
    //		VirtualObject-
    //			VirtualObject-
    //				VirtualObject-
    //					WindowControl-Open with-
    private static AutomationElement GetFF16Dialog(AutomationElement parentElement)
    {
      AutomationElement ui = null;
      try
      {
        ui = parentElement.GetControlFirstChild(child => child.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(child.Current.Name));
        if (ui == null)
        {
          return null;
        }

        ui = ui.GetControlFirstChild(child => child.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(child.Current.Name));
        if (ui == null)
        {
          return null;
        }

        ui = ui.GetControlFirstChild(child => child.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(child.Current.Name));
        if (ui == null)
        {
          return null;
        }

        ui = ui.GetControlFirstChild(child => child.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(child.Current.Name));
        if (ui == null)
        {
          return null;
        }

        // One level deeper than the FF 4 path before taking the last child.
        ui = ui.GetControlLastChild();
        if (ui == null)
        {
          return null;
        }
      }
      catch
      {
        ui = null;
      }
      return ui;
    }
    #endregion FF 16

    #region FF 20
    // Thanks to Windows Automation API for the following AutomationElement tree for
    // Open With dialog:
    //
    // WindowControl-Mozilla Firefox:
    //	RootObject-
    //		VirtualObject-
    //			VirtualObject-
    //				WindowControl-Mozilla Client-
    private static AutomationElement GetFF20Dialog(AutomationElement parentElement)
    {
      AutomationElement ui = null;
      try
      {
        ui = parentElement.GetControlFirstChild(child => child.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(child.Current.Name));
        if (ui == null)
        {
          return null;
        }

        ui = ui.GetControlFirstChild(child => child.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(child.Current.Name));
        if (ui == null)
        {
          return null;
        }

        ui = ui.GetControlFirstChild(child => child.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(child.Current.Name));
        if (ui == null)
        {
          return null;
        }

        // Three unnamed levels before taking the last child.
        ui = ui.GetControlLastChild();
        if (ui == null)
        {
          return null;
        }
      }
      catch
      {
        ui = null;
      }
      return ui;
    }
    #endregion FF 20

    #region FF 25
    // Thanks to Windows Automation API for the following AutomationElement tree for
    // Open With dialog:
    //
    // WindowControl-Downloads:
    //     RootObject-
    //	       VirtualObject-
    //				VirtualObject-
    //					GroupControl-
    //						WindowControl-Mozilla Client-
    private static AutomationElement GetFF25Dialog(AutomationElement parentElement)
    {
      AutomationElement ui = null;
      try
      {
        // The first level may be a Group or a Custom element, as long as it has no name.
        AutomationElement ff25Child = parentElement.GetControlFirstChild((child) =>
        {
          return (child.Current.ControlType == ControlType.Group || child.Current.ControlType == ControlType.Custom) && string.IsNullOrEmpty(child.Current.Name);
        });
        if (ff25Child == null)
        {
          return null;
        }

        ui = ff25Child.GetControlFirstChild(child => child.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(child.Current.Name));
        if (ui == null)
        {
          // When the first level has no unnamed Custom child, the path continues through its next
          // unnamed Custom sibling one level down instead.
          ui = ff25Child.GetControlNextSibling(sibling => sibling.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(sibling.Current.Name));
          if (ui == null)
          {
            return null;
          }

          ui = ui.GetControlFirstChild(child => child.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(child.Current.Name));
          if (ui == null)
          {
            return null;
          }
        }

        ui = ui.GetControlFirstChild(child => child.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(child.Current.Name));
        if (ui == null)
        {
          return null;
        }

        // Here the dialog is the next sibling, not the last child as in the older layouts.
        ui = ui.GetControlNextSibling();
        if (ui == null)
        {
          return null;
        }
      }
      catch
      {
        ui = null;
      }
      return ui;
    }
    #endregion FF 25

    /// <summary>
    /// Gets a Firefox dialog UI automation element, for any top level HWND.
    /// </summary>
    /// <param name="hTopLevelWindow">An HWND of a Firefox instance.</param>
    /// <param name="version">A version of Firefox</param>
    /// <returns>A Firefox dialog UI automation element, or null.</returns>
    public static AutomationElement GetDialog(HWND hTopLevelWindow, string version)
    {
      // Any window that is not a Firefox top-level window gives null without touching UI
      // Automation.
      if (hTopLevelWindow.ClassName != "MozillaWindowClass")
      {
        return null;
      }
      return GetDialog((AutomationElement)hTopLevelWindow, version);
    }

    /// <summary>
    /// Gets a Firefox dialog UI automation element, for any parent control.
    /// </summary>
    /// <param name="parentElement">Search starts at the provided control.</param>
    /// <param name="version">Firefox version</param>
    /// <returns>A Firefox dialog UI automation element, or null.</returns>
    public static AutomationElement GetDialog(AutomationElement parentElement, string version)
    {
      // The Version constructor throws on a null or malformed string, such as a bare "25" with no
      // minor part; this is not caught here.
      Version ffVersion = new Version(version);

      // Checked from newest down, so e.g. 22.0 picks the FF 20 layout and 15.0 falls to the FF 4
      // layout.
      if (ffVersion.Major >= 25)
      {
        return GetFF25Dialog(parentElement);
      }
      else if (ffVersion.Major >= 20)
      {
        return GetFF20Dialog(parentElement);
      }
      else if (ffVersion.Major >= 16)
      {
        return GetFF16Dialog(parentElement);
      }
      else
      {
        return GetFF4Dialog(parentElement);
      }
    }

    /// <summary>
    /// Gets an OK button control, for any parent control.
    /// </summary>
    /// <param name="anyParentElement">Search starts at the provided control.</param>
    /// <returns>An OK button UI automation element, or null.</returns>
    public static AutomationElement GetOKButton(AutomationElement anyParentElement)
    {
      // Only direct children are searched, unlike the IE lookups that search all descendants.
      return anyParentElement.GetControlFirstChild(child => child.Current.Name == s_strFF4AutomationControlName_OKButton && child.Current.ControlType == ControlType.Button);
    }

    /// <summary>
    /// Gets a Cancel button control, for any parent control.
    /// </summary>
    /// <param name="anyParentElement">Search starts at the provided control.</param>
    /// <returns>A Cancel button UI automation element, or null.</returns>
    public static AutomationElement GetCancelButton(AutomationElement anyParentElement)
    {
      return anyParentElement.GetControlFirstChild(child => child.Current.Name == s_strFF4AutomationControlName_CancelButton && child.Current.ControlType == ControlType.Button);
    }
  }
}
