using System.Windows.Media;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The borders of a table: its four outer sides and the lines between its rows and columns.
    /// Immutable; a missing side is an inherited, zero-width border.
    /// </summary>
    public class TableBorders
    {
        internal static readonly Border DefaultBorder = new Border(0, BorderStyle.Inherit, Colors.Black);

        public TableBorders()
            : this(TableBorders.DefaultBorder)
        {
        }

        public TableBorders(Border all)
            : this(all, all, all, all, all, all)
        {
        }

        public TableBorders(Border leftBorder, Border topBorder, Border rightBorder, Border bottomBorder, Border insideHorizontalBorder, Border insideVerticalBorder)
        {
            this.Left = leftBorder ?? TableBorders.DefaultBorder;
            this.Top = topBorder ?? TableBorders.DefaultBorder;
            this.Right = rightBorder ?? TableBorders.DefaultBorder;
            this.Bottom = bottomBorder ?? TableBorders.DefaultBorder;
            this.InsideHorizontal = insideHorizontalBorder ?? TableBorders.DefaultBorder;
            this.InsideVertical = insideVerticalBorder ?? TableBorders.DefaultBorder;
        }

        public Border Left { get; private set; }

        public Border Top { get; private set; }

        public Border Right { get; private set; }

        public Border Bottom { get; private set; }

        public Border InsideHorizontal { get; private set; }

        public Border InsideVertical { get; private set; }

        public override bool Equals(object obj)
        {
            TableBorders other = obj as TableBorders;
            if (other == null)
            {
                return false;
            }

            return this.Left.Equals(other.Left) &&
                this.Top.Equals(other.Top) &&
                this.Right.Equals(other.Right) &&
                this.Bottom.Equals(other.Bottom) &&
                this.InsideHorizontal.Equals(other.InsideHorizontal) &&
                this.InsideVertical.Equals(other.InsideVertical);
        }

        public override int GetHashCode()
        {
            return TelerikHelper.GetCombinedHashCode(this.Left, this.Top, this.Right, this.Bottom, this.InsideHorizontal, this.InsideVertical);
        }
    }
}
