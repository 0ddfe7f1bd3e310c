/*
 * Static helpers that read text from the TextBlocks under a WPF element and format a colour as an
 * R:G:B string.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using System.Text;
using System.Collections.Generic;

namespace Telerik.WebAii.Controls.Xaml
{
    internal static class WpfHelper
    {
        internal static string GetFirstText(FrameworkElement element)
        {
            if (element == null)
            {
                return null;
            }

            // Only the first TextBlock found is used; with none, or a null element, the result is
            // null.
            IList<TextBlock> blocks = element.Find.AllByType<TextBlock>();
            if (blocks.Count > 0)
            {
                return blocks[0].Text;
            }

            return null;
        }

        internal static string GetTextContent(FrameworkElement element)
        {
            if (element == null)
            {
                return null;
            }

            // Unlike GetFirstText, no TextBlocks yields an empty string; only a null element gives
            // null.
            StringBuilder text = new StringBuilder();
            IList<TextBlock> blocks = element.Find.AllByType<TextBlock>();
            if (blocks.Count > 0)
            {
                text.Append(blocks[0].Text);
                // A space goes before every block after the first, so blocks "Save" and "As" give
                // "Save As".
                for (int i = 1; i < blocks.Count; i++)
                {
                    text.Append(' ');
                    text.Append(blocks[i].Text);
                }
            }

            return text.ToString();
        }

        internal static string GetColorRGBPatternValue(Color color)
        {
            if (color == null)
            {
                return null;
            }

            // Alpha is left out; R=255, G=0, B=128 gives "255:0:128".
            return color.R + ":" + color.G + ":" + color.B;
        }
    }
}
