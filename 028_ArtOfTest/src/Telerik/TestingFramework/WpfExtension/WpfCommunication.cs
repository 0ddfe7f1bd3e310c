/*
 * Bridges one hooked WPF window to the remote test client over a provisioned pipe.
 * WpfCommunication builds a TechSpecific watcher for the window and a ClientProcessor over it,
 * then Connect provisions a BrowserRemoteClient and subscribes to its requests and to new-window
 * notices. Each request is either a native WPF command (detach, close, quit), an assembly load, or
 * a command handed to ClientProcessor. The reply is sent back before any disconnect. A finally
 * block raises DisconnectedByUser and closes the window, so both happen even when handling throws.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.EventsArgs;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Wpf;
using Telerik.TestingFramework.XamlExtension;

namespace Telerik.TestingFramework.WpfExtension
{
    /// <summary>
    /// Carries a hook code with its two message parameters.
    /// </summary>
    internal class WindowHandleHookEventArgs : EventArgs
    {
        public int HookCode;
        public IntPtr wParam;
        public IntPtr lParam;
    }

    internal class WpfCommunication
    {
        #region Fields

        /// <summary>
        /// Set only in Connect; Disconnect and the event handlers use it and assume Connect has
        /// run.
        /// </summary>
        private BrowserRemoteClient _browserRemoteClient;
        private TechSpecific _techSpecific;
        private ClientProcessor _processor;

        public IntPtr Hwnd { get; set; }

        public string ProvisionerPipeName { get; set; }

        public int Pid { get; set; }

        #endregion

        #region Constructor

        internal WpfCommunication(IntPtr hwnd, string pipename, int pid)
        {
            Hwnd = hwnd;
            ProvisionerPipeName = pipename;
            Pid = pid;

            _techSpecific = new TechSpecific(Hwnd);
            // The processor shares this watcher, so command handling and window watching see the
            // same window state.
            _processor = new ClientProcessor(_techSpecific);
        }

        #endregion //Constructor

        #region Public Methods

        public void Connect()
        {
            _browserRemoteClient = new BrowserRemoteClient(null);

            // Event hookup and the connection itself only happen when provisioning over the pipe
            // succeeds; otherwise no requests ever arrive.
            if (_browserRemoteClient.DoProvision(ProvisionerPipeName))
            {
                _browserRemoteClient.BrowserRequest +=
                    new EventHandler<BrowserCommandEventArgs>(OnBrowserRequest);
                _techSpecific.WindowOpened += OnWindowOpened;

                // Registers as a native app under this process's id, while new windows are
                // reported under Pid.
                _browserRemoteClient.Connect(BrowserType.NativeApp, string.Empty, Hwnd, false, false, System.Diagnostics.Process.GetCurrentProcess().Id);
            }

            // Runs even when provisioning failed, so window watching starts in either case.
            _techSpecific.InitializeWatcher();
        }

        public void Disconnect()
        {
            try
            {
                // The watcher is cleared before the client disconnects; any exception from either
                // is written to the trace and swallowed.
                _techSpecific.ClearWatcher();
                _browserRemoteClient.Disconnect();
            }
            catch (Exception e)
            {
                TraceInfo.Execution.WriteException(e, "WpfCommunication.Disconnect");
            }
        }

        #endregion //Public Methods

        #region Event Handlers

        private void OnWindowOpened(IntPtr hwnd, string tag)
        {
            try
            {
                // Pid, the id passed in at construction, is sent with every new window the watcher
                // reports.
                _browserRemoteClient.ReportNewWindow(hwnd, tag, Pid);
            }
            catch (Exception e)
            {
                TraceInfo.Execution.WriteException(e, "WpfCommunication.OnWindowOpened");
            }
        }

        private void OnBrowserRequest(object sender, BrowserCommandEventArgs e)
        {
            bool disconnect = false;
            bool closeHWND = false;

            try
            {
                // Native commands carry a serialized WpfCommand in Data and are handled here
                // rather than by ClientProcessor.
                if (e.Command.CommandType == BrowserCommandType.NativeCmd)
                {
                    WpfCommand cmd = WpfCommand.FromString(e.Command.Data);

                    switch (cmd.CommandType)
                    {
                        case WpfCommandType.DetachApp:
                            disconnect = true;
                            break;

                        // CloseWindow and QuitApp are handled the same way here: both disconnect
                        // and close the root window.
                        case WpfCommandType.CloseWindow:
                            disconnect = true;
                            closeHWND = true;
                            break;

                        case WpfCommandType.QuitApp:
                            disconnect = true;
                            closeHWND = true;
                            break;

                        // An unknown native command gets an error response but neither disconnects
                        // nor closes, unless CloseAfterCommand asks to close.
                        default:
                            e.Command.InError = true;
                            e.Command.Response = "Command type not implemented: " + cmd.CommandType;
                            break;
                    }

                    // Lets any native command also close the window; for example DetachApp with
                    // CloseAfterCommand true both disconnects and closes.
                    closeHWND |= cmd.CloseAfterCommand;
                }
                else if (e.Command.CommandType == BrowserCommandType.BrowserOperation
                        && e.Command.ActionType == BrowserActionType.LoadAssembly)
                {
                    // The path in Data is loaded into this process; success or the exception
                    // message is written back on the command.
                    try
                    {
                        System.Reflection.Assembly.LoadFrom(e.Command.Data);
                        e.Command.InError = false;
                    }
                    catch (Exception ex)
                    {
                        e.Command.InError = true;
                        e.Command.Response = ex.Message;
                    }
                }
                else
                {
                    // Everything else goes to ClientProcessor, whose serialized response string
                    // becomes the reply.
                    e.Command.Response = _processor.ProcessCommand(e.Command.Data);
                }

                // The reply is sent before any disconnect below, so the client receives the
                // outcome of a detach or close command.
                _browserRemoteClient.ProcessResponse(e);

                if (disconnect)
                {
                    _browserRemoteClient.Disconnect();
                }
            }
            finally
            {
                // The finally block runs even if handling or sending threw, so subscribers are
                // still told about a requested detach.
                if (disconnect)
                {
                    if (DisconnectedByUser != null)
                    {
                        DisconnectedByUser(this);
                    }
                }

                if (closeHWND)
                {
                    // FromHwnd yields no source for a window not backed by an HwndSource, and then
                    // nothing is closed.
                    PresentationSource shellWindowPresentationSource = HwndSource.FromHwnd(this.Hwnd);

                    // Only a root visual that is a Window can be closed; any other root leaves the
                    // window open.
                    Window win = shellWindowPresentationSource == null ? null : shellWindowPresentationSource.RootVisual as Window;

                    if (win != null)
                    {
                        try
                        {
                            win.Close();
                        }
                        catch (Exception ex)
                        {
                            // A close failure is written onto the command, which was already
                            // passed to ProcessResponse above.
                            e.Command.InError = true;
                            e.Command.Response = ex.Message;
                        }
                    }
                }
            }
        }

        #endregion //Event Handlers

        public TechSpecific TechSpecific
        {
            get
            {
                return _techSpecific;
            }
        }

        /// <summary>
        /// Raised after a detach, close or quit request; receives the connection that ended.
        /// </summary>
        public event Action<WpfCommunication> DisconnectedByUser;
    }
}
