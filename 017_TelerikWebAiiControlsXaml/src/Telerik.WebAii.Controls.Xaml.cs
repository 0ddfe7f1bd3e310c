/*
 * Wraps the parts of a grid view for UI automation: data, footer and header cells and rows, the
 * new-item row, and the group panel with its cells. Each wrapper finds its child elements by
 * template part name or element type, searching under its own element, and reads or writes state
 * through named automation properties. The row wrappers rebuild their cell list on every read,
 * from the GridViewCellsPanel inside PART_DataCellsPresenter. They clear the stored list when
 * AssignReference binds the wrapper to a new element. User actions such as dragging, resizing,
 * clicking and typing go through the element's User object or the desktop mouse and keyboard, and
 * several of them call Refresh afterwards.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.UnitTesting;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;
    using Telerik.WebAii.Controls.Xaml.GridView.GroupRow;

    /// <summary>
    /// Exposes one grid cell's state as automation properties, read through GetProperty and written
    /// through SetProperty. Its editor getters find typed children inside the cell's content
    /// presenter. The bool getters cast the returned object directly, so they expect each property
    /// to come back as a boolean.
    /// </summary>
    public class GridViewCell : Control, IGridViewCell, IControl, IFrameworkElement, ITargetElement
    {
        public bool IsCurrent
        {
            get => (bool) base.GetProperty(isCurrentProperty);
            set => 
                base.SetProperty(isCurrentProperty, value);
        }

        public bool IsInEditMode
        {
            get => (bool) base.GetProperty(isInEditModeProperty);
            set => 
                base.SetProperty(isInEditModeProperty, value);
        }

        /// <summary>
        /// IsEditable is backed by isEditableProperty, which names the automation property
        /// "IsEnabled". Reading or writing IsEditable therefore reads or writes that property.
        /// </summary>
        public bool IsEditable
        {
            get => (bool) base.GetProperty(isEditableProperty);
            set => 
                base.SetProperty(isEditableProperty, value);
        }

        public bool IsSelected
        {
            get => (bool) base.GetProperty(isSelectedProperty);
            set => 
                base.SetProperty(isSelectedProperty, value);
        }

        public override string ToolTipText
        {
            get
            {
                string baseToolTip = base.ToolTipText;
                return ((string.IsNullOrEmpty(baseToolTip) ? base.ToolTipText : baseToolTip));
            }
        }

        public bool IsContentValid
        {
            get => (bool) base.GetProperty(isContentValidProperty);
            set => 
                base.SetProperty(isContentValidProperty, value);
        }

        /// <summary>
        /// Unlike the flag properties, Value is not cast, so callers receive whatever object type
        /// the automation property returns and must convert it themselves.
        /// </summary>
        public object Value
        {
            get => 
                base.GetProperty(valueProperty);
            set => 
                base.SetProperty(valueProperty, value);
        }

        public int Index =>
            base.AbsoluteSiblingTagIndex;

        /// <summary>
        /// Each editor getter runs a fresh ByType search under the content presenter on every
        /// access and returns the first element of that type. Nothing is cached, so repeated reads
        /// see the current tree.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.CheckBox Checkbox =>
            this.AlignementContentPresenter.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.CheckBox>();

        public ArtOfTest.WebAii.Silverlight.UI.Image Image =>
            this.AlignementContentPresenter.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.Image>();

        public ArtOfTest.WebAii.Silverlight.UI.HyperlinkButton HyperLinkButton =>
            this.AlignementContentPresenter.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.HyperlinkButton>();

        public ArtOfTest.WebAii.Silverlight.UI.TextBlock TextBlockEditor =>
            this.AlignementContentPresenter.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>();

        public ArtOfTest.WebAii.Silverlight.UI.ComboBox ComboBoxEditor =>
            this.AlignementContentPresenter.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.ComboBox>();

        /// <summary>
        /// All five editor getters start their search from this part. It is looked up again by name
        /// each time one of them is read.
        /// </summary>
        private ArtOfTest.WebAii.Silverlight.FrameworkElement AlignementContentPresenter =>
            base.Find.ByName("PART_ContentPresenter");

        /// <summary>
        /// The explicit IGridViewCell members only forward to the public properties, so interface
        /// callers get the same automation-property behaviour.
        /// </summary>
        int IGridViewCell.Index =>
            this.Index;

        bool IGridViewCell.IsCurrent { get => 
            this.IsCurrent;
            set => 
            this.IsCurrent = value;
        }

        bool IGridViewCell.IsInEditMode { get => 
            this.IsInEditMode;
            set => 
            this.IsInEditMode = value;
        }

        bool IGridViewCell.IsEditable { get => 
            this.IsEditable;
            set => 
            this.IsEditable = value;
        }

        bool IGridViewCell.IsContentValid { get => 
            this.IsContentValid;
            set => 
            this.IsContentValid = value;
        }

        /// <summary>
        /// These descriptors are static and shared by every cell instance. Their string names
        /// select which automation property GetProperty and SetProperty address, and the type
        /// argument gives the expected value type.
        /// </summary>
        private static AutomationProperty isCurrentProperty =
            new AutomationProperty("IsCurrent", typeof(bool));
        private static AutomationProperty isInEditModeProperty =
            new AutomationProperty("IsInEditMode", typeof(bool));
        private static AutomationProperty isContentValidProperty =
            new AutomationProperty("IsContentValid", typeof(bool));
        private static AutomationProperty isEditableProperty =
            new AutomationProperty("IsEnabled", typeof(bool));
        private static AutomationProperty isSelectedProperty =
            new AutomationProperty("IsSelected", typeof(bool));
        private static AutomationProperty valueProperty =
            new AutomationProperty("Value", typeof(object));
    }
}

namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.UnitTesting;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System;
    using System.Collections.Generic;
    using Telerik.WebAii.Controls.Xaml.GridView.GroupRow;

    /// <summary>
    /// A footer cell's aggregate results are located by type beneath the cell on each read of
    /// AggregateResultList.
    /// </summary>
    public class GridViewFooterCell : ContentControl, IGridViewFooterCell, IFrameworkElement, ITargetElement
    {
        public AggregateResultsList AggregateResultList =>
            base.Find.ByType<AggregateResultsList>();

        IAggregateResultsList IGridViewFooterCell.AggregateResultList =>
            this.AggregateResultList;
    }
}

namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.UnitTesting;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class GridViewFooterRow : ContentControl, IGridViewFooterRow, IContentControl, IControl, IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Holds the list built by the most recent FooterCells read. It is overwritten on every
        /// read and cleared in AssignReference.
        /// </summary>
        private IList<GridViewFooterCell> footerCells;

        public IList<GridViewFooterCell> FooterCells
        {
            get
            {
                // A new list is built on every read. Each child of the cells panel is cast with
                // CastAs, in panel order, so a panel with three children yields three footer cells
                // at indexes 0 to 2.
                this.footerCells = new List<GridViewFooterCell>();
                foreach (FrameworkElement element in this.CellPanel.Children)
                {
                    this.footerCells.Add(element.CastAs<GridViewFooterCell>());
                }
                return this.footerCells;
            }
        }

        private FrameworkElement DataCellsPanel =>
            base.Find.ByName("PART_DataCellsPresenter");

        /// <summary>
        /// The cell panel is reached in two steps: the part named PART_DataCellsPresenter, then the
        /// first element of type GridViewCellsPanel inside it. The header row, new row and data row
        /// use the same chain.
        /// </summary>
        private FrameworkElement CellPanel =>
            this.DataCellsPanel.Find.ByType("GridViewCellsPanel");

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // After the base class binds this wrapper to a new element, the stored list is dropped
            // so it no longer refers to cells of the previous element.
            this.footerCells = null;
        }

        /// <summary>
        /// The identity select followed by ToList produces a separate list typed as the interface.
        /// Each call rescans the panel through FooterCells.
        /// </summary>
        IList<IGridViewFooterCell> IGridViewFooterRow.FooterCells =>
            (from c in this.FooterCells select c).ToList<IGridViewFooterCell>();
    }
}

namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.UnitTesting;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System;
    using Telerik.WebAii.Controls.Xaml.GridView.GroupRow;

    /// <summary>
    /// Wraps a column header cell: it reads sort state, finds filter controls and grippers, and
    /// performs drag and resize gestures on the header.
    /// </summary>
    public class GridViewHeaderCell : ContentControl, IGridViewHeaderCell, IContentControl, IControl, IFrameworkElement, ITargetElement
    {
        private static AutomationProperty sortingStateProperty =
            new AutomationProperty("SortingState", typeof(string));

        public int Index =>
            base.AbsoluteSiblingTagIndex;

        public Path SortIndicator =>
            base.Find.ByName<Path>("PART_SortIndicator");

        /// <summary>
        /// SortingState is read as a string automation property and cast directly, so it holds
        /// whatever text the property reports.
        /// </summary>
        public string SortingState =>
            (string) base.GetProperty(sortingStateProperty);

        public FilteringControl FilteringControl =>
            base.Find.ByType<FilteringControl>();

        public Thumb LeftHeaderGripper =>
            base.Find.ByName<Thumb>("PART_LeftHeaderGripper");

        public Thumb RightHeaderGripper =>
            base.Find.ByName<Thumb>("PART_RightHeaderGripper");

        public ArtOfTest.WebAii.Silverlight.UI.Control FilteringDropDown
        {
            get
            {
                // The current search strategy is saved and switched to
                // FindStrategy.CurrentApplication for this one lookup only. The finally block puts
                // it back even if the search throws, so later searches from this cell keep their
                // usual strategy.
                FindStrategy strategy = base.Find.Strategy;
                base.Find.Strategy = FindStrategy.CurrentApplication;
                try
                {
                    return base.Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Control>("PART_DistinctFilterControl");
                }
                finally
                {
                    base.Find.Strategy = strategy;
                }
            }
        }

        public FieldFilterControl FieldFilterControl
        {
            get
            {
                // The same save, switch and restore of the search strategy as in
                // FilteringDropDown, here used to find PART_FieldFilterControl.
                FindStrategy strategy = base.Find.Strategy;
                base.Find.Strategy = FindStrategy.CurrentApplication;
                try
                {
                    return base.Find.ByName<FieldFilterControl>("PART_FieldFilterControl");
                }
                finally
                {
                    base.Find.Strategy = strategy;
                }
            }
        }

        /// <summary>
        /// Finds the enclosing RadGridView, takes its GroupPanel, and hands it to the overload that
        /// performs the drag and refresh.
        /// </summary>
        public void DragToGroupPanel()
        {
            GridViewGroupPanel groupPanel = base.Parent<RadGridView>().GroupPanel;
            this.DragToGroupPanel(groupPanel);
        }

        public void DragToHeaderGripper(int headerCellIndexTarget, HeaderCellThumbName thumbName)
        {
            // The target index counts positions in the parent row's HeaderCells list, which holds
            // only gridviewheadercell children. It is therefore not the raw child index of the
            // panel, and an index past the list's end makes the list indexer throw.
            GridViewHeaderCell cell = base.Parent<GridViewHeaderRow>().HeaderCells[headerCellIndexTarget];
            // This cell is dragged onto the chosen gripper of the target cell. An enum value with
            // no matching case performs no drag, but Refresh still runs below.
            switch (thumbName)
            {
                case HeaderCellThumbName.LeftThumb:
                    base.User.DragTo(cell.LeftHeaderGripper);
                    break;

                case HeaderCellThumbName.RightThumb:
                    base.User.DragTo(cell.RightHeaderGripper);
                    break;
            }
            base.Refresh();
        }

        public void DragToGroupPanel(FrameworkElement groupPanel)
        {
            base.User.DragTo(groupPanel);
            // Refresh runs after the drag so that this wrapper reflects the element tree as it
            // stands once the drop has been handled.
            base.Refresh();
        }

        public void Resize(int widthOffset)
        {
            // Resizing drags horizontally from the right gripper's top-left corner. For example, a
            // gripper at X=500, Y=80 with widthOffset 40 drags from (500, 80) to (540, 80); a
            // negative offset drags left.
            System.Drawing.Rectangle screenRectangle = this.RightHeaderGripper.GetScreenRectangle();
            // The pointer is placed on the gripper's top-left corner, and the drag starts from there.
            base.User.HoverOver(new System.Drawing.Point(screenRectangle.Location.X, screenRectangle.Location.Y));
            base.Application.Desktop.Mouse.DragDrop(screenRectangle.Location, new System.Drawing.Point(screenRectangle.Location.X + widthOffset, screenRectangle.Location.Y));
        }

        /// <summary>
        /// The explicit IGridViewHeaderCell members forward to the public ones. The
        /// FrameworkElement-typed members return the same objects as the typed public properties.
        /// </summary>
        void IGridViewHeaderCell.DragToGroupPanel()
        {
            this.DragToGroupPanel();
        }

        void IGridViewHeaderCell.DragToGroupPanel(FrameworkElement groupPanel)
        {
            this.DragToGroupPanel(groupPanel);
        }

        void IGridViewHeaderCell.DragToHeaderGripper(int headerCellIndexTarget, HeaderCellThumbName thumbName)
        {
            this.DragToHeaderGripper(headerCellIndexTarget, thumbName);
        }

        void IGridViewHeaderCell.Resize(int widthOffset)
        {
            this.Resize(widthOffset);
        }

        int IGridViewHeaderCell.Index =>
            this.Index;

        FrameworkElement IGridViewHeaderCell.FilteringDropDown =>
            this.FilteringDropDown;

        FrameworkElement IGridViewHeaderCell.FieldFilteringControl =>
            this.FieldFilterControl;

        FrameworkElement IGridViewHeaderCell.FilteringControl =>
            this.FilteringControl;

        FrameworkElement IGridViewHeaderCell.LeftHeaderGripper =>
            this.LeftHeaderGripper;

        FrameworkElement IGridViewHeaderCell.RightHeaderGripper =>
            this.RightHeaderGripper;

        FrameworkElement IGridViewHeaderCell.SortIndicator =>
            this.SortIndicator;

        string IGridViewHeaderCell.SortingState =>
            this.SortingState;
    }
}

namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.UnitTesting;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Wraps a column header row and lists its header cells, which is what header cells use to
    /// resolve gripper targets by index.
    /// </summary>
    public class GridViewHeaderRow : ItemsControl, IGridViewHeaderRow, IFrameworkElement, ITargetElement
    {
        private IList<GridViewHeaderCell> headerCells;

        public IList<GridViewHeaderCell> HeaderCells
        {
            get
            {
                this.headerCells = new List<GridViewHeaderCell>();
                foreach (FrameworkElement element in this.CellPanel.Children)
                {
                    // Only children whose XamlTag equals "gridviewheadercell" are kept, compared
                    // ordinally and case-sensitively. When other elements sit between header
                    // cells, list indexes run ahead of child positions: with children
                    // [gridviewheadercell, X, gridviewheadercell], the second header cell is at
                    // index 1.
                    if ("gridviewheadercell".Equals(element.XamlTag))
                    {
                        this.headerCells.Add(element.CastAs<GridViewHeaderCell>());
                    }
                }
                return this.headerCells;
            }
        }

        private FrameworkElement DataCellsPanel =>
            base.Find.ByName("PART_DataCellsPresenter");

        private FrameworkElement CellPanel =>
            this.DataCellsPanel.Find.ByType("GridViewCellsPanel");

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            this.headerCells = null;
        }

        /// <summary>
        /// cellIndex addresses the filtered HeaderCells list. The cell's own drag already refreshes
        /// the cell, and the row then refreshes itself as well.
        /// </summary>
        public void DragHeaderCellToGroupPanel(int cellIndex)
        {
            this.HeaderCells[cellIndex].DragToGroupPanel();
            base.Refresh();
        }

        IList<IGridViewHeaderCell> IGridViewHeaderRow.HeaderCells =>
            (from c in this.HeaderCells select c).ToList<IGridViewHeaderCell>();

        void IGridViewHeaderRow.DragHeaderCellToGroupPanel(int cellIndex)
        {
            this.DragHeaderCellToGroupPanel(cellIndex);
        }
    }
}

namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.UnitTesting;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Wraps the row used to enter a new item and drives data entry into it with the desktop
    /// keyboard.
    /// </summary>
    public class GridViewNewRow : ItemsControl, IGridViewNewRow, IControl, IFrameworkElement, ITargetElement
    {
        private IList<GridViewCell> cells;

        public IList<GridViewCell> Cells
        {
            get
            {
                // The list is filled in a local variable and only then stored in the field, so the
                // field holds either the previous list or a complete new one.
                IList<GridViewCell> list = new List<GridViewCell>();
                foreach (FrameworkElement element in this.CellPanel.Children)
                {
                    list.Add(element.CastAs<GridViewCell>());
                }
                this.cells = list;
                return this.cells;
            }
        }

        private FrameworkElement DataCellsPanel =>
            base.Find.ByName("PART_DataCellsPresenter");

        private FrameworkElement CellPanel =>
            this.DataCellsPanel.Find.ByType("GridViewCellsPanel");

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            this.cells = null;
        }

        public void CommitNewRow(string userInput)
        {
            // Only the first cell's edit mode decides whether typing happens. If that cell is not
            // in edit mode, the only key sent is Return.
            if (this.Cells[0].IsInEditMode)
            {
                // The loop runs Count - 1 times, and Cells rescans the panel on every check of the
                // loop condition. With four cells, the text is typed and Tab pressed three times
                // before the final Return.
                for (int i = 0; i < (this.Cells.Count - 1); i++)
                {
                    base.Application.Desktop.KeyBoard.TypeText(userInput, 5);
                    base.Application.Desktop.KeyBoard.KeyPress(Keys.Tab, 50);
                }
            }
            base.Application.Desktop.KeyBoard.KeyPress(Keys.Return, 50);
        }

        void IGridViewNewRow.CommitNewRow(string userInput)
        {
            this.CommitNewRow(userInput);
        }

        IList<IGridViewCell> IGridViewNewRow.Cells =>
            (from c in this.Cells select c).ToList<IGridViewCell>();
    }
}

namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.UnitTesting;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    /// <summary>
    /// Wraps one data row: its cells and state flags, the hierarchy toggle button and child grid,
    /// and clicks at offsets within a cell.
    /// </summary>
    public class GridViewRow : ItemsControl, IGridViewRow, IControl, IFrameworkElement, ITargetElement
    {
        private static AutomationProperty isSelectedProperty =
            new AutomationProperty("IsSelected", typeof(bool));
        private static AutomationProperty isCurrentProperty =
            new AutomationProperty("IsCurrent", typeof(bool));
        private static AutomationProperty isExpandedProperty =
            new AutomationProperty("IsExpanded", typeof(bool));
        private IList<GridViewCell> cells;

        public IList<GridViewCell> Cells
        {
            get
            {
                this.cells = new List<GridViewCell>();
                foreach (FrameworkElement element in this.CellPanel.Children)
                {
                    this.cells.Add(element.CastAs<GridViewCell>());
                }
                return this.cells;
            }
        }

        public bool IsSelected
        {
            get => (bool) base.GetProperty(isSelectedProperty);
            set => 
                base.SetProperty(isSelectedProperty, value);
        }

        public bool IsCurrent
        {
            get => (bool) base.GetProperty(isCurrentProperty);
            set => 
                base.SetProperty(isCurrentProperty, value);
        }

        public bool IsExpanded
        {
            get => (bool) base.GetProperty(isExpandedProperty);
            set => 
                base.SetProperty(isExpandedProperty, value);
        }

        public object DataContext
        {
            get => 
                base.GetProperty(DataContextProperty);
            set => 
                base.SetProperty(DataContextProperty, value);
        }

        public int Index =>
            base.AbsoluteSiblingTagIndex;

        /// <summary>
        /// Reaching the child grid goes through HierarchyChildPresenter, which returns null unless
        /// the toggle button is visible, fully opaque and checked.
        /// </summary>
        public RadGridView ChildGridView =>
            this.ChildDataItemsControl.Find.ByType<RadGridView>();

        public ToggleButton GridViewToggleButton
        {
            get
            {
                // Returns null when the grid named "grid" has no children. Otherwise it searches
                // that grid by the type name GridViewToggleButton and casts the result to
                // ToggleButton.
                if (this.SelectiveScrollingGrid.Children.Count <= 0)
                {
                    return null;
                }
                return this.SelectiveScrollingGrid.Find.ByType("GridViewToggleButton").CastAs<ToggleButton>();
            }
        }

        protected FrameworkElement DataCellsPanel =>
            base.Find.ByName("PART_DataCellsPresenter");

        protected virtual FrameworkElement CellPanel =>
            this.DataCellsPanel.Find.ByType("GridViewCellsPanel");

        private Grid SelectiveScrollingGrid =>
            base.Find.ByName<Grid>("grid");

        private ContentPresenter HierarchyChildPresenter
        {
            get
            {
                // The presenter is returned only when the toggle is visible, its opacity is
                // exactly 1.0, and IsChecked is true. An unchecked or null IsChecked yields null.
                if ((this.GridViewToggleButton.ComputedVisibility == ArtOfTest.WebAii.Silverlight.UI.Visibility.Visible) && (this.GridViewToggleButton.Opacity == 1.0))
                {
                    bool? isChecked = this.GridViewToggleButton.IsChecked;
                    if (isChecked.GetValueOrDefault() && (isChecked != null))
                    {
                        return this.SelectiveScrollingGrid.Find.ByName<ContentPresenter>("PART_HierarchyChildPresenter");
                    }
                }
                return null;
            }
        }

        private ItemsControl ChildDataItemsControl =>
            this.HierarchyChildPresenter.Find.ByName<ItemsControl>("PART_ChildDataItemsControl");

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Clears the stored cell list once the wrapper is bound to a new element, as in the
            // other row wrappers.
            this.cells = null;
        }

        /// <summary>
        /// This overload always measures the offset from the cell's left edge.
        /// </summary>
        public void MouseClick(MouseClickType clickType, int offset, int index)
        {
            this.MouseClick(clickType, offset, true, index);
        }

        public void MouseClick(MouseClickType clickType, int offset, bool offsetFromLeft, int index)
        {
            // index selects a cell from a fresh Cells scan. The click lands at the cell's vertical
            // middle, offset pixels in from the left or right edge.
            System.Drawing.Rectangle screenRectangle = this.Cells[index].GetScreenRectangle();
            int x = 0;
            if (offsetFromLeft)
            {
                x = screenRectangle.Left + offset;
            }
            else
            {
                x = screenRectangle.Right - offset;
            }
            // Vertical midpoint: for a cell with Y=100 and Bottom=130, y = 100 + 30/2 = 115. With
            // Left=200, Right=300 and offset 10, x is 210 from the left or 290 from the right.
            int y = screenRectangle.Y + ((screenRectangle.Bottom - screenRectangle.Y) / 2);
            System.Drawing.Point location = new System.Drawing.Point(x, y);
            base.Application.Desktop.Mouse.Click(clickType, location);
        }

        public void Expand()
        {
            // Expanding requires the toggle button to be visible, at opacity exactly 1.0, and the
            // row to report IsExpanded false. Any other state throws InvalidOperationException
            // without clicking.
            if (((this.GridViewToggleButton.ComputedVisibility == ArtOfTest.WebAii.Silverlight.UI.Visibility.Visible) && (this.GridViewToggleButton.Opacity == 1.0)) && !this.IsExpanded)
            {
                this.Toggle();
            }
            else
            {
                throw new InvalidOperationException("GridViewToggleButton is not visible or not collapsed so cannot be expanded!");
            }
        }

        public void Collapse()
        {
            // The mirror of Expand: it clicks only when the toggle is visible, fully opaque and
            // IsExpanded is true, and otherwise throws.
            if (((this.GridViewToggleButton.ComputedVisibility == ArtOfTest.WebAii.Silverlight.UI.Visibility.Visible) && (this.GridViewToggleButton.Opacity == 1.0)) && this.IsExpanded)
            {
                this.Toggle();
            }
            else
            {
                throw new InvalidOperationException("GridViewToggleButton is not visible or not expanded so cannot be collapsed!");
            }
        }

        public void Toggle()
        {
            // Toggle clicks the button with no state checks. Expand and Collapse add their
            // preconditions before calling it.
            this.GridViewToggleButton.User.Click(MouseClickType.LeftClick);
        }

        void IGridViewRow.MouseClick(MouseClickType clickType, int offset, bool offsetFromLeft, int index)
        {
            this.MouseClick(clickType, offset, offsetFromLeft, index);
        }

        void IGridViewRow.MouseClick(MouseClickType clickType, int offset, int index)
        {
            this.MouseClick(clickType, offset, index);
        }

        void IGridViewRow.Toggle()
        {
            this.Toggle();
        }

        IList<IGridViewCell> IGridViewRow.Cells =>
            (from c in this.Cells select c).ToList<IGridViewCell>();

        int IGridViewRow.Index =>
            this.Index;

        bool IGridViewRow.IsSelected { get => 
            this.IsSelected;
            set => 
            this.IsSelected = value;
        }

        bool IGridViewRow.IsCurrent { get => 
            this.IsCurrent;
            set => 
            this.IsCurrent = value;
        }

        bool IGridViewRow.IsExpanded { get => 
            this.IsExpanded;
            set => 
            this.IsExpanded = value;
        }
    }
}

namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.UnitTesting;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;

    /// <summary>
    /// Wraps the panel that holds group descriptors dragged from header cells, listing its items
    /// and reading its caption.
    /// </summary>
    public class GridViewGroupPanel : Control, IGridViewGroupPanel, IControl, IFrameworkElement, ITargetElement
    {
        private IList<GridViewGroupPanelItem> items;

        public IList<GridViewGroupPanelItem> Items
        {
            get
            {
                // Each read runs AllByType again, so the list reflects the groups present at that
                // moment.
                this.items = base.Find.AllByType<GridViewGroupPanelItem>();
                return this.items;
            }
        }

        /// <summary>
        /// The panel's Text comes from the TextBlock named panelText rather than from the base
        /// control's text.
        /// </summary>
        public override string Text =>
            base.Find.ByName<TextBlock>("panelText").Text;

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            this.items = null;
        }

        IList<IGridViewGroupPanelItem> IGridViewGroupPanel.Items =>
            (from i in this.Items select i).ToList<IGridViewGroupPanelItem>();
    }
}

namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.UnitTesting;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System;
    using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;

    /// <summary>
    /// Wraps one group entry in the group panel, exposing its sort direction and a way to remove
    /// it.
    /// </summary>
    public class GridViewGroupPanelCell : ContentControl, IGridViewGroupPanelCell, IContentControl, IControl, IFrameworkElement, ITargetElement
    {
        private static AutomationProperty sortDirectionProperty =
            new AutomationProperty("SortDirection", typeof(string));

        public string SortDirection =>
            (string) base.GetProperty(sortDirectionProperty);

        private ArtOfTest.WebAii.Silverlight.UI.Button CloseButton =>
            base.Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Button>("PART_CloseButton");

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        public void Close()
        {
            // Removes the group by clicking the entry's PART_CloseButton, which is found by name
            // on each call.
            this.CloseButton.User.Click();
        }

        void IGridViewGroupPanelCell.Close()
        {
            this.Close();
        }

        string IGridViewGroupPanelCell.SortDirection =>
            this.SortDirection;
    }
}
