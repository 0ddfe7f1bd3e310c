/*
 * Lays out ribbon tabs in one row. MeasureOverride measures every RadRibbonTab and, when the
 * visible tabs want more width than is available, shrinks the wider ones proportionally, keeping
 * each at least MinTabWidth and each contextual tab at least its group's per-tab share.
 * ArrangeOverride then places the tabs left to right. Both passes read per-group widths through
 * GetContextualGroupChildWidth, which caches them in a dictionary that only MeasureOverride
 * creates, so a measure pass must run before arrange. After measuring, the parent ribbon view,
 * found lazily, is asked to refresh its title bar.
 */
namespace Telerik.Windows.Controls.RibbonView.Primitives
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Represents the panel that arranges <see cref="T:Telerik.Windows.Controls.RadRibbonTab"/> items.
    /// </summary>
    public class RibbonTabStripPanel : RibbonPanelBase
    {
        /// <summary>
        /// Identifies the <see cref="MinTabWidth"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinTabWidthProperty = DependencyProperty.Register(
            "MinTabWidth",
            typeof(double),
            typeof(RibbonTabStripPanel),
            new PropertyMetadata(45d));

        /// <summary>
        /// Maps a contextual group name to the width each of its tabs should get. It is replaced at
        /// the start of every measure pass, so cached values last for one measure and the arrange
        /// that follows it.
        /// </summary>
        private Dictionary<string, double> contextualGroups;
        private RadRibbonView ribbonView;

        /// <summary>
        /// Gets or sets the minimum width of the tabs that are rendered inside this panel.
        /// </summary>
        public double MinTabWidth
        {
            get
            {
                return (double)this.GetValue(MinTabWidthProperty);
            }
            set
            {
                this.SetValue(MinTabWidthProperty, value);
            }
        }

        private RadRibbonView RibbonView
        {
            get
            {
                // The ancestor search repeats on each access until a RadRibbonView is found; after
                // that the cached view is returned.
                if (this.ribbonView == null)
                {
                    RadRibbonView ribbonView = this.ParentOfType<RadRibbonView>();
                    if (ribbonView != null)
                    {
                        this.ribbonView = ribbonView;
                    }
                }

                return this.ribbonView;
            }
        }

        /// <summary>
        /// When implemented in a derived class, measures the size in layout required for child elements.
        /// </summary>
        /// <param name="availableSize">The available size that parent elements can give to child elements.</param>
        /// <returns>
        /// The size that this <see cref="T:System.Windows.Controls.Panel"/> determines it needs during layout, based on its calculations of child element sizes.
        /// </returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            double availableWidth = this.AvailableWidth;
            double height = 0d;
            // Extra width that visible contextual tabs need beyond their desired width to reach
            // their group share. It is added to the returned width because arrange widens those
            // tabs. Example: group share 120, desired 80, adds 40.
            double widthCorrector = 0d;
            this.contextualGroups = new Dictionary<string, double>();

            // The panel's AvailableWidth replaces the width of the incoming constraint, while the
            // height is kept.
            availableSize = new Size(availableWidth, availableSize.Height);

            foreach (RadRibbonTab tab in this.Children.OfType<RadRibbonTab>())
            {
                tab.Measure(availableSize);
                height = Math.Max(height, tab.DesiredSize.Height);
                if (tab.IsContextualTab && tab.Visibility == Visibility.Visible)
                {
                    string contextualGroupName = tab.ContextualGroupName;
                    double childWidth = this.GetContextualGroupChildWidth(contextualGroupName);
                    if (childWidth > tab.DesiredSize.Width)
                    {
                        if (tab.IsContextualTabVisible == true)
                        {
                            widthCorrector += childWidth - tab.DesiredSize.Width;
                        }
                    }
                }
            }

            // Non-contextual tabs always count; contextual tabs count only when
            // IsContextualTabVisible is true, so hidden ones take no width.
            var tabs = this.Children.OfType<RadRibbonTab>().Where(i => IsContextualTabVisible(i));
            // Tabs already narrower than MinTabWidth keep their width, and the rest share what is
            // left in proportion. Example: width 300, tabs 30, 200 and 200, minimum 45: the 30 is
            // kept, 270 remains and the factor is 270/400 = 0.675.
            var minSizeTabs = tabs.Where(t => t.DesiredSize.Width < this.MinTabWidth);
            var totalMinWidth = minSizeTabs.Sum(i => i.DesiredSize.Width);

            var stretchableTabs = tabs.Except(minSizeTabs);
            var stretchableWidth = stretchableTabs.Sum(i => i.DesiredSize.Width);

            availableWidth -= totalMinWidth;
            var factor = availableWidth / stretchableWidth;

            double actualWidth = totalMinWidth;

            // Tabs are shrunk only when they overflow; otherwise each keeps its desired width.
            if (stretchableWidth > availableWidth)
            {
                // Narrowest first, so any tab clamped up to MinTabWidth has its width taken out of
                // the budget and the factor recomputed before wider tabs are scaled. In the
                // example above each 200 becomes 135.
                foreach (RadRibbonTab tab in stretchableTabs.OrderBy(i => i.DesiredSize.Width))
                {
                    double width = tab.DesiredSize.Width * factor;
                    if (tab.IsContextualTab)
                    {
                        double childWidth = 0d;
                        string contextualGroupName = tab.ContextualGroupName;
                        childWidth = this.GetContextualGroupChildWidth(contextualGroupName);

                        // A contextual tab is never shrunk below its group's per-tab share.
                        if (width < childWidth)
                        {
                            width = childWidth;
                        }
                    }

                    if (width < this.MinTabWidth)
                    {
                        width = this.MinTabWidth;
                        availableWidth -= width;
                        stretchableWidth -= tab.DesiredSize.Width;
                        factor = availableWidth / stretchableWidth;
                    }

                    // The width is floored before measuring again, and the tab's resulting desired
                    // width, not the requested one, is added to the total.
                    tab.Measure(new Size(Math.Floor(width), availableSize.Height));
                    actualWidth += tab.DesiredSize.Width;
                }
            }
            else
            {
                actualWidth += stretchableTabs.Sum(i => i.DesiredSize.Width);
            }

            this.RefreshRibbonViewTitleBar();

            return new Size(actualWidth + widthCorrector, height);
        }

        /// <summary>
        /// When implemented in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.Controls.Panel"/> derived class.
        /// </summary>
        /// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
        /// <returns>
        /// The actual size that is used after the element is arranged in layout.
        /// </returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Visible contextual tabs are widened to their group share when it is larger than
            // their desired width.
            double position = 0d;
            foreach (RadRibbonTab container in this.Children.OfType<RadRibbonTab>())
            {
                double containerWidth = container.DesiredSize.Width;
                if (container.IsContextualTab && container.Visibility == Visibility.Visible)
                {
                    string contextualGroupName = container.ContextualGroupName;
                    containerWidth = this.GetContextualGroupChildWidth(contextualGroupName);

                    if (containerWidth < container.DesiredSize.Width)
                    {
                        containerWidth = container.DesiredSize.Width;
                    }
                }

                container.Arrange(new Rect(position, 0, containerWidth, finalSize.Height));

                // Hidden contextual tabs are still arranged, but they do not move the position, so
                // they take no space.
                if (IsContextualTabVisible(container))
                {
                    position += containerWidth;
                }
            }

            return finalSize;
        }

        private static bool IsContextualTabVisible(RadRibbonTab ribbonTab)
        {
            if (ribbonTab.IsContextualTab)
            {
                return ribbonTab.IsContextualTabVisible == true;
            }

            return true;
        }

        /// <summary>
        /// Splits the group's GroupMinWidth evenly among its non-collapsed tabs. For example, 240
        /// over 3 tabs gives 80. The result is 0 when there is no view or no group with that name,
        /// and every result, 0 included, is cached for the pass.
        /// </summary>
        private double GetContextualGroupChildWidth(string contextualGroupName)
        {
            double returnValue = 0;
            if (this.contextualGroups.TryGetValue(contextualGroupName, out returnValue))
            {
                return returnValue;
            }

            if (this.RibbonView != null)
            {
                var groupCollection = this.RibbonView.ContextualGroups;
                var group = groupCollection.Where(x => x.Name == contextualGroupName).FirstOrDefault();
                var tabs = this.RibbonView.GetContextualTabs(contextualGroupName).Where(x => x.Visibility != Visibility.Collapsed).ToList();
                if (group != null)
                {
                    returnValue = group.GroupMinWidth / tabs.Count;
                }
            }

            this.contextualGroups[contextualGroupName] = returnValue;
            return returnValue;
        }

        private void RefreshRibbonViewTitleBar()
        {
            // The title bar is refreshed only once a ribbon view ancestor has been found.
            if (this.RibbonView != null)
            {
                this.RibbonView.RefreshTitleBar();
            }
        }
    }
}
