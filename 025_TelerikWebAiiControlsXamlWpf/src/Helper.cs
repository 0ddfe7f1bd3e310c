using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    static class Helper
    {
        /// <summary>
        /// Generates a string out of a IColor object.
        /// </summary>
        internal static string GetColorRGBPatternValue(ArtOfTest.WebAii.Controls.Xaml.IColor color)
        {
            // A null colour gives null rather than a pattern string.
            if (color == null)
            {
                return null;
            }
            // Uses decimal channels joined with colons and leaves alpha out. For example, R=255,
            // G=128, B=0 gives "255:128:0".
            return color.R.ToString() + ":" + color.G.ToString() + ":" + color.B.ToString();
        }

        /// <summary>
        /// Returns the direct children of the canvas whose xaml tag matches the given control type, as that type.
        /// </summary>
        internal static IEnumerable<T> FlatFind<T>(this Canvas owner) where T : ArtOfTest.WebAii.Silverlight.FrameworkElement
        {
            // The tag is derived from the wrapper type, so T must be a type the framework can map
            // to a tag.
            // (FrameworkElement.GetTagNameFromType, which gives the same, is internal to ArtOfTest.WebAii: the tag is the
            // type's XamlTag, or its type name where it names none.)
            string xamlTag = ((ArtOfTest.WebAii.Silverlight.FrameworkElement)Activator.CreateInstance(typeof(T))).XamlTag;
            if (string.IsNullOrEmpty(xamlTag)) { xamlTag = typeof(T).Name; }
            // Only direct children of the canvas are matched, and the tag comparison ignores case.
            return owner.Children
                    .Where(p => p.XamlTag.Equals(xamlTag, StringComparison.OrdinalIgnoreCase))
                    .Select(p => p.As<T>());
        }        
    }
}
