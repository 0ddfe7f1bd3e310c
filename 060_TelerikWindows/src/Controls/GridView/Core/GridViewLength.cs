using System;
using System.ComponentModel;
using System.Globalization;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// How a column width is given.
    /// </summary>
    public enum DataControlsGridViewLengthUnitType
    {
        Auto,
        Pixel,
        SizeToCells,
        SizeToHeader,
        Star
    }

    /// <summary>
    /// A column width: a pixel value, a star share, or sized to its header, cells or both (Auto).
    /// DesiredValue is the measured width and DisplayValue the width the column is shown with;
    /// both are NaN until the layout sets them.
    /// </summary>
    [TypeConverter(typeof(GridViewLengthConverter))]
    public struct GridViewLength : IEquatable<GridViewLength>
    {
        private readonly double value;
        private readonly DataControlsGridViewLengthUnitType unitType;
        private readonly double desiredValue;
        private readonly double displayValue;

        public GridViewLength(double pixels)
            : this(pixels, DataControlsGridViewLengthUnitType.Pixel)
        {
        }

        public GridViewLength(double value, DataControlsGridViewLengthUnitType type)
            : this(value, type, type == DataControlsGridViewLengthUnitType.Pixel ? value : double.NaN, type == DataControlsGridViewLengthUnitType.Pixel ? value : double.NaN)
        {
        }

        public GridViewLength(double value, DataControlsGridViewLengthUnitType type, double desiredValue, double displayValue)
        {
            if (double.IsNaN(value) || double.IsInfinity(value) || value < 0)
            {
                throw new ArgumentException("The length value must be a finite, non-negative number.", "value");
            }

            this.value = (type == DataControlsGridViewLengthUnitType.Auto || type == DataControlsGridViewLengthUnitType.SizeToCells || type == DataControlsGridViewLengthUnitType.SizeToHeader) ? 1.0 : value;
            this.unitType = type;
            this.desiredValue = desiredValue;
            this.displayValue = displayValue;
        }

        public static GridViewLength Auto
        {
            get { return new GridViewLength(1.0, DataControlsGridViewLengthUnitType.Auto); }
        }

        public static GridViewLength SizeToCells
        {
            get { return new GridViewLength(1.0, DataControlsGridViewLengthUnitType.SizeToCells); }
        }

        public static GridViewLength SizeToHeader
        {
            get { return new GridViewLength(1.0, DataControlsGridViewLengthUnitType.SizeToHeader); }
        }

        public double Value
        {
            get { return this.value; }
        }

        public DataControlsGridViewLengthUnitType UnitType
        {
            get { return this.unitType; }
        }

        public double DesiredValue
        {
            get { return this.desiredValue; }
        }

        public double DisplayValue
        {
            get { return this.displayValue; }
        }

        public bool IsAbsolute
        {
            get { return this.unitType == DataControlsGridViewLengthUnitType.Pixel; }
        }

        public bool IsAuto
        {
            get { return this.unitType == DataControlsGridViewLengthUnitType.Auto; }
        }

        public bool IsStar
        {
            get { return this.unitType == DataControlsGridViewLengthUnitType.Star; }
        }

        public bool IsSizeToCells
        {
            get { return this.unitType == DataControlsGridViewLengthUnitType.SizeToCells; }
        }

        public bool IsSizeToHeader
        {
            get { return this.unitType == DataControlsGridViewLengthUnitType.SizeToHeader; }
        }

        public static implicit operator GridViewLength(double value)
        {
            return new GridViewLength(value);
        }

        public static bool operator ==(GridViewLength left, GridViewLength right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(GridViewLength left, GridViewLength right)
        {
            return !left.Equals(right);
        }

        public bool Equals(GridViewLength other)
        {
            return this.unitType == other.unitType && this.value == other.value
                && (this.desiredValue == other.desiredValue || (double.IsNaN(this.desiredValue) && double.IsNaN(other.desiredValue)))
                && (this.displayValue == other.displayValue || (double.IsNaN(this.displayValue) && double.IsNaN(other.displayValue)));
        }

        public override bool Equals(object obj)
        {
            return obj is GridViewLength && this.Equals((GridViewLength)obj);
        }

        public override int GetHashCode()
        {
            return this.value.GetHashCode() ^ (int)this.unitType;
        }

        public override string ToString()
        {
            switch (this.unitType)
            {
                case DataControlsGridViewLengthUnitType.Auto:
                case DataControlsGridViewLengthUnitType.SizeToCells:
                case DataControlsGridViewLengthUnitType.SizeToHeader:
                    return this.unitType.ToString();
                case DataControlsGridViewLengthUnitType.Star:
                    return this.value == 1.0 ? "*" : this.value.ToString(CultureInfo.InvariantCulture) + "*";
                default:
                    return this.value.ToString(CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// Reads widths written in XAML: a number, "Auto", "SizeToCells", "SizeToHeader", "*" or "2*".
    /// </summary>
    public class GridViewLengthConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || sourceType == typeof(double) || sourceType == typeof(int) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is double || value is int)
            {
                return new GridViewLength(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            }

            string text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            text = text.Trim();
            DataControlsGridViewLengthUnitType unitType;
            if (Enum.TryParse(text, true, out unitType) && unitType != DataControlsGridViewLengthUnitType.Pixel && unitType != DataControlsGridViewLengthUnitType.Star)
            {
                return new GridViewLength(1.0, unitType);
            }

            if (text.EndsWith("*", StringComparison.Ordinal))
            {
                string share = text.Substring(0, text.Length - 1);
                return new GridViewLength(share.Length == 0 ? 1.0 : double.Parse(share, CultureInfo.InvariantCulture), DataControlsGridViewLengthUnitType.Star);
            }

            return new GridViewLength(double.Parse(text, CultureInfo.InvariantCulture));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is GridViewLength)
            {
                return value.ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
