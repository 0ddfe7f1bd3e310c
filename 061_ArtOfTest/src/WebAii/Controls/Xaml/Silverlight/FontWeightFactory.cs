/*
 * Maps a weight name to the matching FontWeights value with a case-sensitive switch. An exact name
 * such as "Bold" or "ExtraBlack" selects its value, and any other string, null included, falls
 * through to Normal, so the method never throws.
 */
using System.Linq;
using System.Windows;

namespace ArtOfTest.WebAii.Controls.Xaml.Silverlight
{
    public class FontWeightFactory
    {
        /// <summary>
        /// Return FontWeight value object from the string weight value.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static FontWeight FromString(string source)
        {
            // Matching is ordinal and case-sensitive, so "bold" misses the Bold case and yields
            // Normal.
            switch (source)
            {
                case "Black":
                    return FontWeights.Black;

                case "Bold":
                    return FontWeights.Bold;

                case "ExtraBlack":
                    return FontWeights.ExtraBlack;

                case "ExtraBold":
                    return FontWeights.ExtraBold;

                case "ExtraLight":
                    return FontWeights.ExtraLight;

                case "Light":
                    return FontWeights.Light;

                case "Medium":
                    return FontWeights.Medium;

                case "SemiBold":
                    return FontWeights.SemiBold;

                case "Thin":
                    return FontWeights.Thin;

                // The Normal label shares the default branch, so the result cannot tell a
                // requested Normal from an unknown name.
                case "Normal":
                default:
                    return FontWeights.Normal;
            }
        }
    }
}
