using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Media;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Writes and reads <see cref="TableCellBorders"/> as text: the left, top, right, bottom, inside horizontal and
    /// inside vertical borders in that order, separated by ';', each as "thickness,style,color", for example
    /// "1,Single,#FF000000". The invariant culture is used both ways, so the text round-trips.
    /// </summary>
    public class TableCellBordersConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            Border[] borders = ((string)value).Split(';').Select(ParseBorder).ToArray();
            if (borders.Length != 6)
            {
                throw new FormatException("Six borders are expected: left, top, right, bottom, inside horizontal, inside vertical.");
            }

            return new TableCellBorders(borders[0], borders[1], borders[2], borders[3], borders[4], borders[5]);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            TableCellBorders borders = (TableCellBorders)value;
            return string.Join(";", new[] { borders.Left, borders.Top, borders.Right, borders.Bottom, borders.InsideHorizontal, borders.InsideVertical }.Select(FormatBorder));
        }

        private static string FormatBorder(Border border)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", border.Thickness, border.Style, border.Color);
        }

        private static Border ParseBorder(string text)
        {
            string[] parts = text.Split(',');
            return new Border(
                float.Parse(parts[0], CultureInfo.InvariantCulture),
                (BorderStyle)Enum.Parse(typeof(BorderStyle), parts[1].Trim()),
                (Color)ColorConverter.ConvertFromString(parts[2].Trim()));
        }
    }
}
