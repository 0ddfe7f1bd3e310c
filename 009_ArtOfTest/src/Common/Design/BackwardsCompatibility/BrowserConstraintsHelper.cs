using ArtOfTest.WebAii.Core;

namespace ArtOfTest.Common.Design.BackwardsCompatibility
{
    public static class BrowserConstraintsHelper
    {
        /// <summary>
        /// True when the constraint is AllBrowsers or when it names exactly the given browser. Any other
        /// pairing, and any constraint value not listed here, gives false.
        /// </summary>
        public static bool CanRunAgainst(BrowserConstraints constraint, BrowserType browserType)
        {
            if (constraint == BrowserConstraints.AllBrowsers)
                return true;

            if (constraint == BrowserConstraints.InternetExplorerOnly &&
                (browserType == BrowserType.InternetExplorer))
                return true;

            if (constraint == BrowserConstraints.FirefoxOnly &&
                (browserType == BrowserType.FireFox))
                return true;

            if (constraint == BrowserConstraints.ChromeOnly &&
                (browserType == BrowserType.Chrome))
                return true;

            if (constraint == BrowserConstraints.SafariOnly &&
                (browserType == BrowserType.Safari))
                return true;

            if (constraint == BrowserConstraints.MicrosoftEdgeOnly &&
                (browserType == BrowserType.MicrosoftEdge))
                return true;

            if (constraint == BrowserConstraints.EdgeChromiumOnly &&
                (browserType == BrowserType.EdgeChromium))
                return true;

            return false;
        }
    }
}
