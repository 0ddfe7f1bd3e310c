/*
 * Wraps a grid view for UI automation. It reads grid state through named automation properties,
 * locates template parts by name, and drives the grid with simulated mouse and keyboard input.
 * Rows lists the visible rows held by the virtualizing panel. The header, new row, footer and
 * scrollbars are found under the root panel of the items scroll viewer. Grouping, header clicks,
 * and showing or committing a new row all call Refresh afterwards, so later lookups work on the
 * changed tree. RadTreeListView derives from this class and reuses VirtualizingPanel for its own
 * rows.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Collections.Generic;
using Keys = System.Windows.Forms.Keys;
using System.Linq;
using System;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml
{
    public class GridViewDataControl : Control, IGridViewDataControl
    {
        /// <summary>
        /// Each AutomationProperty pairs a property name on the grid with the type its value is
        /// read as; GetProperty and SetProperty use them below.
        /// </summary>
        private static AutomationProperty selectedItemProperty = new AutomationProperty("SelectedItem", typeof(object));
        private static AutomationProperty currentItemProperty = new AutomationProperty("CurrentItem", typeof(object));
        private static AutomationProperty isReadOnlyProperty = new AutomationProperty("IsReadOnly", typeof(bool));
        private static AutomationProperty canUserSelectProperty = new AutomationProperty("CanUserSelect", typeof(bool));
        private static AutomationProperty rowIndicatorVisibilityProperty = new AutomationProperty("RowIndicatorVisibility", typeof(Visibility));

        /// <summary>
        /// Holds the list built by the last read of Rows. Every read replaces it, and
        /// AssignReference clears it.
        /// </summary>
        private List<GridViewRow> rows;

        public virtual IList<GridViewRow> Rows
        {
            get
            {
                // The tree is refreshed before its children are enumerated, so rows added or
                // removed since the last read are seen.
                Refresh();

                this.rows = new List<GridViewRow>();
                foreach (var child in this.VirtualizingPanel.Children)
                {
                    // Only children tagged "gridviewrow" are kept. RadTreeListView repeats this
                    // loop with its own tag.
                    if (child.XamlTag == "gridviewrow")
                    {                        
                        // Hidden rows are left out, so an index into Rows counts visible rows
                        // only. For example, if the panel holds R0, R1, R2 and R1 is hidden,
                        // Rows[1] is R2.
                        if (child.CastAs<GridViewRow>().IsVisible)
                        {
                            this.rows.Add(child.CastAs<GridViewRow>());
                        }
                    }
                }

                return this.rows;
            }
        }

        /// <summary>
        /// Gets the group panel
        /// </summary>
        public GridViewGroupPanel GroupPanel
        {
            get
            {
                return this.Find.ByName<GridViewGroupPanel>("PART_GroupPanel");
            }
        }

        /// <summary>
        /// Gets the header row
        /// </summary>
        public GridViewHeaderRow HeaderRow
        {
            get
            {
                return this.Grid.Find.ByName<GridViewHeaderRow>("PART_HeaderRow");
            }
        }

        /// <summary>
        /// Gets the row for adding new data
        /// </summary>
        public GridViewNewRow NewRow
        {
            get
            {
                return this.Grid.Find.ByName<GridViewNewRow>("PART_AddNewRow");
            }
        }

        /// <summary>
        /// Gets the vertical <see cref="ScrollBar"/>
        /// </summary>
        public ScrollBar VerticalScrollBar
        {
            get
            {
                return this.Grid.Find.ByName<ScrollBar>("PART_VerticalScrollBar");
            }
        }

        /// <summary>
        /// Gets the horizontal <see cref="ScrollBar" />
        /// </summary>
        public ScrollBar HorizontalScrollBar
        {
            get
            {
                return this.Grid.Find.ByName<ScrollBar>("PART_HorizontalScrollBar");
            }
        }

        /// <summary>
        /// Gets the footer row
        /// </summary>
        public GridViewFooterRow FooterRow
        {
            get
            {
                return this.Grid.Find.ByName<GridViewFooterRow>("PART_FooterRow");
            }
        }

        /// <summary>
        /// Gets the visibility of the row indicator
        /// </summary>
        public Visibility RowIndicatorVisibility
        {
            get { return (Visibility)this.GetProperty(rowIndicatorVisibilityProperty); }
        }

        /// <summary>
        /// Gets or sets which item is selected.
        /// </summary>
        public object SelectedItem
        {
            get { return this.GetProperty(selectedItemProperty); }
            set { this.SetProperty(selectedItemProperty, value); }
        }

        /// <summary>
        /// Gets or sets the current item / row.
        /// </summary>
        public object CurrentItem
        {
            get { return this.GetProperty(currentItemProperty); }
            set { this.SetProperty(currentItemProperty, value); }
        }

        /// <summary>
        /// Gets whether Gridview is ReadOnly
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)this.GetProperty(isReadOnlyProperty); }
        }

        /// <summary>
        /// Gets whether we can select.
        /// </summary>
        public bool CanUserSelect
        {
            get { return (bool)this.GetProperty(canUserSelectProperty); }
        }
        
        protected FrameworkElement VirtualizingPanel
        {
            get
            {
                return this.Find.ByName("PART_GridViewVirtualizingPanel");
            }
        }

        private FrameworkElement ScrollViewer
        {
            get
            {
                return this.Find.ByName("PART_ItemsScrollViewer");
            }
        }

        /// <summary>
        /// The header, new row, footer and scrollbar lookups all depend on this chain: first the
        /// items scroll viewer, then its root panel inside it.
        /// </summary>
        private FrameworkElement Grid
        {
            get
            {
                return this.ScrollViewer.Find.ByName("PART_RootPanel");
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // The list from the previous reference is dropped when the control is bound to a new
            // automation reference.
            this.rows = null;
        }

        public void GroupBy(int headerCellIndex)
        {
            this.HeaderRow.DragHeaderCellToGroupPanel(headerCellIndex);
            this.Refresh();
        }

        public void GroupPanelItemClose(int groupPanelItemIndex)
        {
            this.GroupPanel.Items[groupPanelItemIndex].Close();
            this.Refresh();
        }

        public void ShowNewRow(int rowIndex)
        {
            // The index is into the visible rows returned by Rows, so an index past the end throws
            // ArgumentOutOfRangeException; the row is clicked before Insert is pressed.
            this.Rows[rowIndex].User.Click(MouseClickType.LeftClick);
            Application.Desktop.KeyBoard.KeyPress(Keys.Insert, 10);

            this.Refresh();
        }

        public void HideNewRow()
        {
            var newRow = this.NewRow;
            if (newRow != null)
            {
                // Escape is pressed again and again until the new row's computed visibility is no
                // longer Visible. If NewRow finds nothing, no key is pressed.
                while (newRow.ComputedVisibility == Visibility.Visible)
                {
                    Application.Desktop.KeyBoard.KeyPress(Keys.Escape, 10);
                }
            }
        }

        public void CommitNewRow(string text)
        {
            NewRow.CommitNewRow(text);

            this.Refresh();
        }
        
        public void AddNewRow(string text)
        {
            // Uses the first visible row, so at least one row must be shown or Rows[0] throws.
            this.ShowNewRow(0);
            this.CommitNewRow(text);
        }

        public void HeaderClick(int headerCellIndex)
        {
            this.HeaderRow.HeaderCells[headerCellIndex].User.Click();

            this.Refresh();
        }

        public void ScrollVertically(int offset, MouseWheelTurnDirection direction, bool clickOrNot)
        {
            // Turns the mouse wheel over the vertical scrollbar; unlike the drag methods, it makes
            // no visibility check first.
            this.VerticalScrollBar.User.TurnMouseWheel(offset, direction, clickOrNot);
        }

        public void ScrollHorizontally(int offset)
        {
            // The drag is attempted only while the scrollbar is Visible; otherwise
            // InvalidOperationException is thrown and nothing moves.
            if (this.HorizontalScrollBar.ComputedVisibility == Visibility.Visible)
            {
                ScrollHorizontallyLeftRight(offset);
            }
            else
            {
                throw new InvalidOperationException("The grid scrollbar is collapsed!");
            }
        }

        public void ScrollVerticallyWithScrollThumb(int offset)
        {
            if (this.VerticalScrollBar.ComputedVisibility == Visibility.Visible)
            {
                ScrollVerticallyUpDown(offset);
            }
            else
            {
                throw new InvalidOperationException("The grid scrollbar is collapsed!");
            }
        }

        private void ScrollHorizontallyLeftRight(int x)
        {
            // Passes x as the horizontal argument and 0 as the vertical one to DragTo; the
            // vertical variant below passes (0, y).
            this.HorizontalScrollBar.User.DragTo(x, 0);
        }

        private void ScrollVerticallyUpDown(int y)
        {
            this.VerticalScrollBar.User.DragTo(0, y);
        }

        void IGridViewDataControl.HeaderClick(int headerCellIndex)
        {
            this.HeaderClick(headerCellIndex);
        }

        void IGridViewDataControl.ShowNewRow(int rowIndex)
        {
            this.ShowNewRow(rowIndex);
        }

        IList<IGridViewRow> IGridViewDataControl.Rows
        {
            // Builds a new list of interface references from a fresh read of Rows, so each access
            // repeats the refresh and the search.
            get { return this.Rows.Select(r => (IGridViewRow)r).ToList(); }
        }
    }
}
