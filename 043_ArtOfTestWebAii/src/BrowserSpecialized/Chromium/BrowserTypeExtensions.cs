namespace ArtOfTest.WebAii.Core
{
    internal static class BrowserTypeExtensions
    {
        /// <summary>
        /// The browser types that run without a window unless asked to show one.
        /// </summary>
        internal static bool IsHeadless(this BrowserType browserType)
        {
            return browserType == BrowserType.ChromeHeadless || browserType == BrowserType.EdgeChromiumHeadless;
        }
    }
}
