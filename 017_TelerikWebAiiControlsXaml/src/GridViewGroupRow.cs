/*
 * Models a RadGridView group row, which may contain data rows or further nested group rows.
 * Contents are found by walking named template parts down to the group's virtualizing panel and
 * filtering its children by XAML tag. Rows flattens nested groups recursively, so a top-level
 * group yields every data row beneath it. Expanding and collapsing click the header toggle button
 * after checking the current IsExpanded state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Xaml Control wrapper class used for automating controls found in the Xaml/RadGridView.
    /// </summary>
    public class GridViewGroupRow : Control, IGridViewGroupRow
    {
        #region Private Members

        #region Private Fields

        private List<GridViewRow> rows;
        private IList<GridViewGroupRow> groupRows;

        #endregion // Private Fields

        #endregion // Private Members

        #region Constructor

        public GridViewGroupRow()
        {
        }

        #endregion // Constructor


        #region Public Methods

        public bool IsExpanded
        {
            get
            {
                return (bool)GetProperty(isExpandedProperty);
            }
            set
            {
                SetProperty(isExpandedProperty, value);
            }
        }

        public IList<GridViewRow> Rows
        {
            get
            {
                // When nested groups exist, only their rows are collected and direct data-row
                // children are skipped. For example, subgroups holding 3 and 2 rows give 5 rows,
                // in subgroup order.
                if (GroupRows.Count > 0)
                {
                    rows = new List<GridViewRow>();
                    foreach (var item in GroupRows)
                    {
                        rows.AddRange(item.Rows);
                    }
                    return rows;
                }

                // With no panel, as when its host stack panel is empty, the result is an empty
                // list rather than null.
                rows = new List<GridViewRow>();
                if (VirtualizingPanel != null)
                {
                    foreach (var item in VirtualizingPanel.Children)
                    {
                        // Equals is case-sensitive, so only the exact lowercase tag matches.
                        if ("gridviewrow".Equals(item.XamlTag))
                            rows.Add(item.CastAs<GridViewRow>());
                    }
                }
                return rows;
            }
        }

        public IList<GridViewGroupRow> GroupRows
        {
            get
            {
                // Rebuilt on every read; each access, including the one made inside Rows, walks
                // the tree again.
                groupRows = new List<GridViewGroupRow>();
                if (VirtualizingPanel != null)
                {
                    foreach (var item in VirtualizingPanel.Children)
                    {
                        if ("gridviewgrouprow".Equals(item.XamlTag))
                            groupRows.Add(item.CastAs<GridViewGroupRow>());
                    }
                }
                return groupRows;
            }
        }

        public int Index
        {
            get
            {
                return AbsoluteSiblingTagIndex;
            }
        }

        #endregion // Public Methods

        #region Private Methods

        private ToggleButton ToggleButton
        {
            get
            {
                return Grid.Find.ByName<ToggleButton>("HeaderButton");
            }
        }

        /// <summary>
        /// Walks PART_GroupExpanderGrid, its "Content" border and the first StackPanel inside it.
        /// Returns null when that panel has no children, and callers treat that as an empty group.
        /// </summary>
        private FrameworkElement VirtualizingPanel
        {
            get
            {
                StackPanel panel = Border.Find.ByType<StackPanel>();
                if (panel.Children.Count > 0)
                    return panel.Find.ByName("PART_GridViewVirtualizingPanel");

                return null;
            }
        }        

        private Grid Grid
        {
            get
            {
                return Find.ByName<Grid>("PART_GroupExpanderGrid");
            }
        }

        private Border Border
        {
            get
            {
                return Grid.Find.ByName<Border>("Content");
            }
        }


        /// <summary>
        /// Throws InvalidOperationException if the row already reports expanded, so callers must
        /// check IsExpanded first when the state is unknown.
        /// </summary>
        public void Expand()
        {
            if (!IsExpanded)
            {
                Toggle();
                return;
            }

            throw new InvalidOperationException("RadGroupRow is not collapsed so cannot be expanded!");
        }

        public void Collapse()
        {
            if (IsExpanded)
            {
                Toggle();
                return;
            }

            throw new InvalidOperationException("RadGroupRow is not expanded so cannot be collapsed!");
        }

        /// <summary>
        /// Clicks the "HeaderButton" toggle without checking state or refreshing; RadGridView's
        /// wrappers refresh after calling Expand or Collapse.
        /// </summary>
        public void Toggle()
        {
            ToggleButton.User.Click();
        }

        #endregion // Private Methods

        #region Explicit Interface Implementation

        void IGridViewGroupRow.Expand()
        {
            Expand();
        }

        void IGridViewGroupRow.Collapse()
        {
            Collapse();
        }

        void IGridViewGroupRow.Toggle()
        {
            Toggle();
        }

        /// <summary>
        /// Builds a new list on each read by casting every row.
        /// </summary>
        IList<IGridViewRow> IGridViewGroupRow.Rows
        {
            get
            {
                return Rows.Select(r => (IGridViewRow)r).ToList();
            }
        }

        IList<IGridViewGroupRow> IGridViewGroupRow.GroupRows
        {
            get
            {
                return GroupRows.Select(r => (IGridViewGroupRow)r).ToList();
            }
        }

        int IGridViewGroupRow.Index
        {
            get
            {
                return Index;
            }
        }

        bool IGridViewGroupRow.IsExpanded
        {
            get
            {
                return IsExpanded;
            }
            set
            {
                IsExpanded = value;
            }
        }

        #endregion // Explicit Interface Implementation

        private static AutomationProperty isExpandedProperty = new AutomationProperty("IsExpanded", typeof(bool));
    }

}
