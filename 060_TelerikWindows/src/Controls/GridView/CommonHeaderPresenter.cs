/*
 * Shows the column-group header band of a GridViewDataControl and hands its layout to one of two
 * strategies. When the template is applied, it finds the enclosing grid and creates a strategy: a
 * virtualizing one if the grid's EnableColumnGroupsVirtualization is set, otherwise a legacy one.
 * It hooks that strategy to Loaded and Unloaded, and it places the headers at once if the grid and
 * the PART_CommonHeadersContainer Grid are both found. Most internal members simply forward to the
 * strategy, so they expect OnApplyTemplate to have created one. The two cached column lists are
 * filled on first read, and the strategies' reset steps set them back to null to force a rebuild.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Automation.Peers;

namespace Telerik.Windows.Controls.GridView
{
    public partial class CommonHeaderPresenter : Control
    {
        /// <summary>
        /// Nearest GridViewDataControl ancestor, found in OnApplyTemplate; while it is null, no
        /// strategy is created there.
        /// </summary>
        private GridViewDataControl gridView;
        /// <summary>
        /// Visible columns sorted by DisplayIndex, built lazily by OrderedColumns; null means the
        /// list is rebuilt on the next read.
        /// </summary>
        private IList<GridViewColumn> orderedColumns;
        /// <summary>
        /// All columns, hidden ones included, sorted by DisplayIndex; only the virtualizing
        /// strategy resets this cache.
        /// </summary>
        private IList<GridViewColumn> allOrderedColumns;
        private ColumnGroupsLayoutStrategy currentStrategy;

        #region Infrastructure

        public CommonHeaderPresenter()
        {
            // Keeps the presenter itself out of keyboard tab navigation.
            this.IsTabStop = false;
        }

        static CommonHeaderPresenter()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CommonHeaderPresenter), new FrameworkPropertyMetadata(typeof(CommonHeaderPresenter)));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(CommonHeaderPresenter));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // ParentOfType walks up the element tree, so the presenter must sit inside a grid for
            // any headers to appear.
            this.gridView = this.ParentOfType<GridViewDataControl>();

            if (this.gridView != null)
            {
                if (this.gridView.EnableColumnGroupsVirtualization)
                {
                    this.currentStrategy = new VirtualizingStrategy(this);
                }
                else
                {
                    this.currentStrategy = new LegacyStrategy(this);
                }
            }

            if (this.currentStrategy != null)
            {
                // OnLoaded marks the strategy as loaded and refreshes. Until then the strategies'
                // refreshes do nothing, which is why the first placement happens directly below.
                this.Loaded += this.currentStrategy.OnLoaded;
                this.Unloaded += this.currentStrategy.OnUnloaded;

                if (this.currentStrategy.InitializeVisuals())
                {
                    // Visibility is set before placing, so a grid without groups or with hidden
                    // column headers collapses the band.
                    this.SetVisibility();
                    this.currentStrategy.PlaceCommonHeaders();
                }
            }
        }

        internal IList<GridViewColumn> OrderedColumns
        {
            get
            {
                if (this.orderedColumns == null)
                {
                    // Example: columns with DisplayIndex 2, 0 and 1, where the one at 1 is hidden,
                    // give the list of the column at index 0 followed by the column at index 2.
                    this.orderedColumns = this.gridView.Columns.OfType<GridViewColumn>().Where(c => c.IsVisible).OrderBy(c => c.DisplayIndex).ToList<GridViewColumn>();
                }
                return this.orderedColumns;
            }
        }

        internal IList<GridViewColumn> AllOrderedColumns
        {
            get
            {
                if (this.allOrderedColumns == null)
                {
                    this.allOrderedColumns = this.gridView.Columns.OfType<GridViewColumn>().OrderBy(c => c.DisplayIndex).ToList<GridViewColumn>();
                }
                return this.allOrderedColumns;
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled gives no peer, Basic gives the default control peer, and any other mode
            // gives the dedicated presenter peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new CommonHeaderPresenterAutomationPeer(this);
            }
        }
        #endregion

        #region Methods
        
        private void SetVisibility()
        {
            // Visible only when at least one column group exists and column headers are shown;
            // otherwise collapsed.
            if (this.gridView.ColumnGroups.Count > 0 && this.gridView.ShowColumnHeaders)
            {
                this.Visibility = Visibility.Visible; 
            }
            else 
            {
                this.Visibility = Visibility.Collapsed;
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
          // The virtualizing strategy returns a size at least as large as both the offered size
          // and the total desired size of its rows, and base measuring then receives that size.
          // The legacy strategy would return the size unchanged, so it is not consulted.
          if (this.currentStrategy is VirtualizingStrategy)
          {
            return base.MeasureOverride(this.currentStrategy.MeasureOverride(availableSize));
          }
          return base.MeasureOverride(availableSize);
        }

        internal ObservableCollection<GridViewColumnGroup> ColumnGroups
        {
            get 
            {
                if (this.gridView != null)
                {
                    return this.gridView.ColumnGroups;
                }
                return null;
            }
        }

        internal IEnumerable<IExportableElement> GetExportableCellsAtRow(int row)
        {
            return this.currentStrategy.GetExportableCellsAtRow(row);
        }

        internal int RowCount
        {
            get
            {
                return this.currentStrategy.RowCount;
            }
        }

        internal void NotifyCellsPropertyChanged(string propertyName, DependencyPropertyChangedEventArgs e)
        {
            this.currentStrategy.NotifyCellsPropertyChanged(propertyName, e);
        }

        internal Grid CommonHeadersGrid
        {
            get;
            set;
        }

        internal void RefreshCommonHeaders()
        {
            this.currentStrategy.RefreshCommonHeaders();
        }

        /// <summary>
        /// Lets callers refresh only when the legacy layout is active; with the virtualizing
        /// strategy this does nothing.
        /// </summary>
        internal void RefreshCommonHeadersLegacy()
        {
            if (this.currentStrategy is LegacyStrategy)
            {
                this.currentStrategy.RefreshCommonHeaders();
            }
        }

        /// <summary>
        /// Only the virtualizing strategy keeps rows that need width notifications; with the legacy
        /// strategy this does nothing.
        /// </summary>
        internal void NotifyRowsOnWidthChanged()
        {
            var virtualizedStrategy = this.currentStrategy as VirtualizingStrategy;
            if (virtualizedStrategy != null)
            {
                virtualizedStrategy.NotifyRowsOnWidthChanged();
            }
        }

        /// <summary>
        /// Child-group changes are only checked and applied by the virtualizing strategy; with the
        /// legacy strategy this does nothing.
        /// </summary>
        internal void OnChildGroupCollectionChanged(NotifyCollectionChangedEventArgs eventArgs)
        {
            var virtualizedStrategy = this.currentStrategy as VirtualizingStrategy;
            if (virtualizedStrategy != null)
            {
                virtualizedStrategy.OnChildGroupCollectionChanged(eventArgs);
            }
        }

        #endregion
    }
}
