/*
 * Groups dialog-detection contracts with small enums used by translator descriptors. An
 * IDialogDetector raises DialogDetected with a DialogHandlerDescriptor and is disposable. An
 * IDialogSequenceListener takes a window handle and caption when a dialog is created, then a
 * window, command id and message parameters on each update, and exposes IsActive and the
 * descriptor it builds.
 */
using System;
using System.Windows.Threading;
using ArtOfTest.Common;

using ArtOfTest.Common.Win32;
using NativeMethods = ArtOfTest.Common.Win32.NativeMethods;
using System.Security;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    internal interface IDialogDetector : IDisposable
    {
        /// <summary>
        /// Fired when a dialog is detected
        /// </summary>
        event DialogDetectedHandler DialogDetected;
    }

    internal interface IDialogSequenceListener
    {
        void DialogCreated(IntPtr handle, string caption);
        /// <summary>
        /// Message parameters arrive as the CWPSTRUCT, which carries a window message's hwnd,
        /// message, wParam and lParam.
        /// </summary>
        void DialogUpdated(Window window, int commandId, NativeMethods.CWPSTRUCT messageParams);
        bool IsActive { get; }
        DialogHandlerDescriptor Descriptor { get; }
    }

    /// <summary>
    /// The sender is the detector itself, so one handler can serve several detectors.
    /// </summary>
    internal delegate void DialogDetectedHandler(IDialogDetector sender, DialogHandlerDescriptor dialogDescriptor);
    
    internal enum TableVerificationType
    {
        RowsCount = 0,
        ColumnsCount = 1,
    }

    internal enum HandleState
    {
        Popup = 0,
        Close = 1,
    }

    internal enum KeyBoardActionType
    {
        KeyPress = 0,
        KeyUp = 1,
        KeyDown = 2
    }

    internal enum IdentifyHandleButtonMethod
    {
        ButtonId = 0,
        ButtonPartialText = 1,
        NoneCloseDialog = 2
    }

    /// <summary>
    /// Specifies the method of capturing the desktop
    /// </summary>
    public enum CaptureWindowType
    {
        Browser = 0,
        Desktop = 1
    }

    /// <summary>
    /// An enum representing the possible types of
    /// browser/window states in the current interface.
    /// </summary>
    public enum BrowserStateAction
    {
        /// <summary>
        /// Only Maximize is given a value; Minimize and Restore follow as 1 and 2.
        /// </summary>
        Maximize = 0,
        Minimize,
        Restore
    }
}

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators
{
    public enum ExpandCollapseActionType
    {
        Expand = 0,
        Collapse = 1,
    }
}
