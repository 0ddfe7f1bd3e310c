/*
 * Serializable implementation of ILauncherOptions; although internal, WCF can still transmit it
 * because IBrowserLauncher declares it as a known type.
 */
using System;

namespace Telerik.TestingFramework.Hosts.Common
{
    [Serializable]
    internal class LauncherOptions : ILauncherOptions
    {
        public int BrowserType { get; set; }

        public int ClientReadyTimeout { get; set; }

        public bool WebComponentsEnabled { get; set; }

        public string ExecutablePath { get; set; }

        public bool LoadRecorderScripts { get; set; }

        public bool Headless { get; set; }
    }
}
