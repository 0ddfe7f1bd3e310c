using Telerik.WebAii.Controls.Xaml.Wpf;
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using System;
using Orientation = ArtOfTest.WebAii.Silverlight.UI.Orientation;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// WPF RadPanelBar control.
    /// </summary>
	[ArtOfTest.WebAii.Core.SupportedElement("RadPanelBar", "PresentationFramework")]
    public class RadPanelBar : ItemsControl, IRadPanelBar
    {
        /// <summary>
        /// The setter writes this automation property straight to the control.
        /// </summary>
        private static AutomationProperty orientationProperty = new AutomationProperty("Orientation", typeof(Orientation));

        private IList<IRadPanelBarItem> itemElements;

        /// <summary>
        /// Gets or sets orientation property.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                return (Orientation)this.GetProperty(orientationProperty);
            }
            set
            {
                this.SetProperty(orientationProperty, value);
            }
        }

        /// <summary>
        /// Gets the panel bar header item elements.
        /// </summary>
        public IList<IRadPanelBarItem> ItemElements
        {
            get
            {
                if (itemElements == null)
                {
                    itemElements = new List<IRadPanelBarItem>();
                    FrameworkElement panel = this.PanelBarPanel;
                    if (panel != null)
                    {
                        foreach (FrameworkElement item in panel.Children)
                        {
                            // Only children tagged "radpanelbaritem" are kept; other panel content
                            // is ignored.
                            if ("radpanelbaritem".Equals(item.XamlTag))
                                itemElements.Add(item.CastAs<IRadPanelBarItem>());
                        }
                    }
                }

                return itemElements;
            }
        }

        /// <summary>
        /// Gets the element which contains the panel bar items.
        /// </summary>
        private FrameworkElement PanelBarPanel
        {
            get
            {
                // The items host is found by the type name "PanelBarPanel"; if absent the list
                // stays empty.
                return this.Find.ByType("PanelBarPanel");
            }
        }

        /// <summary>
        /// Assigns reference to the automation object.
        /// </summary>
        /// <param name="reference">Automation reference.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Reset after the base call so child items are gathered again from the new element.
            itemElements = null;
        }
    }

    /// <summary>
    /// WPF RadPanelBarItem control.
    /// </summary>
	[ArtOfTest.WebAii.Core.SupportedElement("RadPanelBarItem", "PresentationFramework")]
    public class RadPanelBarItem : ItemsControl, IRadPanelBarItem
    {
        private static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));

        private static AutomationProperty isExpandedProperty = new AutomationProperty("IsExpanded", typeof(bool));

        private static AutomationProperty isMouseOverProperty = new AutomationProperty("IsMouseOver", typeof(bool));

        private static AutomationProperty levelProperty = new AutomationProperty("Level", typeof(int));

        private IList<IRadPanelBarItem> itemElements;

        /// <summary>
        /// Gets the panel bar header item text.
        /// </summary>
        public string HeaderText
        {
            get
            {
                ContentPresenter header = HeaderContentPresenter;
                // A missing header presenter yields an empty string.
                if (header == null)
                    return string.Empty;

                return header.Text;
            }
        }

        /// <summary>
        /// Gets the index of the element.
        /// </summary>
        public int Index
        {
            get
            {
                // The index counts only siblings with the same tag.
                return this.AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// Gets the item level.
        /// </summary>
        public int Level
        {
            get
            {
                return (int)this.GetProperty(levelProperty);
            }
        }

        /// <summary>
        /// Gets panel bar header item elements.
        /// </summary>
        public IList<IRadPanelBarItem> ItemElements
        {
            get
            {
                if (itemElements == null)
                {
                    itemElements = new List<IRadPanelBarItem>();
                    FrameworkElement panel = this.ItemsContainer;
                    if (panel != null && panel.Children.Count > 0)
                    {
                        // Nested items sit in a "PanelBarPanel" inside the items container; an
                        // empty container is skipped before searching.
                        FrameworkElement itemsHostPanel = panel.Find.ByType("PanelBarPanel");
                        if (itemsHostPanel != null)
                        {
                            foreach (FrameworkElement item in itemsHostPanel.Children)
                            {
                                // Children are matched against this item's own tag, so only nested
                                // panel bar items are collected.
                                if (XamlTag.Equals(item.XamlTag))
                                    itemElements.Add(item.CastAs<IRadPanelBarItem>());
                            }
                        }
                    }
                }

                return itemElements;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if the item is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)this.GetProperty(isSelectedProperty);
            }
            set
            {
                this.SetProperty(isSelectedProperty, value);
            }
        }

        /// <summary>
        /// Gets or set a value indicating if the item is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return (bool)this.GetProperty(isExpandedProperty);
            }
            set
            {
                this.SetProperty(isExpandedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if the item is hovered over.
        /// </summary>
        public bool IsMouseOver
        {
            get
            {
                return (bool)this.GetProperty(isMouseOverProperty);
            }
            set
            {
                this.SetProperty(isMouseOverProperty, value);
            }
        }

        /// <summary>
        /// Gets a value indicating if the item element is disabled.
        /// </summary>
        public bool IsDisabledVisually
        {
            get
            {
                // The item counts as disabled only when the disabled overlay is fully visible.
                return DisabledVisual.ComputedVisibility == Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets a value indicating if the collapsed arrow in the root item is displayed.
        /// </summary>
        public bool IsExpandedArrowDisplayed
        {
            get
            {
                // The arrows exist only on root items (level 1); GetArrow returns null for others,
                // so deeper levels are refused here.
                if (Level != 1)
                {
                    throw new InvalidOperationException("The property is usable for the root items only!");
                }

                var arrow = ExpandedArrow;
                var collapsedArrow = CollapsedArrow;

                // Displayed means this arrow is visible and fully opaque while the other one is
                // hidden, either collapsed or at zero opacity, which covers a finished transition.
                return arrow.ComputedVisibility == Visibility.Visible && arrow.Opacity == 1 && (collapsedArrow.ComputedVisibility == Visibility.Collapsed || collapsedArrow.Opacity == 0);
            }
        }

        /// <summary>
        /// Gets a value indicating if the expanded arrow in the root item is displayed.
        /// </summary>
        public bool IsCollapsedArrowDisplayed
        {
            get
            {
                if (Level != 1)
                {
                    throw new InvalidOperationException("The property is usable for the root items only!");
                }

                var collapsedArrow = CollapsedArrow;
                var arrow = ExpandedArrow;

                // Mirror of the expanded check with the two arrows swapped.
                return collapsedArrow.ComputedVisibility == Visibility.Visible && collapsedArrow.Opacity == 1 && (arrow.ComputedVisibility == Visibility.Collapsed || arrow.Opacity == 0);
            }
        }

        /// <summary>
        /// Gets the header element.
        /// </summary>
        public ContentPresenter HeaderContentPresenter
        {
            get
            {
                return this.HeaderRow.Find.ByName<ContentPresenter>("Header");
            }
        }

        /// <summary>
        /// Gets the header row element.
        /// </summary>
        private Grid HeaderRow
        {
            get
            {
                return this.Find.ByName<Grid>("HeaderRow");
            }
        }

        /// <summary>
        /// Gets the container element.
        /// </summary>
        private Grid ItemsContainer
        {
            get
            {
                return this.Find.ByName<Grid>("ItemsContainer");
            }
        }

        /// <summary>
        /// Gets the disabled visual element.
        /// </summary>
        private Rectangle DisabledVisual
        {
            get
            {
                return this.Find.ByName<Rectangle>("DisabledVisual");
            }
        }

        /// <summary>
        /// Gets the expanded arrow element.
        /// </summary>
        private Path ExpandedArrow
        {
            get
            {
                // "arrowSelect" is the arrow shown when expanded; "arrow" is the collapsed one.
                return GetArrow("arrowSelect");
            }
        }

        /// <summary>
        /// Gets the collapsed arrow element.
        /// </summary>
        private Path CollapsedArrow
        {
            get
            {
                return GetArrow("arrow");
            }
        }

        /// <summary>
        /// Assigns reference to the automation object.
        /// </summary>
        /// <param name="reference">Automation reference.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            itemElements = null;
        }

        /// <summary>
        /// Click on the control.
        /// </summary>
        public void Click()
        {
            // The click targets the header row, which is what expands or selects the item.
            this.HeaderRow.User.Click();
            // Refresh so IsExpanded and IsSelected read the state after the click.
            this.Refresh();
        }

        /// <summary>
        /// Hovers over the control.
        /// </summary>
        public void HoverOver()
        {
            this.HeaderRow.User.HoverOver();

            //Sleep to allow some time for transition to end.
            System.Threading.Thread.Sleep(200);
        }

        /// <summary>
        /// Gets the arrow element.
        /// </summary>
        /// <param name="name">Name of the element.</param>
        /// <returns>Arrow element.</returns>
        private Path GetArrow(string name)
        {
            // Non-root items have no arrows, so null is returned without searching.
            return this.Level == 1 ? this.Find.ByName<Path>(name) : null;
        }
    }
}
