/*
 * Settings passed to LaunchBrowser; the concrete serialized type is LauncherOptions, so any added
 * property belongs there too.
 */
namespace Telerik.TestingFramework.Hosts.Common
{
    public interface ILauncherOptions
    {
        int BrowserType { get; set; }
        int ClientReadyTimeout { get; set; }
        bool WebComponentsEnabled { get; set; }
        string ExecutablePath { get; set; }
        bool LoadRecorderScripts { get; set; }
        bool Headless { get; set; }
    }
}
