using System;
using System.Globalization;
using Telerik.Windows.Documents.FormatProviders.Html.CSS;

namespace Telerik.Windows.Documents.FormatProviders.Html.Import.CssEngine
{
    /// <summary>
    /// The value that a style property has for an element. Lengths are in device-independent pixels with the
    /// unit they were written in; a percentage is a fraction (50% is 0.5) with Unit.Percent; a colour is a
    /// System.Drawing.Color; keywords and names are strings; values that the importer set itself keep their type.
    /// </summary>
    internal class PropertyEvaluationResult
    {
        public object Value { get; set; }

        public Unit? Unit { get; set; }

        public double ValueAsDouble
        {
            get
            {
                if (this.Value is double)
                {
                    return (double)this.Value;
                }

                if (this.Value is string)
                {
                    return HtmlHelper.ConvertToDouble(this.Value);
                }

                return this.Value == null ? 0 : Convert.ToDouble(this.Value, CultureInfo.InvariantCulture);
            }
        }

        public int ValueAsInt
        {
            get { return (int)Math.Round(this.ValueAsDouble); }
        }

        /// <summary>
        /// The value as a WPF colour; transparent when it is no colour.
        /// </summary>
        public System.Windows.Media.Color ValueAsColor
        {
            get
            {
                if (this.Value is System.Windows.Media.Color)
                {
                    return (System.Windows.Media.Color)this.Value;
                }

                System.Drawing.Color color = System.Drawing.Color.Empty;
                if (this.Value is System.Drawing.Color)
                {
                    color = (System.Drawing.Color)this.Value;
                }
                else if (this.Value is string)
                {
                    string text = (string)this.Value;
                    color = new PropertyValue { Value = text, Type = text.StartsWith("#", StringComparison.Ordinal) ? PropertyValueType.Hex : PropertyValueType.Ident }.ToColor();
                }

                return HtmlHelper.ToSystemWindowsMediaColor(color);
            }
        }
    }
}
