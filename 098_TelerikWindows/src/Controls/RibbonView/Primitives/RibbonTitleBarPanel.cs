namespace Telerik.Windows.Controls.RibbonView.Primitives
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls.RibbonView.Shell.Standard;

    /// <summary>
    /// The panel that represents the title bar of the  <see cref="T:Telerik.Windows.Controls.RadRibbonView" />.
    /// </summary>
    public class RibbonTitleBarPanel : Panel
    {
        /// <summary>
        /// Identifies the <see cref="P:Telerik.Windows.Controls.RibbonView.Primitives.RibbonTitleBarPanel.Element" /> attached property.
        /// </summary>
        public static readonly DependencyProperty ElementProperty = DependencyProperty.RegisterAttached(
            "Element",
            typeof(RibbonTitleBarElement),
            typeof(RibbonTitleBarPanel),
            null);

        private RadRibbonView ribbonView;

        private RadRibbonView RibbonView
        {
            get
            {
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
        /// Gets the value of the <see cref="P:Telerik.Windows.Controls.RibbonView.Primitives.RibbonTitleBarPanel.Element" /> attached property.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <returns>Returns a member of the <see cref="T:Telerik.Windows.Controls.RibbonTitleBarElement"/> enumeration.</returns>
        public static RibbonTitleBarElement GetElement(DependencyObject obj)
        {
            return (RibbonTitleBarElement)obj.GetValue(ElementProperty);
        }

        /// <summary>
        /// Sets the value of the <see cref="P:Telerik.Windows.Controls.RibbonView.Primitives.RibbonTitleBarPanel.Element" /> attached property.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <param name="value">The value.</param>
        public static void SetElement(DependencyObject obj, RibbonTitleBarElement value)
        {
            obj.SetValue(ElementProperty, value);
        }

        /// <summary>
        /// Provides the behavior for the measure pass of the layout system.
        /// </summary>
        /// <param name="availableSize">A Size structure that represents the available height and width constraints for this  <see cref="T:Telerik.Windows.Controls.RibbonView.Primitives.RibbonTitleBarPanel" /> instance. This method uses this size (if the size contains valid values) to limit the number of  <see cref="T:Telerik.Windows.Controls.RibbonView.Primitives.RibbonTitleBarPanel" /> elements that are measured.</param>
        /// <returns>
        /// A Size structure that specifies the minimum size necessary to render all of the child elements based on their own measurement behavior when they are arranged in their simple stacked order.
        /// </returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            var children = this.Children.OfType<UIElement>();

            // Children are found by the Element attached property, not by their order; only the
            // first child with each role is used.
            var qat = children.FirstOrDefault(c => GetElement(c) == RibbonTitleBarElement.QuickAccessToolBar);
            var title = children.FirstOrDefault(c => GetElement(c) == RibbonTitleBarElement.WindowTitle);
            var panel = children.FirstOrDefault(c => GetElement(c) == RibbonTitleBarElement.ContextualGroupsPanel);

            double totalHeight = 0d;
            var hasGroups = false;
            double minTitlePosition = 0d;
            var contextualGroupsPosition = 0d;

            // Workaround to make the constraint of the available space indirectly in XAML
            // because in InnerWindow we need to correct the available space
            // so that the title won't cover the buttons shown in InnerWindow.
            // In this logic, in InnerWindow when we have Ribbon with some
            // minimum width, while the size of the Window is too small
            // and the size of the Ribbon is larger, we will measure the Title
            // with wrong width because it will be based on the correct available
            // width. This is how we manage to constraint its measured width
            // by the actual size of the Window.
            if (this.RibbonView != null && this.GetIsHostedInRibbonWindow())
            {
                double buttonsSize = GetWindowButtonsWidth();

                // Never widen the constraint: it is only reduced to the ribbon width minus the
                // window buttons, and never below zero.
                if (availableSize.Width > this.RibbonView.ActualWidth - buttonsSize)
                {
                    availableSize.Width = Math.Max(0, this.RibbonView.ActualWidth - buttonsSize);
                }
            }

            if (panel != null)
            {
                // Active contextual groups decide whether the quick access toolbar is limited to
                // the space left of the contextual tabs.
                hasGroups = panel.ChildrenOfType<RadRibbonContextualGroup>().Where(g => g.IsActive).Count() > 0;
                contextualGroupsPosition = Math.Max(0, this.GetContextualTabsPosition());
                var availableWidthForPanel = Math.Max(0, availableSize.Width - contextualGroupsPosition);
                panel.Measure(new Size(availableWidthForPanel, availableSize.Height));
                // Each group header is measured again at its own GroupMinWidth, apart from the
                // panel measure above.
                InvalidateContextualGroups(panel, new Size(availableWidthForPanel, availableSize.Height));

                totalHeight = Math.Max(totalHeight, panel.DesiredSize.Height);
            }

            if (qat != null)
            {
                // With active groups, the toolbar may only use the space up to where the
                // contextual tabs start, so it never reaches under the group headers.
                double qatAvailableWidth = hasGroups ? contextualGroupsPosition : availableSize.Width;

                qat.Measure(new Size(qatAvailableWidth, availableSize.Height));

                totalHeight = Math.Max(totalHeight, qat.DesiredSize.Height);
            }

            double qatDesiredWidth = qat != null ? qat.DesiredSize.Width : 0d;
            double panelDesiredWidth = panel != null ? panel.DesiredSize.Width : 0d;

            if (title != null)
            {
                // The title measure reads the toolbar's and panel's sizes, so both are measured
                // first; a missing one counts as zero width.
                var startAvailableWidth = contextualGroupsPosition == 0 ? qatDesiredWidth : contextualGroupsPosition + panelDesiredWidth;
                var availableWidth = Math.Max(0, availableSize.Width - startAvailableWidth);
                var idealWidth = Math.Min(availableSize.Width - qatDesiredWidth, Math.Max(0, contextualGroupsPosition - qatDesiredWidth));
                // The title gets the larger of the space after the toolbar or groups and the gap
                // between the toolbar and the groups. For example, width 800, toolbar 100, groups
                // at 500 and 150 wide: 150 after the groups against a 400 gap gives 400.
                var finalWidth = idealWidth > availableWidth ? idealWidth : availableWidth;

                title.Measure(new Size(finalWidth, availableSize.Height));
                totalHeight = Math.Max(totalHeight, title.DesiredSize.Height);
            }

            // The desired width adds the panel, toolbar and title widths; a missing one counts
            // as zero.
            return new Size(panelDesiredWidth + qatDesiredWidth + (title != null ? title.DesiredSize.Width : 0d), totalHeight);
        }

        /// <summary>
        /// Provides the behavior for the arrange pass of the layout system.
        /// </summary>
        /// <param name="finalSize">A Size structure that represents the final arrange size for this instance.</param>
        /// <returns>
        /// The actual size that is used after the element is arranged in layout.
        /// </returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double totalWidth = finalSize.Width;

            var children = this.Children.OfType<UIElement>();

            var qat = children.FirstOrDefault(c => GetElement(c) == RibbonTitleBarElement.QuickAccessToolBar);
            var title = children.FirstOrDefault(c => GetElement(c) == RibbonTitleBarElement.WindowTitle);
            var panel = children.FirstOrDefault(c => GetElement(c) == RibbonTitleBarElement.ContextualGroupsPanel);

            // Without a contextual groups panel, its rectangle is empty and sits at the right
            // edge, so the title tests below behave as if there were no groups.
            var panelRect = new Rect(finalSize.Width, 0d, 0d, 0d);
            if (panel != null)
            {
                var tabsPosition = this.GetContextualTabsPosition();
                panelRect = new Rect(tabsPosition, 0d, panel.DesiredSize.Width, finalSize.Height);
                panel.Arrange(panelRect);
            }

            double qatWidth = 0d;
            if (qat != null)
            {
                qatWidth = qat.DesiredSize.Width;
                qat.Arrange(new Rect(0, 0, qatWidth, finalSize.Height));
            }

            if (title != null)
            {
                var titleWidth = title.DesiredSize.Width;

                // The title is first centred on the whole bar; it only moves when that centre
                // would overlap the contextual groups.
                double finalPosition = (totalWidth - titleWidth) / 2;
                double finalWidth = titleWidth;

                if (finalPosition <= panelRect.Right)
                {
                    var center = (totalWidth + titleWidth) / 2;
                    var availableWidth = Math.Min(panelRect.Left - qatWidth, totalWidth - qatWidth);
                    // If the centred title would end before the groups start, it is centred in the
                    // gap between the toolbar and the groups instead.
                    if (center < panelRect.Left)
                    {
                        finalPosition = qatWidth + ((availableWidth - finalWidth) / 2);
                    }
                    else
                    {
                        var availableBehindGroups = totalWidth - panelRect.Right;

                        bool canFitTitleInMiddle = (availableWidth - titleWidth) >= 0;
                        bool canFitBehindGruops = (availableBehindGroups - titleWidth) >= 0;

                        // Fit title in the middle of the visible part from the Ribbon
                        if (canFitTitleInMiddle)
                        {
                            finalPosition = qatWidth + ((availableWidth - finalWidth) / 2);
                        }
                        else if (canFitBehindGruops) // Fit after the groups while keeping the Title not covered
                        {
                            finalPosition = panelRect.Right;
                        }
                        else // In case there is no space for the Title move it depending on which part has more space available
                        {
                            // When neither gap can hold the whole title, it is clipped to the
                            // wider of the two gaps.
                            if (availableWidth >= availableBehindGroups)
                            {
                                finalWidth = availableWidth;
                                finalPosition = qatWidth;
                            }
                            else
                            {
                                finalWidth = availableBehindGroups;
                                finalPosition = panelRect.Right;
                            }
                        }
                    }
                }
                else
                {
                    totalWidth -= qatWidth;
                    var buttons = GetWindowButtonsWidth();
                    // Outside a ribbon window there are no caption buttons to keep clear, so the
                    // full width remains.
                    totalWidth = this.GetIsHostedInRibbonWindow() ? Math.Max(0, totalWidth - buttons) : totalWidth;

                    finalPosition = finalWidth > totalWidth ? qatWidth : ((totalWidth - finalWidth) / 2) + qatWidth;
                }

                // The title is never placed to the left of the toolbar's right edge, and its width
                // is never negative.
                title.Arrange(new Rect(Math.Max(Math.Floor(finalPosition), qatWidth), 0, Math.Max(0, finalWidth), finalSize.Height));
            }

            return finalSize;
        }

        private static void InvalidateContextualGroups(UIElement contextualGroupsPanel, Size availableSize)
        {
            foreach (var groupHeader in contextualGroupsPanel.ChildrenOfType<RadRibbonContextualGroup>())
            {
                // Headers are measured at their minimum width, which is the same value the tab
                // strip splits among the group's tabs.
                groupHeader.Measure(new Size(groupHeader.GroupMinWidth, availableSize.Height));
            }
        }

        private static double GetWindowButtonsWidth()
        {
            // A fixed allowance for the window caption buttons, wider on Windows 10 and newer.
            var buttons = Utility.IsOsWindows10OrNewer ? 150 : 100;

            return buttons;
        }

        private bool GetIsHostedInRibbonWindow()
        {
            return this.RibbonView != null && this.RibbonView.IsHostedInRibbonWindow;
        }

        private double GetContextualTabsPosition()
        {
            if (this.RibbonView != null)
            {
                return this.RibbonView.GetContextualTabsPosition();
            }

            return 0d;
        }
    }
}
