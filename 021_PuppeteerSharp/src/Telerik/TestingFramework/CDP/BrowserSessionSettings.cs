/*
 * Holds the settings of one launched browser session: the values passed in directly, plus the
 * browser type and the recorder-script, headless and web-components flags copied from the launcher
 * options. Every property is fixed at construction except LoadRecorderScripts, which
 * EnableLoadRecorderScripts can only switch on, never back off.
 */
using ArtOfTest.WebAii.Core;
using Telerik.TestingFramework.Hosts.Common;

namespace Telerik.TestingFramework.CDP
{
    internal class BrowserSessionSettings
    {
        public BrowserSessionSettings(ILauncherOptions options, NativeBrowser browser, string userAgent, string browserVersion, string downloadPath, int processId)
        {
            this.Browser = browser;
            this.UserAgent = userAgent;
            this.BrowserVersion = browserVersion;
            this.DownloadPath = downloadPath;
            this.ProcessId = processId;
            // The options value is converted by a cast, so its numeric values must line up with
            // BrowserType's members.
            this.BrowserType = (BrowserType)options.BrowserType;
            this.LoadRecorderScripts = options.LoadRecorderScripts;
            this.Headless = options.Headless;
            this.WebComponentsEnabled = options.WebComponentsEnabled;
        }

        public NativeBrowser Browser { get; }

        public string UserAgent { get; }

        public string BrowserVersion { get; }

        public string DownloadPath { get; }

        public int ProcessId { get; }

        public BrowserType BrowserType { get; }

        public bool LoadRecorderScripts { get; private set; }

        public bool Headless { get; }

        public bool WebComponentsEnabled { get; }

        public void EnableLoadRecorderScripts()
        {
            this.LoadRecorderScripts = true;
        }
    }
}
