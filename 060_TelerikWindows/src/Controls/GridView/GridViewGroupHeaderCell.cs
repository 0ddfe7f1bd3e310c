using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Represents the cell inside a group header row, which contains the aggregate functions for a given <see cref="GridViewColumn"/>.
    /// </summary>
    public class GridViewGroupHeaderCell : GridViewCellBase, IThemable
    {
        /// <summary>
        /// Called when the value of the <see cref="Column"/> property changes.
        /// </summary>
        /// <param name="oldColumn">Old value of the Column property.</param>
        /// <param name="newColumn">New value of the Column property.</param>
        protected override void OnColumnChanged(GridViewColumn oldColumn, GridViewColumn newColumn)
        {
            // Aggregates are rebuilt before the base clears the cell through the parent row.
            this.RefreshAggregateValues(newColumn);
            base.OnColumnChanged(oldColumn, newColumn);
        }

        internal void RefreshAggregateValues(GridViewColumn column)
        {
            // Outside a group header row, the cell shows nothing.
            GroupHeaderRow parentRow = this.ParentRow as GroupHeaderRow;
            if (column == null || parentRow == null)
            {
                this.Content = null;
                return;
            }

            // Null function names are dropped by OfType<string>, so they never match a result.
            var columnFunctions = column.AggregateFunctions.Select(af => af.FunctionName).OfType<string>();
            var resultsList = parentRow.AggregateResults.Where(ar => columnFunctions.Contains(ar.FunctionName)).ToList();
            // A column with no matching aggregate results shows empty content rather than an empty
            // list.
            if (resultsList == null || resultsList.Count == 0)
            {
                this.Content = null;
                return;
            }

            AggregateResultCollection results = new AggregateResultCollection();
            results.AddRange(resultsList);
            this.Content = new AggregateResultsList() { ItemsSource = results };

            FrameworkElement fe = this.Content as FrameworkElement;
            if (fe != null)
            {
                // The new list takes the grid's theme; without it, it would use its default look.
                fe.SetThemeFromParent(this.ParentDataControl);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridViewGroupHeaderCell" /> class.
        /// </summary>
        public GridViewGroupHeaderCell()
        {
        }

        static GridViewGroupHeaderCell()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GridViewGroupHeaderCell), new FrameworkPropertyMetadata(typeof(GridViewGroupHeaderCell)));
        }

        /// <summary>
        /// Raises the <see cref="E:System.ComponentModel.ISupportInitialize.EndInit"/> event.
        /// This method is invoked whenever <see cref="P:System.Windows.Controls.Control.IsInitialized"/> is set to true internally. 
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Reapplied after initialization so the cell's own default style is used.
            this.SetDefaultStyleKey(typeof(GridViewGroupHeaderCell));
        }

        /// <summary>
        /// Resets the theme and sets to the default one.
        /// </summary>
        public void ResetTheme()
        {
            this.SetDefaultStyleKey(typeof(GridViewGroupHeaderCell));
        }
    }
}
