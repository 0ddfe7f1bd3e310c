/*
 * Lays out children in columns, top to bottom and left to right. A new column starts when the
 * current one already holds SmallButtonsPerColumn items, or when the next child would exceed the
 * column height. A Large ribbon button takes the full panel height, so it fills a column by
 * itself. The column limit and the item spacing come from attached properties on the nearest
 * ancestor RadRibbonView; without one, both fall back to 3. MeasureOverride stores its result in
 * measureDesiredSize, and ArrangeOverride uses that height, so arranging relies on an earlier
 * measure.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows;
using System.Windows.Controls;
using System.Linq;
using Telerik.Windows.Controls.RibbonView;
using System.Windows;
using Telerik.Windows.Controls;
using System.Windows.Automation.Peers;
using Telerik.Windows.Automation.Peers;


namespace Telerik.Windows.Controls
{
    [TelerikToolboxCategory("Navigation")]
    public class RadCollapsiblePanel : Panel
    {
        #region Fields

        /// <summary>
        /// Default count of items per column. It is also the spacing used when no ancestor ribbon
        /// is found.
        /// </summary>
        private const int ButtonsPerColumn = 3;
        /// <summary>
        /// Looked up lazily on each property read until a ribbon is found; after that it is cached
        /// and never looked up again.
        /// </summary>
        private RadRibbonView parentRibbonView;
        /// <summary>
        /// Written by MeasureOverride and read by ArrangeOverride as the column height.
        /// </summary>
        private Size measureDesiredSize;

        #endregion

        #region Properties

        private int SmallButtonsPerColumn
        {
            get
            {
                if (this.parentRibbonView == null)
                {
                    this.parentRibbonView = this.ParentOfType<RadRibbonView>();
                }

                return (this.parentRibbonView != null) ? GetSmallButtonsPerColumn(this.parentRibbonView) : ButtonsPerColumn;
            }
        }

        private int ItemSpacing
        {
            get
            {
                if (this.parentRibbonView == null)
                {
                    this.parentRibbonView = this.ParentOfType<RadRibbonView>();
                }

                // With no ribbon the spacing is 3. With a ribbon that has no value set, the
                // attached property's default of 0 is used.
                return (this.parentRibbonView != null) ? GetItemSpacing(this.parentRibbonView) : ButtonsPerColumn;
            }
        }
        #endregion

        #region Dependency Properties

        /// <summary>
        /// The default of 3 applies to a ribbon that never sets this property.
        /// </summary>
        public static readonly DependencyProperty SmallButtonsPerColumnProperty = DependencyPropertyExtensions.RegisterAttached("SmallButtonsPerColumn", typeof(int), typeof(RadCollapsiblePanel), new PropertyMetadata(ButtonsPerColumn));
        public static readonly DependencyProperty ItemSpacingProperty = DependencyPropertyExtensions.RegisterAttached("ItemSpacing", typeof(int), typeof(RadCollapsiblePanel), new PropertyMetadata(0));

        public static int GetItemSpacing(DependencyObject obj)
        {
            return (int)obj.GetValue(ItemSpacingProperty);
        }
        public static void SetItemSpacing(DependencyObject obj, int value)
        {
            obj.SetValue(ItemSpacingProperty, value);
        }

        public static int GetSmallButtonsPerColumn(DependencyObject obj)
        {
            return (int)obj.GetValue(SmallButtonsPerColumnProperty);
        }
        public static void SetSmallButtonsPerColumn(DependencyObject obj, int value)
        {
            obj.SetValue(SmallButtonsPerColumnProperty, value);
        }

        #endregion

        protected override Size MeasureOverride(Size availableSize)
        {
            // An infinite height counts as 0 here, then rises to the tallest Large button.
            double sizeHeight = double.IsInfinity(availableSize.Height) ? 0 : availableSize.Height;
            foreach (UIElement element in this.Children)
            {
                // Every child is measured, collapsed ones included, before the layout pass skips
                // the collapsed ones.
                element.Measure(availableSize);

                var ribbonButton = element as RibbonView.IRibbonButton;
                if (ribbonButton != null && ribbonButton.CurrentSize == ButtonSize.Large)
                {
                    sizeHeight = Math.Max(sizeHeight, element.DesiredSize.Height);
                }
            }

            // If sizeHeight is still 0 (infinite height and no Large buttons), the available
            // height stays infinite, so only the item count starts new columns.
            double availableHeight = sizeHeight > 0 ? sizeHeight : availableSize.Height;
            double max = 0;
            double buttonsWidth = 0;
            double columnWidth = 0;
            double currentHeight = 0;

            int smallButtonsInCurrentColumn = 0;

            // count only items which are visible
            IEnumerable<UIElement> children = this.Children.OfType<UIElement>().Where(x => x.Visibility != System.Windows.Visibility.Collapsed);
            // Hidden children still take up space; only Collapsed children are skipped.
            foreach (var child in children)
            {
                double childHeight = child.DesiredSize.Height; //Medium and Small Height
                var ribbonButton = child as RibbonView.IRibbonButton;
                if (ribbonButton != null && ribbonButton.CurrentSize == ButtonSize.Large)
                {
                    childHeight = sizeHeight; //Large Height
                }

                //new Column
                if ((smallButtonsInCurrentColumn >= this.SmallButtonsPerColumn) || ((currentHeight + childHeight) > availableHeight))
                {
                    // Closes the finished column. For example, with a limit of 3, 22-high items,
                    // spacing 0 and a height of 66, the fourth item starts a second column. A
                    // child taller than the space on the very first item adds an empty column
                    // width of 0.
                    buttonsWidth += columnWidth;
                    smallButtonsInCurrentColumn = 0;
                    columnWidth = 0;
                    currentHeight = 0;
                }

                // Large buttons also count toward the per-column limit.
                smallButtonsInCurrentColumn++;
                columnWidth = Math.Max(columnWidth, child.DesiredSize.Width);
                currentHeight += childHeight + this.ItemSpacing;
                // Spacing is added after every item, and the last one is removed for the height.
                // Two 22-high items with spacing 3 give currentHeight 50 and max 47.
                max = Math.Max(max, currentHeight - this.ItemSpacing);
            }

            // Width is the completed columns plus the open one. Height is the tallest column.
            this.measureDesiredSize = new Size(buttonsWidth + columnWidth, max);
            return this.measureDesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The height comes from the last measure, not from finalSize, so Large buttons span
            // the measured height.
            double sizeHeight = this.measureDesiredSize.Height;
            double buttonsWidth = 0;
            double currentHeight = 0;
            double columnWidth = 0;

            int smallButtonsInCurrentColumn = 0;

            foreach (UIElement child in this.Children.OfType<UIElement>().Where(x => x.Visibility != System.Windows.Visibility.Collapsed))
            {
                double childHeight = child.DesiredSize.Height; //Medium and Small Height
                var ribbonButton = child as RibbonView.IRibbonButton;
                if (ribbonButton != null && ribbonButton.CurrentSize == ButtonSize.Large)
                {
                    childHeight = sizeHeight; //Large Height
                }

                //new Column
                if ((smallButtonsInCurrentColumn >= this.SmallButtonsPerColumn) || ((currentHeight + childHeight) > sizeHeight))
                {
                    // Repeats the measure pass's column rules against the measured height, so the
                    // arranged columns follow the same breaks.
                    smallButtonsInCurrentColumn = 0;
                    buttonsWidth += columnWidth;
                    currentHeight = 0;
                    columnWidth = 0;
                }

                // Each child sits at the current column's left edge with its desired width; a
                // Large button is stretched to the full height.
                child.Arrange(new Rect(buttonsWidth, currentHeight, child.DesiredSize.Width, childHeight));

                smallButtonsInCurrentColumn++;
                columnWidth = Math.Max(columnWidth, child.DesiredSize.Width);
                currentHeight += childHeight + this.ItemSpacing;
            }

            // Takes the width offered by the parent but keeps the measured height.
            return new Size(finalSize.Width, sizeHeight);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled mode exposes no peer, Basic mode uses the base peer, and any other mode
            // uses a plain FrameworkElementAutomationPeer.
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            if (AutomationManager.AutomationMode == AutomationMode.Basic)
            {
                return base.OnCreateAutomationPeer();
            }

            return new FrameworkElementAutomationPeer(this);
        }
    }
}
