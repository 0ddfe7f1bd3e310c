using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;
using Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders;

namespace Telerik.Windows.Documents.UI.UIProviders
{
    /// <summary>
    /// The borders of one table's layout box, for the borders layer (BordersUILayer): each cell box gets the pieces
    /// of its sides from the table's border grid (TableBorderGrid: the border settled for each side), made by
    /// TableBorderFactory. A cell draws its left and top sides, and its right and bottom sides where no cell
    /// follows (at the table's edge); with cell spacing, where every cell stands apart, it draws all four. A piece
    /// lies on its side's line along the cell's box (pieces centre themselves on the line and reach over the
    /// corners). The layer keeps which boxes a piece stands for; when the table's borders change, every piece
    /// becomes invalid, so the layer makes them again. No crossing pieces are made: the lines meet by reaching
    /// over the corners.
    /// </summary>
    public class TableBordersUIProvider : IUIProvider
    {
        private const int LeftSide = 0;
        private const int TopSide = 1;
        private const int RightSide = 2;
        private const int BottomSide = 3;

        private static readonly ConditionalWeakTable<TableBorderUIElement, TableBordersUIProvider> Providers = new ConditionalWeakTable<TableBorderUIElement, TableBordersUIProvider>();

        private readonly Dictionary<TableBorderUIElement, HashSet<LayoutBox>> associatedBoxes = new Dictionary<TableBorderUIElement, HashSet<LayoutBox>>();
        private readonly Dictionary<TableBorderUIElement, Placement> placements = new Dictionary<TableBorderUIElement, Placement>();
        private TableBorderGrid subscribedGrid;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableBordersUIProvider"/> class.
        /// </summary>
        public TableBordersUIProvider(TableLayoutBox tableLayoutBox)
        {
            if (tableLayoutBox == null)
            {
                throw new ArgumentNullException("tableLayoutBox");
            }

            this.AssociatedTableLayoutBox = tableLayoutBox;
            Table table = tableLayoutBox.AssociatedTable;
            if (table != null)
            {
                this.subscribedGrid = table.GetTableBorderGrid(false);
                this.subscribedGrid.TableBordersGridChanged += this.TableBordersGridChanged;
            }
        }

        /// <summary>
        /// The table's layout box.
        /// </summary>
        public TableLayoutBox AssociatedTableLayoutBox { get; private set; }

        public RectangleF BoundingRectangle
        {
            get
            {
                return this.AssociatedTableLayoutBox.ControlBoundingRectangle;
            }
        }

        public IUILayer ContainingLayer { get; set; }

        public bool IsRemoved
        {
            get
            {
                return this.AssociatedTableLayoutBox.IsRemoved;
            }
        }

        public bool IsInvalidated
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The pieces of a cell box's sides; a table box (or any other box) has none of its own.
        /// </summary>
        public IEnumerable<TableBorderUIElement> CreateUIElements(LayoutBox box, ObjectPool pool)
        {
            List<TableBorderUIElement> result = new List<TableBorderUIElement>();
            TableCellLayoutBox cellBox = box as TableCellLayoutBox;
            if (cellBox == null || cellBox.AssociatedTableCell == null)
            {
                return result;
            }

            TableCell cell = cellBox.AssociatedTableCell;
            Table table = cell.Row == null ? null : cell.Row.Table;
            if (table == null)
            {
                return result;
            }

            TableBorderGrid grid = table.GetTableBorderGrid();
            bool standsApart = table.CellSpacing > 0;
            bool atRight = cell.GridColumnIndex + cell.ColumnSpan >= table.Grid.Columns.Count;
            bool atBottom = cell.GridRowIndex + cell.RowSpan >= table.Rows.Count;

            this.AddPiece(result, pool, cellBox, LeftSide, grid.GetLeftBorderItemForCell(cell));
            this.AddPiece(result, pool, cellBox, TopSide, grid.GetTopBorderItemForCell(cell));
            if (standsApart || atRight)
            {
                this.AddPiece(result, pool, cellBox, RightSide, grid.GetRightBorderItemForCell(cell));
            }

            if (standsApart || atBottom)
            {
                this.AddPiece(result, pool, cellBox, BottomSide, grid.GetBottomBorderItemForCell(cell));
            }

            return result;
        }

        /// <summary>
        /// Records that the piece stands for the box (and belongs to this provider).
        /// </summary>
        public void AssociateUIElementWithBox(TableBorderUIElement element, LayoutBox box)
        {
            HashSet<LayoutBox> boxes;
            if (!this.associatedBoxes.TryGetValue(element, out boxes))
            {
                boxes = new HashSet<LayoutBox>();
                this.associatedBoxes[element] = boxes;
            }

            boxes.Add(box);
            SetProvider(element, this);
        }

        public void UnassociateUIElementWithBox(TableBorderUIElement element, LayoutBox box)
        {
            HashSet<LayoutBox> boxes;
            if (this.associatedBoxes.TryGetValue(element, out boxes))
            {
                boxes.Remove(box);
            }
        }

        public void UnassociateUIElementWithAllBoxes(TableBorderUIElement element)
        {
            HashSet<LayoutBox> boxes;
            if (this.associatedBoxes.TryGetValue(element, out boxes))
            {
                boxes.Clear();
            }
        }

        /// <summary>
        /// The boxes the piece stands for (a copy, so the caller may unassociate while going through it).
        /// </summary>
        public IEnumerable<LayoutBox> GetAssociatedLayoutBoxesForUIElement(TableBorderUIElement element)
        {
            HashSet<LayoutBox> boxes;
            if (this.associatedBoxes.TryGetValue(element, out boxes))
            {
                return boxes.ToList();
            }

            return Enumerable.Empty<LayoutBox>();
        }

        public bool HasAssociatedLayoutBoxes(TableBorderUIElement element)
        {
            HashSet<LayoutBox> boxes;
            return this.associatedBoxes.TryGetValue(element, out boxes) && boxes.Count > 0;
        }

        /// <summary>
        /// Places the piece on its line, in view coordinates.
        /// </summary>
        public void UpdateUIElement(TableBorderUIElement element, PointF viewOffset)
        {
            Placement placement;
            if (!this.placements.TryGetValue(element, out placement))
            {
                return;
            }

            RectangleF rect = placement.CellBox.ControlBoundingRectangle;
            float thickness = element.AssociatedBorderGridItem == null ? 0 : element.AssociatedBorderGridItem.Border.Thickness;
            double left;
            double top;
            switch (placement.Side)
            {
                case LeftSide:
                    left = rect.Left;
                    top = rect.Top;
                    element.UpdateSize(thickness, rect.Height);
                    break;
                case RightSide:
                    left = rect.Right;
                    top = rect.Top;
                    element.UpdateSize(thickness, rect.Height);
                    break;
                case TopSide:
                    left = rect.Left;
                    top = rect.Top;
                    element.UpdateSize(rect.Width, thickness);
                    break;
                default:
                    left = rect.Left;
                    top = rect.Bottom;
                    element.UpdateSize(rect.Width, thickness);
                    break;
            }

            Canvas.SetLeft(element, left - viewOffset.X);
            Canvas.SetTop(element, top - viewOffset.Y);
        }

        /// <summary>
        /// Lets go of the piece: it forgets its boxes, its item and this provider, and goes back to the pool.
        /// </summary>
        public void ReleaseUIElement(TableBorderUIElement element, ObjectPool pool)
        {
            this.associatedBoxes.Remove(element);
            this.placements.Remove(element);
            Providers.Remove(element);
            element.AssociatedBorderGridItem = null;
            element.IsValid = false;
            if (pool != null)
            {
                pool.ReleaseObject(element);
            }
        }

        public IEnumerable<UIElement> GetUIElements(UILayerUpdateContext context)
        {
            return this.placements.Keys.Cast<UIElement>().ToList();
        }

        public void UpdateUI(UILayerUpdateContext context)
        {
        }

        public void Arrange(UILayerUpdateContext context)
        {
            foreach (TableBorderUIElement element in this.placements.Keys.ToList())
            {
                this.UpdateUIElement(element, context.ViewOffset);
            }
        }

        /// <summary>
        /// Stops listening to the table's border grid.
        /// </summary>
        public void ReleaseElements()
        {
            if (this.subscribedGrid != null)
            {
                this.subscribedGrid.TableBordersGridChanged -= this.TableBordersGridChanged;
                this.subscribedGrid = null;
            }
        }

        internal static TableBordersUIProvider GetProvider(TableBorderUIElement element)
        {
            TableBordersUIProvider provider;
            Providers.TryGetValue(element, out provider);
            return provider;
        }

        private static void SetProvider(TableBorderUIElement element, TableBordersUIProvider provider)
        {
            Providers.Remove(element);
            Providers.Add(element, provider);
        }

        private static bool IsDrawn(BorderGridItemBase item)
        {
            return item != null && item.Border != null && item.Border.Style != BorderStyle.None && item.Border.Style != BorderStyle.Inherit;
        }

        private void AddPiece(List<TableBorderUIElement> result, ObjectPool pool, TableCellLayoutBox cellBox, int side, BorderGridItemBase item)
        {
            if (!IsDrawn(item))
            {
                return;
            }

            TableBorderUIElement element = TableBorderFactory.CreateElement(item, pool);
            if (element == null)
            {
                return;
            }

            element.AssociatedBorderGridItem = item;
            element.IsValid = true;
            this.placements[element] = new Placement(cellBox, side);
            SetProvider(element, this);
            result.Add(element);
        }

        private void TableBordersGridChanged(object sender, EventArgs e)
        {
            foreach (TableBorderUIElement element in this.placements.Keys)
            {
                element.IsValid = false;
            }
        }

        private sealed class Placement
        {
            public Placement(TableCellLayoutBox cellBox, int side)
            {
                this.CellBox = cellBox;
                this.Side = side;
            }

            public TableCellLayoutBox CellBox { get; private set; }

            public int Side { get; private set; }
        }
    }

    /// <summary>
    /// The provider a table border piece belongs to.
    /// </summary>
    public static class TableBorderUIElementExtensions
    {
        public static TableBordersUIProvider GetAssociatedTableBordersUIProvider(this TableBorderUIElement element)
        {
            return TableBordersUIProvider.GetProvider(element);
        }
    }
}
