namespace Telerik.TestStudio.Shared.Communication.Enums
{
    /// <summary>
    /// The browsers a machine reports, calibrates and restores through the process and execution
    /// managers. InternetExplorer and GoogleChrome are other names for IE and Chrome.
    /// </summary>
    public enum BrowserType
    {
        IE,
        Firefox,
        Safari,
        Chrome,
        Edge,
        EdgeChromium,
        InternetExplorer = IE,
        GoogleChrome = Chrome,
    }
}
