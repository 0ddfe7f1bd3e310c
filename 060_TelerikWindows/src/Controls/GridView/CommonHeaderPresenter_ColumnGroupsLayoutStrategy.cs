/*
 * Defines the common base of the two header layout strategies: the abstract operations the
 * presenter forwards to, plus shared Loaded and Unloaded handlers. OnLoaded sets
 * IsPresenterLoaded, which both subclasses check before refreshing, and then refreshes. OnUnloaded
 * detaches the grid's column, column-group and data-loaded handlers that the subclasses attach.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.GridView
{
    public partial class CommonHeaderPresenter
    {
        private abstract class ColumnGroupsLayoutStrategy
        {
            /// <summary>
            /// Set by each subclass constructor; gives access to the presenter's grid, cached
            /// columns and header Grid.
            /// </summary>
            protected CommonHeaderPresenter ParentPresenter { get; set; }

            /// <summary>
            /// Only OnLoaded sets this, and it sets it to true.
            /// </summary>
            protected bool IsPresenterLoaded { get; private set; }

            internal abstract bool InitializeVisuals();

            internal abstract void PlaceCommonHeaders();

            internal abstract void RefreshCommonHeaders();

            internal abstract void RealizeHeaders();

            internal abstract IEnumerable<IExportableElement> GetExportableCellsAtRow(int row);

            internal abstract int RowCount { get; }

            internal abstract Size MeasureOverride(Size availableSize);

            internal abstract void NotifyCellsPropertyChanged(string propertyName, DependencyPropertyChangedEventArgs e);

            protected internal void OnLoaded(object sender, RoutedEventArgs e)
            {
                this.IsPresenterLoaded = true;

                this.RefreshCommonHeaders();
            }

            protected internal void OnUnloaded(object sender, RoutedEventArgs e)
            {
                // The grid can be null when the presenter was never placed inside one. Removing a
                // handler that was never attached has no effect, so no subscription check is
                // needed.
                if (this.ParentPresenter != null && this.ParentPresenter.gridView != null)
                {
                    this.ParentPresenter.gridView.InternalColumns.CollectionChanged -= this.OnInternalColumnsCollectionChanged;
                    this.ParentPresenter.gridView.ColumnGroups.CollectionChanged -= this.OnColumnGroupsCollectionChanged;
                    this.ParentPresenter.gridView.DataLoaded -= this.OnParentGridDataLoaded;
                }
            }
            
            protected abstract void OnColumnGroupsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e);

            protected abstract void OnInternalColumnsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e);

            protected abstract void OnParentGridDataLoaded(object sender, EventArgs e);
        }
    }
}
