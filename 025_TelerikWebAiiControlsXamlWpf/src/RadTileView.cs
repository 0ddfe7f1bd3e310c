/*
 * Wraps a tile view control and exposes its layout settings and its tiles. Each setting is read or
 * written through a static AutomationProperty descriptor, so each get calls GetProperty instead of
 * returning a stored field. The tile list is built once by locating the panel that hosts the tiles
 * and keeping its children tagged radtileviewitem. AssignReference clears that list, so the next
 * read rebuilds it against the new reference.
 */
using ArtOfTest.WebAii.Silverlight;
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadTileView : ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl, IRadTileView
    {
        /// <summary>
        /// Each descriptor pairs a property name with the CLR type used for its value; because they
        /// are static, every instance shares them.
        /// </summary>
        private static AutomationProperty isItemDraggingEnabledProperty = new AutomationProperty("IsItemDraggingEnabled", typeof(bool));
        private static AutomationProperty isItemsAnimationEnabledProperty = new AutomationProperty("IsItemsAnimationEnabled", typeof(bool));
        private static AutomationProperty maxColumnsProperty = new AutomationProperty("MaxColumns", typeof(int));
        private static AutomationProperty maxRowsProperty = new AutomationProperty("MaxRows", typeof(int));
        private static AutomationProperty minimizedColumnWidthProperty = new AutomationProperty("MinimizedColumnWidth", typeof(double));
        private static AutomationProperty minimizedRowHeightProperty = new AutomationProperty("MinimizedRowHeight", typeof(double));

        public RadTileView()
            : base()
        {
        }

        public bool IsItemDraggingEnabled
        {
            get
            {
                // The unboxing cast throws if the returned object is not a boxed bool; the int and
                // double getters below follow the same rule for their types.
                return (bool)this.GetProperty(isItemDraggingEnabledProperty);
            }
            set
            {
                this.SetProperty(isItemDraggingEnabledProperty, value);
            }
        }

        public bool IsItemsAnimationEnabled
        {
            get
            {
                return (bool)this.GetProperty(isItemsAnimationEnabledProperty);
            }
            set
            {
                this.SetProperty(isItemsAnimationEnabledProperty, value);
            }
        }

        public int MaxColumns
        {
            get
            {
                return (int)this.GetProperty(maxColumnsProperty);
            }
            set
            {
                this.SetProperty(maxColumnsProperty, value);
            }
        }

        public int MaxRows
        {
            get
            {
                return (int)this.GetProperty(maxRowsProperty);
            }
            set
            {
                this.SetProperty(maxRowsProperty, value);
            }
        }

        public double MinimizedColumnWidth
        {
            get
            {
                return (double)this.GetProperty(minimizedColumnWidthProperty);
            }
            set
            {
                this.SetProperty(minimizedColumnWidthProperty, value);
            }
        }

        public double MinimizedRowHeight
        {
            get
            {
                return (double)this.GetProperty(minimizedRowHeightProperty);
            }
            set
            {
                this.SetProperty(minimizedRowHeightProperty, value);
            }
        }

        /// <summary>
        /// Lazily built cache of the tiles, reset to null by AssignReference.
        /// </summary>
        IList<IRadTileViewItem> itemElements;
        public IList<IRadTileViewItem> TileViewItemElements
        {
            get
            {
                if (itemElements == null)
                {
                    itemElements = new List<IRadTileViewItem>();
                    // The panel is searched with the visual strategy only, and the previous
                    // strategy is put back right afterwards, so later searches on this element
                    // behave as before.
                    FindStrategy prevFindStrategy = Find.Strategy;
                    Find.Strategy = FindStrategy.Visual;
                    FrameworkElement panel = Find.ByType("TileViewPanel");
                    Find.Strategy = prevFindStrategy;

                    if (panel == null)
                    { panel = Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Canvas>(); }
                    if (panel != null)
                    {
                        foreach (FrameworkElement c in panel.Children)
                        {
                            // Only direct children of the panel tagged radtileviewitem are kept,
                            // in the panel's child order. If no panel is found, the list stays
                            // empty and that empty list is cached too.
                            if ("radtileviewitem".Equals(c.XamlTag))
                            {
                                itemElements.Add(c.CastAs<IRadTileViewItem>());
                            }
                        }
                    }
                }
                return itemElements;
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Dropping the cache after rebinding makes the next TileViewItemElements read search
            // the newly assigned element tree.
            this.itemElements = null;
        }
    }
}
