using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.FloatingBlocks;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The horizontal place of a floating block: an offset from its reference, or an alignment (left, center, right)
    /// in it. A position is replaced as a whole, never changed.
    /// </summary>
    public class FloatingBlockHorizontalPosition
    {
        public FloatingBlockHorizontalPosition()
            : this(HorizontalRelativeFrom.Paragraph, 0.0)
        {
        }

        public FloatingBlockHorizontalPosition(HorizontalRelativeFrom relativeFrom, double offset)
        {
            this.RelativeFrom = relativeFrom;
            this.ValueType = PositionValueType.Offset;
            this.Offset = offset;
        }

        public FloatingBlockHorizontalPosition(HorizontalRelativeFrom relativeFrom, RadHorizontalAlignment alignment)
        {
            this.RelativeFrom = relativeFrom;
            this.ValueType = PositionValueType.Alignment;
            this.Alignment = alignment;
        }

        public HorizontalRelativeFrom RelativeFrom { get; private set; }

        public PositionValueType ValueType { get; private set; }

        public double Offset { get; private set; }

        public RadHorizontalAlignment Alignment { get; private set; }

        public override bool Equals(object obj)
        {
            FloatingBlockHorizontalPosition other = obj as FloatingBlockHorizontalPosition;
            return other != null && other.RelativeFrom == this.RelativeFrom && other.ValueType == this.ValueType
                && (this.ValueType == PositionValueType.Offset ? other.Offset == this.Offset : other.Alignment == this.Alignment);
        }

        public override int GetHashCode()
        {
            return ((int)this.RelativeFrom * 31 + (int)this.ValueType) * 31 + (this.ValueType == PositionValueType.Offset ? this.Offset.GetHashCode() : (int)this.Alignment);
        }
    }
}
