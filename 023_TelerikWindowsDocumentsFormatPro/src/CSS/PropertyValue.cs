using System;
using System.Drawing;
using System.Globalization;

namespace Telerik.Windows.Documents.FormatProviders.Html.CSS
{
    /// <summary>
    /// One term of a CSS property value, for example 12pt, #ff0000, bold or rgb(0, 0, 255).
    /// </summary>
    public class PropertyValue
    {
        public PropertyValue()
        {
            this.Type = PropertyValueType.Ident;
        }

        /// <summary>
        /// The text of the term without its unit; the name of a function.
        /// </summary>
        public string Value { get; set; }

        public PropertyValueType Type { get; set; }

        /// <summary>
        /// The unit of a number; null for a number without a unit and for other terms.
        /// </summary>
        public Unit? Unit { get; set; }

        /// <summary>
        /// The text between the brackets of a function.
        /// </summary>
        public string Arguments { get; set; }

        /// <summary>
        /// The term as a colour: #rgb and #rrggbb, rgb(r, g, b) with numbers or percentages, and the named colours;
        /// Color.Empty when the term is no colour.
        /// </summary>
        public Color ToColor()
        {
            string value = (this.Value ?? string.Empty).Trim();

            if (this.Type == PropertyValueType.Function)
            {
                if (string.Equals(value, "rgb", StringComparison.OrdinalIgnoreCase) || string.Equals(value, "rgba", StringComparison.OrdinalIgnoreCase))
                {
                    string[] parts = (this.Arguments ?? string.Empty).Split(',');
                    if (parts.Length < 3)
                    {
                        return Color.Empty;
                    }

                    int[] channels = new int[3];
                    for (int i = 0; i < 3; i++)
                    {
                        string part = parts[i].Trim();
                        double number;
                        bool percent = part.EndsWith("%", StringComparison.Ordinal);
                        if (!double.TryParse(percent ? part.Substring(0, part.Length - 1) : part, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                        {
                            return Color.Empty;
                        }

                        channels[i] = (int)Math.Round(Math.Max(0, Math.Min(255, percent ? number * 255 / 100 : number)));
                    }

                    return Color.FromArgb(channels[0], channels[1], channels[2]);
                }

                return Color.Empty;
            }

            if (this.Type == PropertyValueType.Hex || value.StartsWith("#", StringComparison.Ordinal))
            {
                string hex = value.TrimStart('#');
                if (hex.Length == 3)
                {
                    hex = new string(new[] { hex[0], hex[0], hex[1], hex[1], hex[2], hex[2] });
                }

                int rgb;
                if (hex.Length == 6 && int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb))
                {
                    return Color.FromArgb(255, (rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
                }

                return Color.Empty;
            }

            if (string.Equals(value, "transparent", StringComparison.OrdinalIgnoreCase))
            {
                return Color.Transparent;
            }

            Color named = Color.FromName(value);
            return named.IsKnownColor ? named : Color.Empty;
        }

        public override string ToString()
        {
            switch (this.Type)
            {
                case PropertyValueType.String:
                    return "\"" + this.Value + "\"";
                case PropertyValueType.Function:
                    return this.Value + "(" + this.Arguments + ")";
                case PropertyValueType.Number:
                    return this.Value + UnitToString(this.Unit);
                default:
                    return this.Value;
            }
        }

        internal static string UnitToString(Unit? unit)
        {
            if (!unit.HasValue)
            {
                return string.Empty;
            }

            return unit.Value == CSS.Unit.Percent ? "%" : unit.Value.ToString().ToLowerInvariant();
        }
    }
}
