/*
 * Connects an Internet Explorer instance to a test runner through a BrowserRemoteClient on a named
 * pipe, and routes each command the runner sends to IECommandProcessor. Requests on the main
 * client go to _browserClient_BrowserRequest. An IEConnectDialog request opens a separate client
 * for a dialog window and stores that client and the dialog's document under the same ClientId.
 * Requests from dialog clients then run against the stored document. When processing fails, the
 * command is sent back marked InError so the runner is not left waiting. Load stores the browser
 * instance and pipe name before the parameterless Load runs, and ShutDown disconnects the main
 * client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.Core.Common;
using ArtOfTest.ShDocVw;
using ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.EventsArgs;
using ArtOfTest.WebAii.Javascript;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Silverlight;
using mshtml;
using BaseDependencyLoader = ArtOfTest.Common.BaseDependencyLoader;

namespace ArtOfTest.InternetExplorer
{
    partial class ArtOfTestPlugIn
    {
        /// <summary>
        /// OLECMDID command value that ZoomTo100Percent passes to ExecWB, with 100 as the zoom
        /// argument.
        /// </summary>
        private const int OPTICAL_ZOOM = 63;

        private BrowserType _browserType;
        private DWebBrowserEvents2_BeforeNavigate2EventHandler _beforeNav;
        private BrowserRemoteClient _browserClient;
        private WebBrowserClass _explorerInstance;
        /// <summary>
        /// Dialog documents keyed by the dialog client's ClientId; ConnectDialog adds to this and
        /// _dialogClients under the same key, so the two stay in step.
        /// </summary>
        private Dictionary<string, IHTMLDocument2> _dialogWindows;
        private Dictionary<string, BrowserRemoteClient> _dialogClients;
        private IntPtr _hwnd = IntPtr.Zero;

        private IHTMLElement _logElement;
        private string _pipeName = string.Empty;

        /// <summary>
        /// Out-of-context WinEvent hook for window creation; its WindowCreated event is handled by
        /// hook_WindowCreated and detached again in ShutDown.
        /// </summary>
        WinEventHook hook = new WinEventHook(null, ArtOfTest.Common.Win32.NativeMethods.AccessibleEvents.Create, ArtOfTest.Common.Win32.NativeMethods.AccessibleEvents.Create, 0, ArtOfTest.Common.Win32.NativeMethods.SetWinEventHookParameter.OutofContext);
        /// <summary>
        /// Set by NewWindow3 and cleared once injection into the new IEFrame window finishes;
        /// hook_WindowCreated injects only while it is true.
        /// </summary>
        private bool _connectToPopup;

        public ArtOfTestPlugIn()
        {
            // Registers the dependency resolver before any other work in the instance, so
            // dependent assemblies can be resolved.
            BaseDependencyLoader.RegisterResolver();

            this._dialogWindows = new Dictionary<string, IHTMLDocument2>();
            this._dialogClients = new Dictionary<string, BrowserRemoteClient>();
        }

        /// <summary>
        /// Fallback shutdown; it stops running once ShutDown reaches GC.SuppressFinalize.
        /// </summary>
        ~ArtOfTestPlugIn()
        {
            TraceInfo.Framework.WriteLine("Finalizer invoked, proceeding with shutdown.");
            this.ShutDown();
            TraceInfo.Framework.WriteLine("Finalizer completed in time.");
        }

        public void SetIEInstance(WebBrowserClass ie)
        {
            this._explorerInstance = ie;
        }

        /// <summary>
        /// Only raises a flag; the popup itself is picked up later, when hook_WindowCreated sees
        /// its IEFrame window.
        /// </summary>
        private void _explorerInstance_NewWindow3(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
        {
            _connectToPopup = true;
            
        }

        /// <summary>
        /// Stores the window handle, browser type and before-navigate handler, then goes through
        /// Load(ie, pipename), which sets the instance and pipe name before the parameterless Load.
        /// </summary>
        public void Load(WebBrowserClass ie, IntPtr hwnd, BrowserType type, ArtOfTest.ShDocVw.DWebBrowserEvents2_BeforeNavigate2EventHandler beforeNav, string pipename)
        {
            this._hwnd = hwnd;
            this._browserType = type;
            this._beforeNav = beforeNav;
            this.Load(ie, pipename);
        }

        public void Load(WebBrowserClass ie, string pipename)
        {
            this.SetIEInstance(ie);

            this._pipeName = pipename;
            this.Load();
           
        }

        /// <summary>
        /// Exceptions from ShutDown are traced here rather than passed back to the browser's Quit
        /// event source.
        /// </summary>
        protected void ie_DWebBrowserEvents_Event_Quit(ref Boolean Cancel)
        {
            try
            {
                this.ShutDown();
            }
            catch (Exception e)
            {
                TraceInfo.Error.WriteException(e);
            }
        }

        /// <summary>
        /// Can run from the Quit event, the entry point's Disconnect or the finalizer; the main
        /// client is set to null after Disconnect, so a repeated call skips it.
        /// </summary>
        public void ShutDown()
        {
            try
            {
                hook.WindowCreated -= new EventHandler<WindowEventArgs>(hook_WindowCreated); 

                if (this._browserClient != null)
                {
                    this._browserClient.Disconnect();
                    this._browserClient = null;
                }


                // If an earlier step throws, this line is skipped and the finalizer stays
                // registered.
                GC.SuppressFinalize(this);
            }
            catch (Exception e)
            {
                TraceInfo.Error.WriteException(e);
                this.LogError("Error on closing. Exception:" + e.ToString());
            }
 
        }

        /// <summary>
        /// Needs a loaded main client; after ShutDown, _browserClient is null.
        /// </summary>
        public void DispatchJavascriptEvent(JavascriptEventMessage eventMessage)
        {
            this._browserClient.DispatchJavascriptEvent(eventMessage);
        }

        /// <summary>
        /// Waits up to 10000 ms for the dialog's document, then provisions a new client on the
        /// entry point's pipe and connects it with the dialog's handle. If provisioning fails,
        /// nothing is registered. A ClientId that is already present makes Dictionary.Add throw.
        /// </summary>
        private void ConnectDialog(IntPtr hwnd)
        {
            BrowserRemoteClient dialogClient = new BrowserRemoteClient();
            IHTMLDocument2 targetDocument1 = InternetExplorerActions.WaitForDocument(hwnd, 10000);
            if (dialogClient.DoProvision(ArtOfTestPluginEntryPoint.PipeName))
            {
                dialogClient.BrowserRequest += new EventHandler<BrowserCommandEventArgs>(this.dialogClient_BrowserRequest);
                dialogClient.Connect(BrowserType.InternetExplorer, this._explorerInstance.FullName, hwnd, false, true, 0);
                this._dialogWindows.Add(dialogClient.ClientId, targetDocument1);
                this._dialogClients.Add(dialogClient.ClientId, dialogClient);
                // MIME filters are registered only when the dialog client's settings enable
                // Silverlight; RegisterFilter itself does the work once per process.
                if (dialogClient.Settings.EnableSilverlight) FilterUtils.RegisterFilter();
            }
        }

        private void dialogClient_BrowserRequest(object sender, BrowserCommandEventArgs e)
        {
            try
            {
                if (e.Command.ActionType == BrowserActionType.IEConnectDialog)
                {
                    // Command data carries the dialog's window handle as a decimal integer, e.g.
                    // "1312" becomes IntPtr 1312; the reply goes to the dialog client named by the
                    // command's ClientId.
                    this.ConnectDialog(new IntPtr(Convert.ToInt32(e.Command.Data)));
                    this._dialogClients[e.Command.ClientId].ProcessResponse(new BrowserCommandEventArgs(e.Command, e.Id));
                }
                else
                    this.ProcessDialogCommand(e);
            }
            catch (Exception ex)
            {
                this.LogError(ex.ToString());
            }
        }

        private void hook_WindowCreated(object sender, WindowEventArgs e)
        {
            // Only IEFrame windows created while a NewWindow3 popup is pending get the plugin
            // injected; the callback clears the flag when injection finishes.
            if (e.Window.ClassName == "IEFrame" && _connectToPopup)
            {
                InternetExplorerActions.BeginAsyncInjection(e.Window, InternetExplorerActions.ArtOfTestPlugin, ArtOfTestPluginEntryPoint.PipeName, ArtOfTestPluginEntryPoint.Pid, () =>
                    {
                        // inject finished
                        _connectToPopup = false;
                    });
            }

        }
        private void _browserClient_BrowserRequest(object sender, BrowserCommandEventArgs e)
        {
            try
            {
                if (e.Command.ActionType == BrowserActionType.IEConnectDialog)
                {
                    this.ConnectDialog(new IntPtr(Convert.ToInt32(e.Command.Data)));
                    // After the dialog is connected, the IEConnectDialog command itself is
                    // returned as the reply on the main client.
                    this._browserClient.ProcessResponse(new BrowserCommandEventArgs(e.Command, e.Id));
                }
                else
                    this.ProcessBrowserCommand(e);
            }
            catch (Exception ex)
            {
                TraceInfo.Error.WriteException(ex);
                LogError(ex.ToString());
            }
        }

        /// <summary>
        /// COM errors from execScript are swallowed, so a failing script reports nothing to the
        /// caller.
        /// </summary>
        private void InvokeScript(HTMLDocument targetDocument, string script)
        {
            try
            {
                targetDocument.parentWindow.execScript(script, "JavaScript");
            }
            catch (System.Runtime.InteropServices.COMException) {
                ;
            }
        }


        

        /// <summary>
        /// Forwards the text of _logElement to the runner. A logType attribute such as "2" is
        /// converted to (LogType)2, and an empty one falls back to Information. Any exception is
        /// traced instead of thrown.
        /// </summary>
        private void events_oncellchange()
        {
            try
            {
                if (_logElement != null)
                {
                    string lt = _logElement.getAttribute("logType", 0).ToString();
                    if (!string.IsNullOrEmpty(lt))
                    {
                        LogType logType = (LogType)Convert.ToInt32(lt);
                        this._browserClient.LogMessage(logType, _logElement.innerText);

                    }
                    else
                    {
                        this._browserClient.LogMessage(LogType.Information, _logElement.innerText);
                    }

                }
            }
            catch (Exception e)
            {
                TraceInfo.Error.WriteException(e, "A log from client attempt has failed.");
                LogError("A log from client attempt has failed. Details: " + e.ToString());
            }

        }

        /// <summary>
        /// Status text is set in its own try because it can fail while a dialog is open, and the
        /// command must still run. If processing itself throws, the command goes back in error.
        /// </summary>
        private void ProcessBrowserCommand(BrowserCommandEventArgs e)
        {
            try
            {
                BrowserCommand returnCommand = null;
                try
                {
                    this._explorerInstance.StatusText = "Processing...";
                }
                catch { }
                // Passes null where ProcessDialogCommand passes the dialog's stored document.
                returnCommand = IECommandProcessor.ProcessCommand(this._explorerInstance, e.Command, null);
                this._browserClient.ProcessResponse(new BrowserCommandEventArgs(returnCommand, e.Id));

                try
                {
                    this._explorerInstance.StatusText = "Ready";
                }
                catch { }
            }
            catch (Exception ex)
            { 
                /* failures while processing the command or sending the reply are traced here and
                 * answered with the command in error, so the runner does not wait for a reply */ 
                TraceInfo.Error.WriteException(ex);
                LogError(ex.ToString());
                SendError(this._browserClient, e, ex);
            }
        }

        /// <summary>
        /// An unknown ClientId throws KeyNotFoundException, which is traced; the command goes back
        /// in error when its client is known.
        /// </summary>
        private void ProcessDialogCommand(BrowserCommandEventArgs e)
        {
            try
            {
                // Both dictionary lookups use the same ClientId, because ConnectDialog registers
                // the document and the client together.
                BrowserCommand returnCommand = IECommandProcessor.ProcessCommand(this._explorerInstance, e.Command, this._dialogWindows[e.Command.ClientId]);
                this._dialogClients[e.Command.ClientId].ProcessResponse(new BrowserCommandEventArgs(returnCommand, e.Id));
            }
            catch (Exception ex)
            {
                TraceInfo.Error.WriteException(ex);
                LogError(ex.ToString());
                BrowserRemoteClient client;
                if (this._dialogClients.TryGetValue(e.Command.ClientId, out client))
                {
                    SendError(client, e, ex);
                }
            }
        }

        /// <summary>
        /// Marks the original command InError, puts the exception text in its Response and sends it
        /// back; a failure while sending is only traced.
        /// </summary>
        private void SendError(BrowserRemoteClient client, BrowserCommandEventArgs e, Exception ex)
        {
            try
            {
                e.Command.InError = true;
                e.Command.Response = ex.ToString();
                client.ProcessResponse(new BrowserCommandEventArgs(e.Command, e.Id));
            }
            catch (Exception sendEx)
            {
                TraceInfo.Error.WriteException(sendEx);
            }
        }

        /// <summary>
        /// Resets zoom, subscribes to runner requests, and makes the first initialized plugin the
        /// shared IECommandProcessor.Plugin, leaving later instances out of that slot.
        /// </summary>
        private void Initialize()
        {
            ZoomTo100Percent();
            this._browserClient.BrowserRequest += new EventHandler<BrowserCommandEventArgs>(this._browserClient_BrowserRequest);

            if (IECommandProcessor.Plugin == null) IECommandProcessor.Plugin = this;
        }

        private void LogError(string message)
        {
            
        }

        private void ZoomTo100Percent()
        {
            // Zoom is reset only when the instance casts to ShDocVw.InternetExplorer; ExecWB runs
            // without prompting the user.
            ArtOfTest.ShDocVw.InternetExplorer objIEApp = _explorerInstance as ArtOfTest.ShDocVw.InternetExplorer;
            if (objIEApp != null)
            {
                object zoomLevel = 100;
                object zoomOut = IntPtr.Zero;
                objIEApp.ExecWB(
                (OLECMDID)OPTICAL_ZOOM,
                OLECMDEXECOPT.OLECMDEXECOPT_DONTPROMPTUSER,
                ref zoomLevel,
                ref zoomOut);
            }
        }
    }
}
