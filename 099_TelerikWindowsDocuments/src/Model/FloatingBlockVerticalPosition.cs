using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.FloatingBlocks;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The vertical place of a floating block: an offset from its reference, or an alignment (top, center, bottom)
    /// in it. A position is replaced as a whole, never changed.
    /// </summary>
    public class FloatingBlockVerticalPosition
    {
        public FloatingBlockVerticalPosition()
            : this(VerticalRelativeFrom.Paragraph, 0.0)
        {
        }

        public FloatingBlockVerticalPosition(VerticalRelativeFrom relativeFrom, double offset)
        {
            this.RelativeFrom = relativeFrom;
            this.ValueType = PositionValueType.Offset;
            this.Offset = offset;
        }

        public FloatingBlockVerticalPosition(VerticalRelativeFrom relativeFrom, RadVerticalAlignment alignment)
        {
            this.RelativeFrom = relativeFrom;
            this.ValueType = PositionValueType.Alignment;
            this.Alignment = alignment;
        }

        public VerticalRelativeFrom RelativeFrom { get; private set; }

        public PositionValueType ValueType { get; private set; }

        public double Offset { get; private set; }

        public RadVerticalAlignment Alignment { get; private set; }

        public override bool Equals(object obj)
        {
            FloatingBlockVerticalPosition other = obj as FloatingBlockVerticalPosition;
            return other != null && other.RelativeFrom == this.RelativeFrom && other.ValueType == this.ValueType
                && (this.ValueType == PositionValueType.Offset ? other.Offset == this.Offset : other.Alignment == this.Alignment);
        }

        public override int GetHashCode()
        {
            return ((int)this.RelativeFrom * 31 + (int)this.ValueType) * 31 + (this.ValueType == PositionValueType.Offset ? this.Offset.GetHashCode() : (int)this.Alignment);
        }
    }
}
