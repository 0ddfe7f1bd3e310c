/*
 * Adds extension methods that wrap elements in jQuery types: all elements of a Find, a test's
 * Find, a single Element or an HtmlControl.
 */
namespace ArtOfTest.WebAii.jQuery
{
    using ArtOfTest.Common;
    using System.Linq;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.TestTemplates;

    public static class jQueryExtension
    {
        public static jQuery jQuery(this Find find)
        {
            // ToList takes a snapshot of AllElements at call time.
            return new jQuery(find.AllElements().ToList());
        }

        public static jQuery jQuery(this BaseTest baseTest)
        {
            return baseTest.Find.jQuery();
        }

        public static jQuery TojQuery(this Element e)
        {
            return new jQuery(e);
        }

        public static jQueryControl TojQueryControl(this HtmlControl e)
        {
            return new jQueryControl(e);
        }
    }

    internal static class FindExtension
    {
        /// <summary>
        /// Builds a new Find from the given element for use inside this assembly.
        /// </summary>
        public static Find Find(this Element e)
        {
            return new Find(e);
        }
    }
}
