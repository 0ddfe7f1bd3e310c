/*
 * Intercepts the window messages of a recorded host window to drive the recorder. While the mouse
 * is frozen, ordinary mouse and cursor messages are swallowed, and a custom user message carries
 * the frozen pointer position to the recording surface instead. System commands that maximize,
 * restore, minimize or close the window become window-state steps when recording is enabled and
 * the user setting asks for them. Other custom user messages toggle freeze mode, highlighting and
 * recording on the shared FloatingRecorder. Every message the code does not consume reaches the
 * base WndProc.
 */
using System.Windows.Forms;

using ArtOfTest.Common;

using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.Common.Surface;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Wpf.Descriptors;
using ArtOfTest.WebAii.Win32;

using ChangeWindowStateActionDescriptor = ArtOfTest.WebAii.Design.IntrinsicTranslators.Wpf.Descriptors.ChangeWindowStateActionDescriptor;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using NativeMethods = ArtOfTest.Common.Win32.NativeMethods;


namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// A WindowProc hook attached to the host window to watch for window state changes,
    /// freeze mode mouse moves and recorder toggle messages.
    /// </summary>
    internal class RecorderNativeWindow : GenericWindow
    {
        #region Public Static Methods

        /// <summary>
        /// Attaches the NativeWindow to the specified window.
        /// </summary>
        /// <param name="w">The window to attach to.</param>
        /// <param name="recordingSurfaceManager"></param>
        internal static void AttachTo(Common.Win32.Window w, RecordingSurfaceManagerBase recordingSurfaceManager)
        {
            // The manager given here supplies the settings, the recorder and the surface to which
            // every intercepted message is routed.
            w.AttachWrappedWindow(new RecorderNativeWindow(recordingSurfaceManager));
        }

        #endregion

        /// <summary>
        /// The manager, its surface and its UI thread are captured once, and the surface field is
        /// null unless the surface is an IERecordingSurface. The system-command and toggle cases
        /// use _floatingRecorder directly, so they expect UIThread to be a FloatingRecorder.
        /// </summary>
        internal RecorderNativeWindow(RecordingSurfaceManagerBase recordingSurfaceManager)
        {
            _recordingSurfaceManager = recordingSurfaceManager;
            _ieRecordingSurface = _recordingSurfaceManager.RecordingSurface as IERecordingSurface;
            _floatingRecorder = _recordingSurfaceManager.UIThread as FloatingRecorder;
        }
        #region Private Methods

        protected override void WndProc(ref Message m)
        {
            var e = (NativeMethods.WindowsMessages)m.Msg;
            switch (e)
            {
                case NativeMethods.WindowsMessages.WM_SETCURSOR:
                case NativeMethods.WindowsMessages.WM_NCMOUSEMOVE:
                case NativeMethods.WindowsMessages.WM_MOUSEMOVE:
                case NativeMethods.WindowsMessages.WM_LBUTTONDOWN:
                case NativeMethods.WindowsMessages.WM_LBUTTONUP:
                case NativeMethods.WindowsMessages.WM_LBUTTONDBLCLK:
                case NativeMethods.WindowsMessages.WM_RBUTTONDOWN:
                case NativeMethods.WindowsMessages.WM_RBUTTONUP:
                case NativeMethods.WindowsMessages.WM_RBUTTONDBLCLK:
                case NativeMethods.WindowsMessages.WM_NCMOUSELEAVE:
                case NativeMethods.WindowsMessages.WM_MOUSELEAVE:
                    {
                        // Returning without calling base keeps real mouse input from the host
                        // window while it is frozen. Outside freeze mode these messages fall
                        // through to normal handling.
                        if (Mouse.FreezeMode)
                        {
                            return;
                        }

                        break;
                    }

                case NativeMethods.WindowsMessages.WM_SYSCOMMAND:
                    {
                        // This case only observes the command: whether or not a step is recorded,
                        // control breaks to base.WndProc, so the window still changes state.
                        if (_floatingRecorder.RecordingEnabled
                            && _recordingSurfaceManager.UserSettings.RecordWpfWindowStateChanged)
                        {
                            var caption = new ArtOfTest.Common.Win32.Window(Handle).Caption;
                            var cmdIdString = m.WParam;
                            // WParam holds the system-command id, which is matched exactly against
                            // the Sc constants. For example, 0xF032 matches ScMaximizeByCaption
                            // and records a Maximized step, and an id that matches none of the
                            // constants records nothing.
                            long cmdId = cmdIdString.ToInt32();
                            ChangeWindowStateActionDescriptor actionDesc;

                            // If the window is maximized
                            if (cmdId == ScMaximize
                                || cmdId == ScMaximizeByCaption)
                            {
                                actionDesc = new ChangeWindowStateActionDescriptor(
                                    ArtOfTest.WebAii.Controls.Xaml.Wpf.WindowState.Maximized, caption);
                                _recordingSurfaceManager.RecordDescriptorsInProject(false, actionDesc);
                            }
                            // if the window is restored
                            else if (cmdId == ScRestore
                                || cmdId == ScRestoreByCaption)
                            {
                                actionDesc = new ChangeWindowStateActionDescriptor(
                                    ArtOfTest.WebAii.Controls.Xaml.Wpf.WindowState.Normal, caption);
                                _recordingSurfaceManager.RecordDescriptorsInProject(false, actionDesc);
                            }
                            // if the window is minimized
                            else if (cmdId == ScMinimize)
                            {
                                actionDesc = new ChangeWindowStateActionDescriptor(
                                    ArtOfTest.WebAii.Controls.Xaml.Wpf.WindowState.Minimized, caption);
                                _recordingSurfaceManager.RecordDescriptorsInProject(false, actionDesc);
                            }
                            // if the window is closed
                            else if (cmdId == ScClose)
                            {
                                actionDesc = new ChangeWindowStateActionDescriptor(
                                    ArtOfTest.WebAii.Controls.Xaml.Wpf.WindowState.Closed, caption);
                                _recordingSurfaceManager.RecordDescriptorsInProject(false, actionDesc);
                            }
                        }

                        break;
                    }

                case NativeMethods.WindowsMessages.WM_USER + 257:
                    {
                        if (Mouse.FreezeMode)
                        {
                            // Both coordinates are read from WParam. The position is stored on
                            // Mouse first, so OnMouseMove and the surface receive the same point.
                            Mouse.FreezeModeClientX = WindowsMessageUtils.GetXLParam(m.WParam);
                            Mouse.FreezeModeClientY = WindowsMessageUtils.GetYLParam(m.WParam);
                            OnMouseMove(Mouse.FreezeModeClientX, Mouse.FreezeModeClientY);
                            // An IERecordingSurface handles the move itself; any other surface is
                            // reached through the manager.
                            if (_ieRecordingSurface != null)
                                _ieRecordingSurface.FreezeModeMouseMove(
                                    new System.Drawing.Point(Mouse.FreezeModeClientX, Mouse.FreezeModeClientY));
                            else
                                _recordingSurfaceManager.FreezeModeMouseMove(Mouse.FreezeModeClientX,
                                    Mouse.FreezeModeClientY);
                            // In freeze mode the message is consumed without calling base;
                            // otherwise it breaks to default handling.
                            return;
                        }
                        break;
                    }
                case NativeMethods.WindowsMessages.WM_USER + 258:
                {
                    // The return value of the freeze-mode toggle is written into m.Result, so a
                    // sender that used SendMessage receives it as the message's result.
                    m.Result = this._floatingRecorder.ToggleFreezeMode();
                    return;
                }
				case NativeMethods.WindowsMessages.WM_USER + 259:
				{
					this._floatingRecorder.DoToggleHighlighting(!this._floatingRecorder.HighlightingEnabled);
					return;
				}

				case NativeMethods.WindowsMessages.WM_USER + 262:
				{
					// WM_USER + 262 inverts the recording state, while 261 forces recording on and
					// 260 forces it off. Like the highlighting toggle, none of these reach
					// base.WndProc.
					this._floatingRecorder.DoToggleRecording(!this._floatingRecorder.RecordingEnabled);
					return;
				}

				case NativeMethods.WindowsMessages.WM_USER + 261:
				{
					this._floatingRecorder.DoToggleRecording(true);
					return;
				}
				case NativeMethods.WindowsMessages.WM_USER + 260:
				{
					this._floatingRecorder.DoToggleRecording(false);
					return;
				}
            }

            base.WndProc(ref m);
        }

        #endregion

        #region Fields
        /// <summary>
        /// These are the system-command ids compared against WParam in the WM_SYSCOMMAND case. Each
        /// ByCaption id maps to the same state as its plain counterpart.
        /// </summary>
        private const int ScMinimize = 0xF020;
        private const int ScMaximize = 0xF030;
        private const int ScMaximizeByCaption = 0xF032;
        private const int ScClose = 0xF060;
        private const int ScRestore = 0xF120;
        private const int ScRestoreByCaption = 0xF122;

        private RecordingSurfaceManagerBase _recordingSurfaceManager;
        private IERecordingSurface _ieRecordingSurface;
        private FloatingRecorder _floatingRecorder;

        
        #endregion
    }
}
