using System.Windows.Media;
using Telerik.Windows.Documents.Model.Themes;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// One side of a table or cell border: width in DIPs, line style and colour, with the theme
    /// colour it was taken from. Borders are immutable and equal when all their values are.
    /// </summary>
    public class Border
    {
        /// <summary>
        /// The width given to a border when only its style is named.
        /// </summary>
        private const float DefaultThickness = 1;

        public Border(BorderStyle style)
            : this(style, Colors.Black)
        {
        }

        public Border(BorderStyle style, Color color)
            : this(DefaultThickness, style, color)
        {
        }

        public Border(float thickness, BorderStyle style, Color color)
            : this(thickness, style, color, ThemeColorsEnum.none, string.Empty, string.Empty)
        {
        }

        public Border(float thickness, BorderStyle style, Color color, ThemeColorsEnum themeColor, string themeShade, string themeTint)
        {
            this.Thickness = thickness;
            this.Style = style;
            this.Color = color;
            this.ThemeColor = themeColor;
            this.ThemeShade = themeShade;
            this.ThemeTint = themeTint;
        }

        public Border(Border other)
            : this(other.Thickness, other.Style, other.Color, other.ThemeColor, other.ThemeShade, other.ThemeTint)
        {
        }

        public float Thickness { get; private set; }

        public BorderStyle Style { get; private set; }

        public Color Color { get; private set; }

        public ThemeColorsEnum ThemeColor { get; private set; }

        public string ThemeShade { get; private set; }

        public string ThemeTint { get; private set; }

        public override bool Equals(object obj)
        {
            Border other = obj as Border;
            if (other == null)
            {
                return false;
            }

            return this.Thickness == other.Thickness
                && this.Style == other.Style
                && this.Color == other.Color
                && this.ThemeColor == other.ThemeColor
                && (this.ThemeShade ?? string.Empty) == (other.ThemeShade ?? string.Empty)
                && (this.ThemeTint ?? string.Empty) == (other.ThemeTint ?? string.Empty);
        }

        public override int GetHashCode()
        {
            return TelerikHelper.GetCombinedHashCode(this.Thickness, this.Style, this.Color, this.ThemeColor);
        }
    }
}
