/*
 * Holds two dialog handle performers. The first activates a window, waits for it to settle and
 * presses Escape or Return according to the chosen DialogButton. The second clicks the centre of
 * an automation element by posting mouse-down and mouse-up messages straight to the window handle.
 */
using System;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Win32.NativeMethods;
using Microsoft.Win32;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    class CommonOnBeforeUnloadDialogPerformer : IDialogHandlePerformer
    {
        private Window _window;
        private DialogButton _dismissButton;

        public CommonOnBeforeUnloadDialogPerformer(Window window, DialogButton dismissButton)
        {
            _window = window;
            _dismissButton = dismissButton;
        }

        public void Perform()
        {
            Desktop desktop = new Desktop(Manager.Current);
            _window.SetActive();
            _window.WaitForStable(500, 5000);

            // CANCEL and CLOSE both send Escape and OK sends Return; any other DialogButton value
            // presses no key.
            switch (_dismissButton)
            {
                case DialogButton.CANCEL:
                case DialogButton.CLOSE:
                    desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Escape);
                    break;
                case DialogButton.OK:
                    desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Return);
                    break;
            }
        }
    }

    class ChromeDownloadInProgressDialogPerforer : IDialogHandlePerformer
    {
        private Window _window;
        private AutomationElement _closeButton;

        public ChromeDownloadInProgressDialogPerforer(Window window, AutomationElement closeButton)
        {
            _window = window;
            _closeButton = closeButton;
        }

        public void Perform()
        {
            var closeButtonBoundigRect = _closeButton.Current.BoundingRectangle;
            // Centre of the button in screen coordinates; for example, a 40x20 rectangle at (100,
            // 200) gives (120, 210).
            var buttonToClickPoint = new System.Windows.Point(0.5 * closeButtonBoundigRect.Width + closeButtonBoundigRect.X, 0.5 * closeButtonBoundigRect.Height + closeButtonBoundigRect.Y);

            var positionToClick = _window.GetRectangle();
            int buttonToClickPointX = (int)Math.Round(buttonToClickPoint.X);
            int buttonToClickPointY = (int)Math.Round(buttonToClickPoint.Y);

            // Offset from the window rectangle's origin; with the window at (100, 150), the point
            // (120, 210) becomes X=20, Y=60.
            int X = buttonToClickPointX - positionToClick.X;
            int Y = buttonToClickPointY - positionToClick.Y;
            // The lParam packs Y into the high 16 bits and X into the low 16 bits, so X=20, Y=60
            // gives (60 << 16) | 20.
            IntPtr clickParam = new IntPtr((Y << 16) | X);

            // wParam 0x1 is MK_LBUTTON, which marks the left button as held in the down message;
            // the up message sends 0.
            User32.PostMessage(_window.Handle, (uint)WindowsMessages.WM_LBUTTONDOWN, new IntPtr(0x1), clickParam);
            User32.PostMessage(_window.Handle, (uint)WindowsMessages.WM_LBUTTONUP, (IntPtr)0x0, clickParam);
        }
    }
}
