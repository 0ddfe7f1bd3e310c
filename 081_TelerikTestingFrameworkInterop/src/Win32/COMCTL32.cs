using System;
using System.Runtime.InteropServices;

namespace Telerik.TestingFramework.Interop.Win32;

/// <summary>
/// Class that directly represents the comctl32.dll unmanaged library.
/// </summary>
public static class COMCTL32
{
  /// <summary>
  /// Value indicating that the TaskDialog() call does not have any default button.
  /// </summary>
  public const int NO_DEFAULT_BUTTON_SPECIFIED = 0;

  /// <summary>
  /// Zero as a width lets the task dialog pick its own ideal width.
  /// </summary>
  public const int TASKDIALOG_IDEALWIDTH = 0;

  /// <summary>
  /// One marks a button that should show the elevation shield icon.
  /// </summary>
  public const int TASKDIALOG_BUTTON_SHIELD_ICON = 1;


  /// <summary>
  /// Gets the version information for Comctl32.dll.
  /// </summary>
  /// <param name="pdvi">Reference to the structure to contain the version information.</param>
  /// <returns>
  /// This function can return one of the following values. 
  /// S_OK - Success.
  /// E_INVALIDARG - One or more arguments are invalid.
  /// E_FAIL - The operation failed in some unspecified manner.
  /// </returns>
  /// http://msdn.microsoft.com/en-us/library/windows/desktop/bb776404(v=vs.85).aspx
  [DllImport("comctl32.dll", CharSet = CharSet.Auto)]
  public static extern HRESULT DllGetVersion(out DLLVERSIONINFO pdvi);

  /// <summary>
  /// PInvoke. Gets the version information for Comctl32.dll and Comctl32.version.
  /// </summary>
  [DllImport("comctl32.dll", CharSet = CharSet.Auto)]
  public static extern HRESULT DllGetVersion(out DLLVERSIONINFO2 pdvi);

  /// <summary>
  /// Displays a task dialog that contains an application-defined message
  ///   and title, predefined icons, buttons and radio buttons.
  /// </summary>
  /// <param name="hParentWindow">Parent window for this dialog or HWND.NULL if there is
  ///   no parent window</param>
  /// <param name="hInstance">Instance handle to the module that contains icons on exit</param>
  /// <param name="strTitle">The title of the task dialog</param>
  /// <param name="strMainInstruction">The main instructions for the task dialog.</param>
  /// <param name="strContent">Subcontent displayed under the main instructions in the
  ///   dialog.</param>
  /// <param name="dwCommonButtons">Flags that represent the common buttons to display
  ///   in th task dialog.</param>
  /// <param name="eIcon">Standard window icon to display that signifies the purpose
  ///   of the task dialog.</param>
  /// <param name="iResult">The user button result from closing the dialog </param>
  /// <returns>If the function succeeds, it returns S_OK.  Otherwise, it returns an
  ///   HRESULT error code.</returns>
  /// http://msdn.microsoft.com/en-us/library/windows/desktop/bb787476(v=VS.100).aspx
  [DllImport("comctl32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
  public static extern HRESULT TaskDialog(
    HWND hParentWindow, IntPtr hInstance, string strTitle, string strMainInstruction,
    string strContent, TASKDIALOG_COMMON_BUTTON_FLAGS dwCommonButtons, 
    IntPtr eIcon, ref DialogResultType iResult);

  /// <summary>
  /// PInvoke. 
  /// Windows Vista and later. 
  /// Creates, displays and operates a task dialog. 
  /// The task dialog can be modeless, modal relative to a window, or 
  /// modal relative to the thread.
  /// </summary>
  /// <param name="pTaskConfig">A pointer to a TASKDIALOGCONFIG structure that 
  /// contains information used to display the task dialog.</param>
  /// <param name="pnButton">A pointer to an integer value that the function 
  /// sets to the ID of the button that was clicked.</param>
  /// <param name="pnRadioButton">A pointer to an integer value that the function 
  /// sets to the ID of the radio button that is selected.</param>
  /// <param name="pVerificationFlagChecked">A pointer to a Boolean value that the 
  /// function sets to TRUE if the flag was set, and to FALSE otherwise.</param>
  /// <returns>This function can return the following return values, among others.</returns>
  /// https://msdn.microsoft.com/en-us/library/windows/desktop/bb787474(v=vs.85).aspx
  [DllImport("comctl32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
  public static extern HRESULT TaskDialogIndirect(
    [In] ref TASKDIALOGCONFIG.Raw pTaskConfig,
    out int pnButton,
    out int pnRadioButton,
    [MarshalAs(UnmanagedType.Bool)] out bool pVerificationFlagChecked);

  /// <summary>
  /// Thin wrapper around the COMCTL32 TaskDialog() call. Manages the HRESULT 
  /// transformation to a COMException. Creates a dialog with the given common 
  /// buttons, a displayed icon and the given parent window.
  /// </summary>
  /// <param name="hWnd">Handle of the parent window</param>
  /// <param name="strTitle">Title of the dialog</param>
  /// <param name="strMainInstruction">Main message to the user</param>
  /// <param name="strContent">Content under the main instructions.</param>
  /// <param name="dwCommonButtons">Commmon buttons from the 
  /// TASKDIALOG_COMMON_BUTTON_FLAGS enumeration</param>
  /// <param name="eIcon">Icon from TaskDialogIcon enumeration.</param>
  /// <returns>User action as a DialogResultType.</returns>
  public static DialogResultType TaskDialog(
    HWND hWnd, string strTitle, string strMainInstruction, string strContent, 
    TASKDIALOG_COMMON_BUTTON_FLAGS dwCommonButtons, TaskDialogIcon eIcon)
  {
    // The result starts at the enum default and is filled in by the native call; it is read only
    // after a successful HRESULT, so a failed call never returns this starting value.
    DialogResultType iResult = default(DialogResultType);

    // The icon is passed as a resource identifier in the handle slot: casting through ushort keeps
    // only the low 16 bits, so the value travels as an integer resource ID rather than as a real
    // pointer. A zero hInstance means no module is given, so only predefined system icons can be
    // shown this way.
    var hRes = TaskDialog(hWnd, IntPtr.Zero, strTitle, strMainInstruction, strContent, dwCommonButtons, (IntPtr)(ushort)eIcon, ref iResult);

    // Failure is decided from the HRESULT alone rather than from the last Win32 error, because
    // TaskDialog reports its outcome through the return code.
    if (hRes.FAILED())
    {
      // Every failing HRESULT becomes an exception, so callers never see a partial or invalid
      // button result and need no return-code check of their own.
      throw hRes.ToCOMException("TaskDialog() failed.");
    }

    // This is the ID of the common button the user pressed, mapped onto DialogResultType; closing
    // the dialog without choosing a button still yields a value here.
    return iResult;
  }
}
