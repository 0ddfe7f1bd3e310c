/*
 * Drives a grid data row in tests. Cells are rebuilt from the row's cells panel on each read, and
 * selection, current and expansion state are read and written through automation properties on the
 * live row. The hierarchy toggle button is found inside the row's selective scrolling grid, and
 * Expand and Collapse check its state before clicking it. The child grid can only be reached
 * through the hierarchy presenter while that toggle is shown and checked. MouseClick turns a cell
 * index and pixel offset into a desktop click.
 */
using System;
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using System.Drawing;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using System.Linq;
using Point = System.Drawing.Point;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class GridViewRow : ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl, Telerik.WebAii.Controls.Xaml.IGridViewRow
    {
        private static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(Boolean));
        private static AutomationProperty isCurrentProperty = new AutomationProperty("IsCurrent", typeof(Boolean));
        private static AutomationProperty isExpandedProperty = new AutomationProperty("IsExpanded", typeof(Boolean));

        private IList<GridViewCell> cells;

        public IList<GridViewCell> Cells
        {
            get
            {               
                // Every child of the cells panel is cast to a cell, with no tag filter, in visual
                // child order.
                this.cells = new List<GridViewCell>();
                foreach (var item in this.CellPanel.Children)
                {
                    this.cells.Add(item.CastAs<GridViewCell>());
                }

                return this.cells;
            }
        }

        public bool IsSelected
        {
            get
            {
                return (bool)this.GetProperty(isSelectedProperty);                
            }
            set
            {
                // Writes go to the live control, so setting IsSelected changes the row in the
                // application, not just this wrapper.
                this.SetProperty(isSelectedProperty, value);
            }
        }

        public bool IsCurrent
        {
            get
            {
                return (bool)this.GetProperty(isCurrentProperty);
            }
            set
            {
                this.SetProperty(isCurrentProperty, value);
            }
        }

        public bool IsExpanded
        {
            get
            {
                return (bool)this.GetProperty(isExpandedProperty);
            }
            set
            {
                this.SetProperty(isExpandedProperty, value);
            }
        }

        public object DataContext
        {
            get
            {
                // Reads the standard DataContext dependency property of the row's element.
                return this.GetProperty(FrameworkElement.DataContextProperty);
            }

            set
            {
                this.SetProperty(FrameworkElement.DataContextProperty, value);
            }
        }
      
        public int Index
        {
            get
            {
                return this.AbsoluteSiblingTagIndex;
            }
        }

        public RadGridView ChildGridView
        {
            get
            {
                // Searches the child items control for the first nested RadGridView; this needs
                // HierarchyChildPresenter to be non-null, meaning the row is expanded with its
                // toggle visible.
                return this.ChildDataItemsControl.Find.ByType<RadGridView>();
            }
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.ToggleButton GridViewToggleButton
        {
            get
            {
                // Returns null when the grid has no children; Expand, Collapse and
                // HierarchyChildPresenter expect a button here.
                if (this.SelectiveScrollingGrid.Children.Count <= 0)
                {
                    return null;
                }

                // Finds the button by XAML type name and recasts it as a ToggleButton to get
                // IsChecked and the visibility members.
                return this.SelectiveScrollingGrid.Find.ByType("GridViewToggleButton").CastAs<ArtOfTest.WebAii.Controls.Xaml.Wpf.ToggleButton>();
            }
        }

        protected FrameworkElement DataCellsPanel
        {
            get
            {
                return this.Find.ByName("PART_DataCellsPresenter");
            }
        }

        /// <summary>
        /// Virtual, so a derived row can override where Cells looks, since Cells reads through this
        /// property.
        /// </summary>
        protected virtual FrameworkElement CellPanel
        {
            get
            {
                return this.DataCellsPanel.Find.ByType("GridViewCellsPanel");
            }
        }

        private ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid SelectiveScrollingGrid
        {
            get
            {
                return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid>("grid");
            }
        }

        private ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter HierarchyChildPresenter
        {
            get
            {
                // The presenter is looked up only when the toggle is visible, fully opaque and
                // checked; in any other state this returns null.
                if (this.GridViewToggleButton.ComputedVisibility == Visibility.Visible && this.GridViewToggleButton.Opacity == 1 && this.GridViewToggleButton.IsChecked == true)
                {
                    return this.SelectiveScrollingGrid.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter>("PART_HierarchyChildPresenter");
                }

                return null;                
            }
        }
        
        private ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl ChildDataItemsControl
        {
            get
            {
                // Dereferences the presenter, so reading ChildGridView needs the expanded, visible
                // state checked above.
                return this.HierarchyChildPresenter.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl>("PART_ChildDataItemsControl");
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            this.cells = null;
        }

        public void MouseClick(MouseClickType clickType, Int32 offset, Int32 index)
        {
            // Defaults to measuring the offset from the cell's left edge.
            this.MouseClick(clickType, offset, true, index);
        }

        public void MouseClick(MouseClickType clickType, Int32 offset, bool offsetFromLeft, Int32 index)
        {
            // index selects from Cells, whose order follows the cells panel's children.
            System.Drawing.Rectangle cellRectangle = this.Cells[index].GetScreenRectangle();

            int clickX = 0;
            if (offsetFromLeft)
            {
                clickX = cellRectangle.Left + offset;
            }
            else
            {
                clickX = cellRectangle.Right - offset;
            }

            // Vertically the click is centred, with Y = top + height / 2 using integer division: a
            // cell spanning 40 to 61 gives 40 + 21 / 2 = 50. Horizontally, with Left 100, Right
            // 200 and offset 10, X is 110 measured from the left or 190 from the right.
            int clickY = cellRectangle.Y + (cellRectangle.Bottom - cellRectangle.Y) / 2;

            Point absoluteLocation = new Point(clickX, clickY);

			// Clicks at absolute screen coordinates through the desktop mouse, not through the
			// element, so whatever is on screen at that point receives the click.
			this.Application.Desktop.Mouse.Click(clickType, absoluteLocation);
        }      

        /// <summary>
        /// Expand the current row to see its child rows.
        /// </summary>
        public void Expand()
        {
            // Expansion state is read from IsExpanded, not from the toggle's IsChecked. A hidden,
            // semi-transparent or already expanded row throws instead of clicking.
            if (this.GridViewToggleButton.ComputedVisibility == Visibility.Visible && this.GridViewToggleButton.Opacity == 1 && !this.IsExpanded)
            {
                this.Toggle();
            }
            else
            {
                throw new InvalidOperationException("GridViewToggleButton is not visible or not collapsed so cannot be expanded!");
            }
        }

        /// <summary>
        /// Collapse the current row to hide its child rows.
        /// </summary>
        public void Collapse()
        {
            // Mirror of Expand: the row must be expanded and the toggle visible and fully opaque,
            // otherwise InvalidOperationException is thrown.
            if (this.GridViewToggleButton.ComputedVisibility == Visibility.Visible && this.GridViewToggleButton.Opacity == 1 && this.IsExpanded)
            {
                this.Toggle();
            }
            else
            {
                throw new InvalidOperationException("GridViewToggleButton is not visible or not expanded so cannot be collapsed!");
            }
        }

        /// <summary>
        /// Toggle between row expand and collpase. 
        /// </summary>
        public void Toggle()
        {
            // Clicks the button with no state check, so it expands or collapses depending on the
            // current state.
            this.GridViewToggleButton.User.Click();
        }

        #region IGridViewRow Implementation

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

        IList<IGridViewCell> IGridViewRow.Cells
        {
            get
            {
                return this.Cells.Select(c => (IGridViewCell)c).ToList();
            }
        }

        int IGridViewRow.Index
        {
            get
            {
                return this.Index;
            }
        }

        bool IGridViewRow.IsSelected
        {
            get
            {
                return this.IsSelected;
            }
            set
            {
                this.IsSelected = value;
            }
        }

        bool IGridViewRow.IsCurrent
        {
            get
            {
                return this.IsCurrent;
            }
            set
            {
                this.IsCurrent = value;
            }
        }

        bool IGridViewRow.IsExpanded
        {
            get
            {
                return this.IsExpanded;
            }
            set
            {
                this.IsExpanded = value;
            }
        }
        #endregion
    }
}
