using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    internal static class Helper
    {
        /// <summary>
        /// The text of the first TextBlock under the element, in the order Find returns them;
        /// null when there is none (the Silverlight counterpart of WpfHelper.GetFirstText).
        /// </summary>
        internal static string GetFirstText(FrameworkElement element)
        {
            if (element == null)
            {
                return null;
            }

            IList<TextBlock> blocks = element.Find.AllByType<TextBlock>();
            return blocks.Count > 0 ? blocks[0].Text : null;
        }

        internal static string GetColorRGBPatternValue(IColor color)
        {
            // A null color gives null instead of a pattern string.
            if (color == null) { return null; }

            // The channels are joined with colons, for example R 255, G 0, B 128 gives
            // "255:0:128".
            return color.R.ToString() + ":" +
                    color.G.ToString() + ":" +
                    color.B.ToString();
        }

        /// <summary>
        /// Only the direct children of the canvas are searched, not deeper ones, and the tag is
        /// matched without regard to case.
        /// </summary>
        internal static IEnumerable<T> FlatFind<T>(this Canvas owner) where T : FrameworkElement
        {
            string xamlTag = FrameworkElement.GetTagNameFromType(typeof(T));

            return owner
                .Children
                .Where(p => p.XamlTag.Equals(xamlTag, StringComparison.OrdinalIgnoreCase))
                .Select(p => p.As<T>());
        }
    }
}
