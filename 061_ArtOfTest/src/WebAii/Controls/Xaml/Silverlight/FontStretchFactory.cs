/*
 * Maps a stretch name to the matching FontStretches value with a case-sensitive switch. An exact
 * name such as "Condensed" or "UltraExpanded" selects its value, and any other string, null
 * included, falls through to Normal, so the method never throws.
 */
using System.Linq;
using System.Windows;

namespace ArtOfTest.WebAii.Controls.Xaml.Silverlight
{
    public class FontStretchFactory
    {
        /// <summary>
        /// Return FontStretch value object from the string stretch value.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static FontStretch FromString(string source)
        {
            // Matching is ordinal and case-sensitive, so "condensed" misses the Condensed case and
            // yields Normal.
            switch (source)
            {
                case "Condensed":
                    return FontStretches.Condensed;

                case "Expanded":
                    return FontStretches.Expanded;

                case "ExtraCondensed":
                    return FontStretches.ExtraCondensed;

                case "ExtraExpanded":
                    return FontStretches.ExtraExpanded;

                case "SemiCondensed":
                    return FontStretches.SemiCondensed;

                case "SemiExpanded":
                    return FontStretches.SemiExpanded;

                case "UltraCondensed":
                    return FontStretches.UltraCondensed;

                case "UltraExpanded":
                    return FontStretches.UltraExpanded;

                // The Normal label shares the default branch, so the result cannot tell a
                // requested Normal from an unknown name.
                case "Normal":
                default:
                    return FontStretches.Normal;
            }
        }
    }
}
