using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A preferred width of a table, a cell or a grid column: automatic, fixed in DIPs, or a percent
    /// of the available width. Two units with the same type and value are equal.
    /// </summary>
    public class TableWidthUnit
    {
        /// <summary>
        /// A fixed width of <paramref name="value"/> DIPs.
        /// </summary>
        public TableWidthUnit(double value)
            : this(TableWidthUnitType.Fixed, (float)value)
        {
        }

        public TableWidthUnit(TableWidthUnitType type)
            : this(type, 0)
        {
        }

        public TableWidthUnit(TableWidthUnitType type, float value)
        {
            this.Type = type;
            this.Value = value;
        }

        public TableWidthUnitType Type { get; private set; }

        public float Value { get; private set; }

        public static bool operator ==(TableWidthUnit first, TableWidthUnit second)
        {
            if (ReferenceEquals(first, second))
            {
                return true;
            }

            if ((object)first == null || (object)second == null)
            {
                return false;
            }

            return first.Type == second.Type && first.Value == second.Value;
        }

        public static bool operator !=(TableWidthUnit first, TableWidthUnit second)
        {
            return !(first == second);
        }

        public override bool Equals(object obj)
        {
            return this == obj as TableWidthUnit;
        }

        public override int GetHashCode()
        {
            return this.Type.GetHashCode() ^ this.Value.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}", this.Type, this.Value);
        }
    }
}
