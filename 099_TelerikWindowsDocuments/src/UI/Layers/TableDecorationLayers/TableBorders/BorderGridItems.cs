using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders
{
    /// <summary>
    /// One piece of a table's resolved borders (TableBorderGrid): the border drawn there after the conflicts between
    /// the cells' and the table's borders were settled.
    /// </summary>
    public abstract class BorderGridItemBase
    {
        protected BorderGridItemBase(Border border)
        {
            this.Border = border;
        }

        public Border Border { get; internal set; }
    }

    /// <summary>
    /// A horizontal piece: above or below a cell.
    /// </summary>
    public class HorizontalBorderGridItem : BorderGridItemBase
    {
        public HorizontalBorderGridItem(Border border)
            : base(border)
        {
        }
    }

    /// <summary>
    /// A vertical piece: left or right of a cell.
    /// </summary>
    public class VerticalBorderGridItem : BorderGridItemBase
    {
        public VerticalBorderGridItem(Border border)
            : base(border)
        {
        }
    }

    /// <summary>
    /// A crossing of borders, with the sides at which it meets another border.
    /// </summary>
    public class CrossBorderGridItem : BorderGridItemBase
    {
        public CrossBorderGridItem(Border border, CrossBorderDirection crossBorderDirection)
            : base(border)
        {
            this.CrossBorderDirection = crossBorderDirection;
        }

        public CrossBorderDirection CrossBorderDirection { get; private set; }
    }
}
