using System.Collections.Generic;
using System.Globalization;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    /// <summary>
    /// The conversions of HtmlHelper that work on the document model's style properties and borders: which properties
    /// the exporter writes, and borders as CSS and back.
    /// </summary>
    internal static partial class HtmlHelper
    {
        /// <summary>
        /// Whether the export settings ignore the CSS property for the tag (PropertiesToIgnore, keyed by tag).
        /// </summary>
        public static bool IsPropertyForbiddenForExport(HtmlExportSettings settings, string tagName, string cssPropertyName)
        {
            List<string> ignored;
            return settings.PropertiesToIgnore.TryGetValue(tagName, out ignored) && ignored.Contains(cssPropertyName);
        }

        /// <summary>
        /// Whether the exporter writes the property: never when the settings ignore it for the tag; otherwise always,
        /// unless <paramref name="checkLocalValueSource"/> asks for properties set on the element itself only. A value
        /// that the exporter writes in place of the property's own (such as the alignment of right-to-left text) is
        /// written when it differs from it.
        /// </summary>
        public static bool ShouldExportProperty(HtmlExportSettings settings, DocumentElementPropertiesBase properties, bool checkLocalValueSource, IStylePropertyDefinition propertyDefinition, string tagName, string cssPropertyName, object exportedValue = null)
        {
            if (IsPropertyForbiddenForExport(settings, tagName, cssPropertyName))
            {
                return false;
            }

            if (!checkLocalValueSource)
            {
                return true;
            }

            StylePropertyBase property = properties.GetStyleProperty(propertyDefinition);
            if (property == null)
            {
                return false;
            }

            if (property.ValueSource == RadValueSource.Local)
            {
                return true;
            }

            return exportedValue != null && !exportedValue.Equals(property.GetValueOrDefaultAsObject());
        }

        /// <summary>
        /// A border as the CSS border shorthand, such as "1px solid #000000"; "none" for a border that is not drawn.
        /// A 3-D border's width covers both of its lines.
        /// </summary>
        public static string BorderToCssString(Border border)
        {
            if (border == null || border.Style == BorderStyle.None || border.Style == BorderStyle.Inherit || border.Thickness <= 0)
            {
                return "none";
            }

            double width = border.Thickness;
            string style;
            switch (border.Style)
            {
                case BorderStyle.Dotted:
                    style = "dotted";
                    break;
                case BorderStyle.Dashed:
                case BorderStyle.DashSmallGap:
                case BorderStyle.DotDash:
                case BorderStyle.DotDotDash:
                    style = "dashed";
                    break;
                case BorderStyle.Double:
                    style = "double";
                    break;
                case BorderStyle.ThreeDEmboss:
                case BorderStyle.Fixed3D:
                    style = "ridge";
                    width *= 2;
                    break;
                case BorderStyle.ThreeDEngrave:
                    style = "groove";
                    width *= 2;
                    break;
                default:
                    style = "solid";
                    break;
            }

            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", DipToPixelCssString(width), style, ColorToString(border.Color));
        }

        /// <summary>
        /// The thickness of one line of a border read from CSS: a 3-D border (groove, ridge) draws two lines in the CSS
        /// width, so each has half of it; other borders keep the width.
        /// </summary>
        public static double ThicknesstoTo3DBorder(BorderStyle style, double thickness)
        {
            if (style == BorderStyle.ThreeDEmboss || style == BorderStyle.ThreeDEngrave)
            {
                return thickness / 2;
            }

            return thickness;
        }
    }
}
