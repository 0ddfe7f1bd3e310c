using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents actions and data related to a specific Telerik RadPanelBarItem
    /// element on a Silverlight Page.
    /// </summary>
    public class RadPanelBarItem : ItemsControl, IRadPanelBarItem
    {
        #region Fields

        /// <summary>
        /// Child wrapper lists are built lazily on first read and cached here; AssignReference
        /// clears them so the next read rebuilds against the new element reference.
        /// </summary>
        private IList<RadPanelBarItem> items = null;
        private IList<IRadPanelBarItem> itemElements = null;

        /// <summary>
        /// These descriptors name the live control properties that GetProperty and SetProperty read
        /// and write; the names must match the control's property names exactly.
        /// </summary>
        static AutomationProperty isSelectedProperty = new
            AutomationProperty("IsSelected", typeof(System.Boolean));

        static AutomationProperty isExpandedProperty = new
            AutomationProperty("IsExpanded", typeof(System.Boolean));

        static AutomationProperty isMouseOverProperty = new
            AutomationProperty("IsMouseOver", typeof(System.Boolean));

        static AutomationProperty levelProperty = new
            AutomationProperty("Level", typeof(System.Int32));

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RadPanelBarItem()
        {
            // Intentionally empty - prevent compiler from exposing
            // parameterless constructor in derived classes.
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the text of the RadPanelBarItem.
        /// </summary>
        public string HeaderText
        {
            get
            {
                ContentPresenter header = HeaderContentPresenter;
                // When the header presenter is absent, the text is returned as an empty string
                // rather than null, so callers can compare text without a null check.
                if (header == null)
                {
                    return String.Empty;
                }
                return header.Text;
            }
        }

        /// <summary>
        /// Gets the index of the RadPanelBarItem.
        /// </summary>
        public int Index
        {
            get
            {
                // The index counts siblings that share this element's tag, so other kinds of
                // sibling elements do not shift the value.
                return AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        ///  Gets the level of the RadPanelBarItem.
        /// </summary>
        public int Level
        {
            get
            {
                // The cast assumes the control reports Level as an integer; root items report 1,
                // and several members below depend on that value.
                return (int)GetProperty(levelProperty);
            }
        }

        /// <summary>
        /// Gets a collection of the PanelBarItems in the current RadPanelBarItem.
        /// </summary>
        public IList<IRadPanelBarItem> ItemElements
        {
            get
            {
                // The list is filled only once, so items added or removed in the application later
                // are not seen until AssignReference resets the cache.
                if (itemElements == null)
                {
                    itemElements = new List<IRadPanelBarItem>();

                    FrameworkElement root = ItemsContainer;
                    // An empty or missing items container leaves the list empty instead of
                    // searching further.
                    if (root != null && 0 < root.Children.Count)
                    {
                        FrameworkElement panelBarPanel = root.Find.ByType("PanelBarPanel");
                        if (panelBarPanel != null)
                        {
                            foreach (FrameworkElement child in panelBarPanel.Children)
                            {
                                // Only children whose tag matches this item's own tag are kept, so
                                // other elements inside the panel are skipped and nested items are
                                // never flattened into the list.
                                if (XamlTag.Equals(child.XamlTag))
                                {
                                    itemElements.Add(child.CastAs<IRadPanelBarItem>());
                                }
                            }
                        }
                    }
                }

                return itemElements;
            }
        }

        /// <summary>
        /// Gets a collection of the PanelBarItems in the current RadPanelBarItem.
        /// </summary>
        [Obsolete("The property is deprecated. Please use ItemElements instead.")]
        public IList<RadPanelBarItem> Items
        {
            get
            {
                // This is the same lazy build as ItemElements but with the concrete type, kept in
                // its own cache so each property casts only once.
                if (items == null)
                {
                    items = new List<RadPanelBarItem>();

                    FrameworkElement root = ItemsContainer;
                    if (root != null && 0 < root.Children.Count)
                    {
                        FrameworkElement panelBarPanel = root.Find.ByType("PanelBarPanel");
                        if (panelBarPanel != null)
                        {
                            foreach (FrameworkElement child in panelBarPanel.Children)
                            {
                                if (XamlTag.Equals(child.XamlTag))
                                {
                                    items.Add(child.CastAs<RadPanelBarItem>());
                                }
                            }
                        }
                    }
                }

                return items;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the RadPanelBarItem is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)GetProperty(isSelectedProperty);
            }

            set
            {
                SetProperty(isSelectedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the RadPanelBarItem is expanded.
        /// </summary>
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

        /// <summary>
        /// Gets or sets a value indicating whether the mouse is over the RadPanelBarItem.
        /// </summary>
        public bool IsMouseOver
        {
            get
            {
                return (bool)GetProperty(isMouseOverProperty);
            }

            set
            {
                SetProperty(isMouseOverProperty, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the RadPanelBarItem is disabled visually.
        /// </summary>
        public bool IsDisabledVisually
        {
            get
            {
                // This throws when the DisabledVisual element cannot be found, because its result
                // is used without a null check.
                return DisabledVisual.ComputedVisibility == Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the expanded arrow is shown.
        /// </summary>
        public bool IsExpandedArrowDisplayed
        {
            get
            {
                // Only root items (Level 1) carry arrow elements, and GetArrow returns null for
                // any other level, so other levels are rejected here instead of failing on a null
                // arrow.
                if (Level != 1)
                {
                    throw new InvalidOperationException("The property is usable for the root items only!");
                }

                Path expanded = ExpandedArrow;
                Path collapsed = CollapsedArrow;

                // An arrow is counted as shown only when it is fully opaque, and the other arrow
                // must be collapsed or fully transparent. While an animation is running, both
                // properties report false.
                return (expanded.ComputedVisibility == Visibility.Visible && expanded.Opacity == 1.0) &&
                    (collapsed.ComputedVisibility == Visibility.Collapsed || collapsed.Opacity == 0.0);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the collapsed arrow is shown.
        /// </summary>
        public bool IsCollapsedArrowDisplayed
        {
            get
            {
                if (Level != 1)
                {
                    throw new InvalidOperationException("The property is usable for the root items only!");
                }

                Path collapsed = CollapsedArrow;
                Path expanded = ExpandedArrow;

                return (collapsed.ComputedVisibility == Visibility.Visible && collapsed.Opacity == 1.0) &&
                    (expanded.ComputedVisibility == Visibility.Collapsed || expanded.Opacity == 0.0);
            }
        }


        /// <summary>
        /// Gets the ContentPresenter containing the header information.
        /// </summary>
        public ContentPresenter HeaderContentPresenter
        {
            get
            {
                // If the HeaderRow grid is missing, the lookup fails before a null header can be
                // returned.
                return HeaderRow.Find.ByName<ContentPresenter>("Header");
            }
        }

        /// <summary>
        /// Gets the element containing the header.
        /// </summary>
        private Grid HeaderRow
        {
            get
            {
                return Find.ByName<Grid>("HeaderRow");
            }
        }

        /// <summary>
        /// Gets the element containing the items.
        /// </summary>
        private Grid ItemsContainer
        {
            get
            {
                return Find.ByName<Grid>("ItemsContainer");
            }
        }

        /// <summary>
        /// Gets the Disabled Visual element.
        /// </summary>
        private Rectangle DisabledVisual
        {
            get
            {
                return Find.ByName<Rectangle>("DisabledVisual");
            }
        }

        /// <summary>
        /// Gets the element representing the expanded arrow.
        /// </summary>
        private Path ExpandedArrow
        {
            get
            {
                return GetArrow("arrowSelect");
            }
        }

        /// <summary>
        /// Gets the element representing the collapsed arrow.
        /// </summary>
        private Path CollapsedArrow
        {
            get
            {
                return GetArrow("arrow");
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// AssignReference.
        /// </summary>
        /// <param name="reference">Params</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Clearing both caches after a rebind keeps the lists from holding wrappers for the
            // element that was referenced before.
            items = null;
            itemElements = null;
        }

        /// <summary>
        /// Clicks the RadPanelBarItem.
        /// </summary>
        public void Click()
        {
            // The click goes to the header row and not to the whole element, because the whole
            // element also covers the expanded child area. The refresh afterwards makes the
            // properties read the updated state.
            HeaderRow.User.Click();
            Refresh();
        }

        /// <summary>
        /// Hover over the RadPanelBarItem.
        /// </summary>
        public void HoverOver()
        {
            // The pause after hovering gives the hover animation 200 ms to finish, so that a read
            // of IsMouseOver or the arrow state made right after this call sees the final state.
            HeaderRow.User.HoverOver();
            // thread is put to sleep so that the animation has time to finish
            System.Threading.Thread.Sleep(200);
        }

        /// <summary>
        /// Gets the arrow element.
        /// </summary>
        /// <returns>The arrow element.</returns>
        private Path GetArrow(string name)
        {
            // For any level other than 1 this returns null instead of searching, so a nested item
            // cannot match an arrow that belongs to a descendant.
            if (Level != 1)
            {
                return null;
            }

            return Find.ByName<Path>(name);
        }

        #endregion Methods
    }
}
