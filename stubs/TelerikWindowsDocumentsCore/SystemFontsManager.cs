// Stands in for the system fonts manager of the document-core library (Telerik.Windows.Documents.Core.Fonts): WPF's system font families.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Telerik.Windows.Documents.Core.Fonts
{
    /// <summary>
    /// The fonts installed on the system, read once (the rich-text box warms them up on a worker thread when the
    /// first box is made, so the font lists do not wait for them later).
    /// </summary>
    public static class SystemFontsManager
    {
        private static readonly object SyncRoot = new object();
        private static List<string> fontNames;

        /// <summary>
        /// The names of the installed font families, sorted.
        /// </summary>
        public static IEnumerable<string> GetAvailableFonts()
        {
            WarmUp();
            return fontNames;
        }

        public static void WarmUp()
        {
            lock (SyncRoot)
            {
                if (fontNames == null)
                {
                    fontNames = System.Windows.Media.Fonts.SystemFontFamilies
                        .Select(family => family.Source)
                        .Distinct()
                        .OrderBy(name => name)
                        .ToList();
                }
            }
        }
    }
}
