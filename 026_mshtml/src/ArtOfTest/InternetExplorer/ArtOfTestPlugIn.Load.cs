using System;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.InternetExplorer
{
    partial class ArtOfTestPlugIn
    {
        /// <summary>
        /// Connects this browser to the framework: reaches the pipe named by the Load overloads, takes the framework's
        /// commands from it (Initialize), introduces the browser window and starts watching for the popup windows
        /// that ShutDown stops watching. A pipe that is not there leaves the plug-in unconnected.
        /// </summary>
        public void Load()
        {
            BrowserRemoteClient client = new BrowserRemoteClient();
            if (!client.DoProvision(this._pipeName))
            {
                this.LogError("Unable to reach the framework pipe " + this._pipeName);
                return;
            }

            this._browserClient = client;
            this.Initialize();
            this._browserClient.Connect(this._browserType, this._explorerInstance.FullName, this._hwnd, false, false, 0);
            hook.WindowCreated += new EventHandler<WindowEventArgs>(hook_WindowCreated);
            if (this._browserClient.Settings.EnableSilverlight) FilterUtils.RegisterFilter();
        }
    }
}
