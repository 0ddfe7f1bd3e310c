using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Grid = ArtOfTest.WebAii.Silverlight.UI.Grid;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A Xaml flavor of the Telerik RadTileView control.
    /// </summary>
    public class RadTileView : ItemsControl, IRadTileView
    {
        private static readonly AutomationProperty isItemDraggingEnabledProperty = new AutomationProperty("IsItemDraggingEnabled", 
            typeof(bool));

        private static readonly AutomationProperty isItemsAnimationEnabledProperty = new AutomationProperty("IsItemsAnimationEnabled",
            typeof(bool));

        private static readonly AutomationProperty maxColumnsProperty = new AutomationProperty("MaxColumns",
            typeof(int));

        private static readonly AutomationProperty maxRowsProperty = new AutomationProperty("MaxRows",
            typeof(int));

        private static readonly AutomationProperty minimizedColumnWidthProperty = new AutomationProperty("MinimizedColumnWidth",
            typeof(double));

        private static readonly AutomationProperty minimizedRowHeightProperty = new AutomationProperty("MinimizedRowHeight",
            typeof(double));

        IList<RadTileViewItem> items;

        IList<IRadTileViewItem> itemElements;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadTileView" /> class.
        /// </summary>
        public RadTileView()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether the items in the current <see cref="RadTileView" /> can be dragged
        /// by the user.
        /// </summary>
        /// <value><c>true</c> if items can be dragged; otherwise, <c>false</c>.</value>
        public bool IsItemDraggingEnabled
        {
            get
            {
                return (bool)GetProperty(isItemDraggingEnabledProperty);
            }

            set
            {
                SetProperty(isItemDraggingEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value determining whether items in the current <see cref="RadTileView" /> should be animated while
        /// changing their state.
        /// </summary>
        /// <value><c>true</c> if should be animated; otherwise, <c>false</c>.</value>
        public bool IsItemsAnimationEnabled
        {
            get
            {
                return (bool)GetProperty(isItemsAnimationEnabledProperty);
            }

            set
            {
                SetProperty(isItemsAnimationEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the maximum number of columns in the current <see cref="RadTileView" />.
        /// </summary>
        /// <value>The max columns.</value>
        public int MaxColumns
        {
            get
            {
                return (int)GetProperty(maxColumnsProperty);
            }

            set
            {
                SetProperty(maxColumnsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the max rows.
        /// </summary>
        /// <value>The max rows.</value>
        public int MaxRows
        {
            get
            {
                return (int)GetProperty(maxRowsProperty);
            }

            set
            {
                SetProperty(maxRowsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value representing the minimum width of an item in the current <see cref="RadTileView" />
        /// when if is in minimized state.
        /// </summary>
        /// <value>The width of the minimized column.</value>
        public double MinimizedColumnWidth
        {
            get
            {
                return (double)GetProperty(minimizedColumnWidthProperty);
            }

            set
            {
                SetProperty(minimizedColumnWidthProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value representing the minimum height of an item in the current <see cref="RadTileView" />
        /// when if is in minimized state.
        /// </summary>
        /// <value>The height of the minimized row.</value>
        public double MinimizedRowHeight
        {
            get
            {
                return (double)GetProperty(minimizedRowHeightProperty);
            }

            set
            {
                SetProperty(minimizedRowHeightProperty, value);
            }
        }

        /// <summary>
        /// Get RadTileViewItem controls.
        /// </summary>
        public IList<IRadTileViewItem> TileViewItemElements
        {
            get
            {
                if (itemElements == null)
                {
                    itemElements = new List<IRadTileViewItem>();
                    // The strategy is switched temporarily so a missing TileViewPanel gives null
                    // instead of throwing, then restored before any further search.
                    var originalStrategy = Find.Strategy;
                    Find.Strategy = FindStrategy.WhenNotVisibleReturnNull;
                    FrameworkElement tileViewPanel = Find.ByType("TileViewPanel");
                    Find.Strategy = originalStrategy;
                    if (tileViewPanel == null)
                    {
                        // Falls back to the first Canvas when no TileViewPanel is found.
                        tileViewPanel = Find.ByType<Canvas>();
                    }
                    if (tileViewPanel != null)
                    {
                        foreach (FrameworkElement child in tileViewPanel.Children)
                        {
                            // Only children tagged "radtileviewitem" are kept; any other panel
                            // children are skipped.
                            if ("radtileviewitem".Equals(child.XamlTag))
                            {
                                itemElements.Add(child.CastAs<IRadTileViewItem>());
                            }
                        }
                    }
                }

                return itemElements;
            }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        [Obsolete("The property is deprecated. Please use TileViewItemElements instead.")]
        public IList<RadTileViewItem> TileViewItems
        {
            get
            {
                if (items == null)
                {
                    items = new List<RadTileViewItem>();
                    var originalStrategy = Find.Strategy;
                    Find.Strategy = FindStrategy.WhenNotVisibleReturnNull;
                    FrameworkElement tileViewPanel = Find.ByType("TileViewPanel");
                    Find.Strategy = originalStrategy;
                    if (tileViewPanel == null)
                    {
                        tileViewPanel = Find.ByType<Canvas>();
                    }
                    if (tileViewPanel != null)
                    {
                        foreach (FrameworkElement child in tileViewPanel.Children)
                        {
                            if ("radtileviewitem".Equals(child.XamlTag))
                            {
                                items.Add(child.CastAs<RadTileViewItem>());
                            }
                        }
                    }
                }

                return items;
            }
        }

        /// <summary>
        /// Assigning of the reference of the components of the control and all of his sub components if they are exists.
        /// </summary>
        /// <param name="reference">The current reference of the object.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Both caches are cleared so either list rebuilds against the new reference.
            itemElements = null;
            items = null;
        }
    }
}
