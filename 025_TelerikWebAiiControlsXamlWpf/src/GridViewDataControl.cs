/*
 * Drives a grid view under automation. It exposes rows, the header, footer and new rows, the group
 * panel and the scroll bars, all found by name inside the control's template. It reads grid state
 * through automation properties and performs user-style actions: clicking headers, dragging to
 * group, inserting and committing a new row, and scrolling. Most actions call Refresh afterwards
 * so later lookups see the changed tree. The header, new and footer rows and the scroll bars are
 * searched under PART_RootPanel inside PART_ItemsScrollViewer, while the group panel is searched
 * across the whole control.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using UIButton = ArtOfTest.WebAii.Silverlight.UI.Button;
using UIControl = ArtOfTest.WebAii.Silverlight.UI.Control;
using Control = ArtOfTest.WebAii.Controls.Xaml.Wpf.Control;
using ScrollBar = ArtOfTest.WebAii.Controls.Xaml.Wpf.ScrollBar;
using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using IGridViewDataControl = Telerik.WebAii.Controls.Xaml.IGridViewDataControl;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class GridViewDataControl : Control, IGridViewDataControl
    {
        private static AutomationProperty selectedItemProperty = new AutomationProperty("SelectedItem", typeof (object));
        private static AutomationProperty currentItemProperty = new AutomationProperty("CurrentItem", typeof (object));
        private static AutomationProperty isReadOnlyProperty = new AutomationProperty("IsReadOnly", typeof (bool));
        private static AutomationProperty canUserSelectProperty = new AutomationProperty("CanUserSelect", typeof (bool));
        private static AutomationProperty rowIndicatorVisibilityProperty = new AutomationProperty("RowIndicatorVisibility", typeof (Visibility));

        private List<GridViewRow> rows;

        [Browsable(true)]
        [Editor("Telerik.WebAii.Controls.Xaml.Design.AutomationElementCollectionEditor," + XamlConstants.XamlDesignerNamespace, typeof(UITypeEditor))]
        [Category("XAML Properties")]
        public virtual IList<GridViewRow> Rows
        {
            get
            {
                // Refreshes first so the panel's children match the current tree. A child is kept
                // only if its XamlTag is exactly the lowercase "gridviewrow" and its IsVisible is
                // true. Example: children [row, hidden row, element with another tag] yield a list
                // holding one row. A new list is built on every read.
                Refresh();                
                rows = new List<GridViewRow>();
                foreach (var item in VirtualizingPanel.Children)
                {
                    if ("gridviewrow".Equals(item.XamlTag) && item.CastAs<GridViewRow>().IsVisible)
                    {
                        rows.Add(item.CastAs<GridViewRow>());
                    }
                }

                return rows;
            }
        }

        public GridViewGroupPanel GroupPanel
        {
            get
            {
                return this.Find.ByName<GridViewGroupPanel>("PART_GroupPanel");
            }
        }
        
        public GridViewHeaderRow HeaderRow
        {
            get
            {
                // Grid itself needs two lookups (ScrollViewer, then PART_RootPanel), so each read
                // of this property costs three finds. The same holds for NewRow, both scroll bars
                // and FooterRow.
                return this.Grid.Find.ByName<GridViewHeaderRow>("PART_HeaderRow");
            }
        }

        public GridViewNewRow NewRow
        {
            get
            {
                return this.Grid.Find.ByName<GridViewNewRow>("PART_AddNewRow");
            }
        }

        public ScrollBar VerticalScrollBar
        {
            get
            {
                return this.Grid.Find.ByName<ScrollBar>("PART_VerticalScrollBar");
            }
        }

        public ScrollBar HorizontalScrollBar
        {
            get
            {
                return this.Grid.Find.ByName<ScrollBar>("PART_HorizontalScrollBar");
            }
        }

        public GridViewFooterRow FooterRow
        {
            get
            {
                return this.Grid.Find.ByName<GridViewFooterRow>("PART_FooterRow");
            }
        }

        [Browsable(true)]
        [Category("XAML Properties")]
        public Visibility RowIndicatorVisibility
        {
            get
            {
                return (Visibility) GetProperty(rowIndicatorVisibilityProperty);
            }
        }

        [Browsable(true)]
        [Category("XAML Properties")]
        public object SelectedItem
        {
            get
            {
                return GetProperty(selectedItemProperty);
            }
            set
            {
                SetProperty(selectedItemProperty, value);
            }
        }

        [Browsable(true)]
        [Category("XAML Properties")]
        public object CurrentItem
        {
            get
            {
                return GetProperty(currentItemProperty);
            }
            set
            {
                SetProperty(currentItemProperty, value);
            }
        }

        [Browsable(true)]
        [Category("XAML Properties")]
        public bool IsReadOnly
        {
            get
            {
                return (bool) GetProperty(isReadOnlyProperty);
            }            
        }

        [Browsable(true)]
        [Category("XAML Properties")]
        public bool CanUserSelect
        {
            get
            {
                return (bool)GetProperty(canUserSelectProperty);
            }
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

        private FrameworkElement Grid
        {
            get
            {
                return this.ScrollViewer.Find.ByName("PART_RootPanel");
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            // After the base assignment, the list held from an earlier Rows read is dropped, so no
            // row wrappers of the previous element stay referenced.
            base.AssignReference(reference);
            rows = null;
        }

        public void GroupBy(int headerCellIndex)
        {
            // Drags the header cell at the given position onto the group panel. It then refreshes
            // so GroupPanel and Rows show the regrouped layout.
            this.HeaderRow.DragHeaderCellToGroupPanel(headerCellIndex);

            Refresh();
        }

        public void GroupPanelItemClose(int groupPanelItemIndex)
        {
            // Closes the group panel item at the given position in Items, then refreshes.
            this.GroupPanel.Items[groupPanelItemIndex].Close();
            Refresh();
        }
        
        public void ShowNewRow(int rowIndex)
        {
            // Left-clicks the row and then presses Insert. rowIndex counts only the visible rows
            // in the list that Rows returns, so it is not a data index.
            this.Rows[rowIndex].User.Click(MouseClickType.LeftClick);
            this.Application.Desktop.KeyBoard.KeyPress(Keys.Insert, 10);
            Refresh();
        }

        public void HideNewRow()
        {
            GridViewNewRow newRow = this.NewRow;
            if (newRow != null)
            {
                // Presses Escape again and again until the new row's computed visibility is no
                // longer Visible. When no new row is found, no key is sent.
                while (newRow.ComputedVisibility == Visibility.Visible)
                {
                    this.Application.Desktop.KeyBoard.KeyPress(Keys.Escape, 10);
                }
            }
        }


        public void CommitNewRow(string text)
        {
            this.NewRow.CommitNewRow(text);
            Refresh();
        }

        public void AddNewRow(string text)
        {
            // Opens the new row by clicking Rows[0], so at least one visible row must exist. With
            // an empty list the indexer throws.
            ShowNewRow(0);
            CommitNewRow(text);
        }

        public void HeaderClick(int headerCellIndex)
        {
            this.HeaderRow.HeaderCells[headerCellIndex].User.Click();
            Refresh();
        }

        public void ScrollVertically(int offset, MouseWheelTurnDirection direction, bool clickOrNot)
        {            
            // Turns the mouse wheel over the vertical scroll bar. Unlike the two drag-based
            // methods below, it does not check the bar's visibility first.
            this.VerticalScrollBar.User.TurnMouseWheel(offset, direction, clickOrNot);
        }

        public void ScrollHorizontally(int offset)
        {
            // Drags only when the horizontal bar's computed visibility is Visible. Any other value
            // raises InvalidOperationException and does not drag.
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
            // The offset goes straight to DragTo with 0 on the other axis, so its unit and origin
            // are whatever DragTo uses.
            this.HorizontalScrollBar.User.DragTo(x, 0);
        }

        private void ScrollVerticallyUpDown(int y)
        {            
            this.VerticalScrollBar.User.DragTo(0, y);
        }

        #region explicit interface definitions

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
            // Copies the visible rows into a new list typed by the interface. The Select only
            // upcasts each row.
            get { return this.Rows.Select<GridViewRow, IGridViewRow>(r => r).ToList(); }
        }
        #endregion //explicit interface definitions
    }
}
