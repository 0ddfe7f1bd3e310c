using System;
using System.Globalization;
using System.Net;
using System.Text;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    /// <summary>
    /// Conversions between HTML and CSS text and the document's values.
    /// </summary>
    internal static partial class HtmlHelper
    {
        /// <summary>
        /// Appends the text with &amp;, &lt;, &gt;, quotes and apostrophes encoded; nothing for null.
        /// </summary>
        public static void HtmlEncode(string text, StringBuilder sb)
        {
            if (text != null)
            {
                sb.Append(WebUtility.HtmlEncode(text));
            }
        }

        /// <summary>
        /// The border style of a CSS border-style keyword; null for one that has none.
        /// </summary>
        public static BorderStyle? StringToBorderStyle(string value)
        {
            switch ((value ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "none":
                case "hidden":
                    return BorderStyle.None;
                case "solid":
                    return BorderStyle.Single;
                case "dotted":
                    return BorderStyle.Dotted;
                case "dashed":
                    return BorderStyle.Dashed;
                case "double":
                    return BorderStyle.Double;
                case "groove":
                case "inset":
                    return BorderStyle.ThreeDEngrave;
                case "ridge":
                case "outset":
                    return BorderStyle.ThreeDEmboss;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The target of a link's target attribute: _blank opens a new window, anything else (or none) the same one.
        /// </summary>
        public static HyperlinkTargets StringToHyperlinkTarget(string target)
        {
            return string.Equals(target, "_blank", StringComparison.OrdinalIgnoreCase) ? HyperlinkTargets.Blank : HyperlinkTargets.Self;
        }

        /// <summary>
        /// The alignment of a valign attribute or a vertical-align value; null for another value or none.
        /// </summary>
        public static RadVerticalAlignment? StringToVerticalAlignment(string value)
        {
            switch ((value ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "top":
                    return RadVerticalAlignment.Top;
                case "middle":
                case "center":
                    return RadVerticalAlignment.Center;
                case "bottom":
                    return RadVerticalAlignment.Bottom;
                default:
                    return null;
            }
        }

        public static string VerticalAlignmentToString(RadVerticalAlignment alignment)
        {
            switch (alignment)
            {
                case RadVerticalAlignment.Center:
                    return "middle";
                case RadVerticalAlignment.Bottom:
                    return "bottom";
                default:
                    return "top";
            }
        }

        /// <summary>
        /// The numbering of a list-style-type value; null for none and for values that the document has no numbering for.
        /// </summary>
        public static ListNumberingFormat? StringToListNumberingFormat(string value)
        {
            switch ((value ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "disc":
                case "circle":
                case "square":
                    return ListNumberingFormat.Bullet;
                case "decimal":
                    return ListNumberingFormat.Decimal;
                case "lower-alpha":
                case "lower-latin":
                    return ListNumberingFormat.LowerLetter;
                case "upper-alpha":
                case "upper-latin":
                    return ListNumberingFormat.UpperLetter;
                case "lower-roman":
                    return ListNumberingFormat.LowerRoman;
                case "upper-roman":
                    return ListNumberingFormat.UpperRoman;
                default:
                    return null;
            }
        }

        public static string ListNumberingFormatToString(ListNumberingFormat format)
        {
            switch (format)
            {
                case ListNumberingFormat.Bullet:
                    return "disc";
                case ListNumberingFormat.LowerLetter:
                    return "lower-alpha";
                case ListNumberingFormat.UpperLetter:
                    return "upper-alpha";
                case ListNumberingFormat.LowerRoman:
                    return "lower-roman";
                case ListNumberingFormat.UpperRoman:
                    return "upper-roman";
                default:
                    return "decimal";
            }
        }

        /// <summary>
        /// ul for a bulleted list, ol for a numbered one.
        /// </summary>
        public static string ListNumberingFormatToTag(ListNumberingFormat format)
        {
            return format == ListNumberingFormat.Bullet ? "ul" : "ol";
        }

        public static System.Windows.Media.Color ToSystemWindowsMediaColor(System.Drawing.Color color)
        {
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// The colour as #RRGGBB; its transparency is dropped.
        /// </summary>
        public static string ColorToString(System.Windows.Media.Color color)
        {
            return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }

        /// <summary>
        /// The colour as #RRGGBB after laying it, as transparent as it is, over white.
        /// </summary>
        public static string ColorToStringBlended(System.Windows.Media.Color color)
        {
            double alpha = color.A / 255.0;
            byte r = (byte)Math.Round(color.R * alpha + 255 * (1 - alpha));
            byte g = (byte)Math.Round(color.G * alpha + 255 * (1 - alpha));
            byte b = (byte)Math.Round(color.B * alpha + 255 * (1 - alpha));
            return ColorToString(System.Windows.Media.Color.FromRgb(r, g, b));
        }

        /// <summary>
        /// A length in device-independent pixels as CSS pixels, which are the same size: 12.5 gives "12.5px".
        /// </summary>
        public static string DipToPixelCssString(double dip)
        {
            return dip.ToString("0.##", CultureInfo.InvariantCulture) + "px";
        }

        /// <summary>
        /// The number at the start of an attribute value such as "120" or "120px"; 0 when there is none.
        /// </summary>
        public static double ConvertToDouble(object value)
        {
            if (value is string)
            {
                string text = ((string)value).Trim();
                int end = 0;
                while (end < text.Length && (char.IsDigit(text[end]) || text[end] == '.' || (end == 0 && (text[end] == '-' || text[end] == '+'))))
                {
                    end++;
                }

                double result;
                return double.TryParse(text.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
            }

            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
    }
}
