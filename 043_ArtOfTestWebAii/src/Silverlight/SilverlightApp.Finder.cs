using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Silverlight
{
	/// <summary>
	/// Extension methods for locating Silverlight applications in a browser.
	/// </summary>
    public static class SilverlightAppFinder
    {
		/// <summary>
		/// Gets all Silverlight applications hosted in the given browser.
		/// </summary>
		/// <param name="browser"></param>
		/// <returns></returns>
        public static SilverlightAppsList SilverlightApps(this Browser browser)
        {
            // Create a return value
            SilverlightAppsList silverlightApps = new SilverlightAppsList();
            
            if (!IsSilverlightSupported(browser))
                return silverlightApps;

            // "=~" matches the type attribute containing the Silverlight MIME type, so versioned
            // types such as "...-2" are found too.
            IEnumerable<HtmlControl> headElements = browser.Find.AllByAttributes<HtmlControl>("type=~application/x-silverlight");

            foreach (HtmlControl control in headElements)
            {
                // These wrappers are new and uncached; they are not connected and not added to the
                // GetApp cache.
                silverlightApps.Add(new SilverlightApp(control));
            }

            return silverlightApps;
        }

		/// <summary>
		/// Gets the index of the Silverlight application hosted by the given plugin.
		/// </summary>
		/// <param name="browser"></param>
		/// <param name="plugin"></param>
		/// <returns></returns>
        public static int GetSilverlightAppIndex(this Browser browser, HtmlControl plugin)
        {
            if (!IsSilverlightSupported(browser))
                return -1;
            
            // The index is the position among the browser's Silverlight plug-ins in find order,
            // matched by tag name and per-tag index.
            SilverlightAppsList apps = browser.SilverlightApps();
            for (int appCounter = 0; appCounter < apps.Count; appCounter++)
            {
                SilverlightApp app = apps.ElementAt(appCounter);
                if (app.Plugin.BaseElement.TagName.Equals(plugin.BaseElement.TagName, StringComparison.OrdinalIgnoreCase)
                    && app.Plugin.BaseElement.TagNameIndex == plugin.BaseElement.TagNameIndex)
                    return appCounter;
            }

            return -1;
        }

        /// <summary>
        /// Checks whether the Silverlight Control is really
        /// a Silverlight plugin.
        /// </summary>
        /// <param name="element">Element to check.</param>
        /// <returns>True if Silverlight plugin, False otherwise.</returns>
        public static bool IsSilverlightPlugin(this Element element)
        {
            if (!IsSilverlightSupported(element.OwnerBrowser))
                return false;

            // Substring match ignoring case, so any versioned Silverlight type is accepted; a
            // missing type attribute gives false.
            return !(
                element.GetAttributeValueOrEmpty(
                "type").IndexOf(
                "application/x-silverlight", System.StringComparison.OrdinalIgnoreCase) == -1);
        }

        /// <summary>
        /// Checks whether Silverlight automation is supported in the given browser.
        /// </summary>
        internal static bool IsSilverlightSupported(Browser browser)
        {
            BrowserType browserType = browser.BrowserType;
            // Only these three browser types support Silverlight automation; every other type is
            // rejected by all finder methods and GetApp.
            if (browserType == BrowserType.Designer ||
                browserType == BrowserType.InternetExplorer ||
                browserType == BrowserType.SilverlightOutOfBrowser)
                return true;
            return false;
        }
    }
}
