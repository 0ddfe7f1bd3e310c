using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadToolBar in the automation infrastructure.
    /// </summary>
    public class RadToolBar : ItemsControl, IRadToolBar
    {
        #region Ctor

        public RadToolBar()
        {
        }

        #endregion Ctor

        #region Properties

        /// <summary>
        /// Gets or sets a value that indicates the dimension by which child controls are arranged.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                return (Orientation)GetProperty(orientationProperty);
            }
            set
            {
                SetProperty(orientationProperty, value);
            }
        }

        public int Band
        {
            get
            {
                return (int)GetProperty(bandProperty);
            }
        }

        public int BandIndex
        {
            get
            {
                return (int)GetProperty(bandIndexProperty);
            }
        }

        public IList<FrameworkElement> Items
        {
            get
            {
                if (items == null)
                {
                    items = new List<FrameworkElement>();

                    StackPanel panel = this.ItemPanel;
                    if (panel != null)
                    {
                        // This replaces the empty list with the panel's own Children collection,
                        // so it is not a copy; if the strip panel is missing, an empty list is
                        // kept.
                        items = panel.Children;
                    }
                }

                return items;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the OverflowPopup is currently opened.
        /// </summary>
        public bool IsOverflowPopupOpen
        {
            get
            {
                // OverflowPopup is searched for on every read and is used here without a null
                // check.
                return OverflowPopup.IsOpen;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this RadToolBar has additional items hidden due to there is not enough space on the tool bar strip.
        /// </summary>
        public bool HasOverflowItems
        {
            get
            {
                return (bool)GetProperty(hasOverflowItemsProperty);
            }
        }

        /// <summary>
        /// Gets the items in the RadToolBar's overflow area.
        /// </summary>
        public IList<FrameworkElement> OverflowItems
        {
            get
            {
                if (overflowItems == null)
                {
                    overflowItems = new List<FrameworkElement>();

                    StackPanel overflowPanel = this.OverflowPanel;
                    if (overflowPanel != null)
                    {
                        // Like Items, this holds the popup panel's Children collection itself,
                        // cached until AssignReference or the next toggle of the drop-down.
                        overflowItems = overflowPanel.Children;
                    }
                }

                return overflowItems;
            }
        }

        protected Popup OverflowPopup
        {
            get
            {
                return this.Find.ByName<Popup>("PART_Overflow");
            }
        }

        private StackPanel OverflowPanel
        {
            get
            {
                // The overflow panel is looked up inside the popup and not inside the toolbar, so
                // the popup part has to exist.
                return OverflowPopup.Find.ByName<StackPanel>("PART_OverflowPanel");
            }
        }

        private ToggleButton OverflowToggleButton
        {
            get
            {
                return this.Find.ByName<ToggleButton>("PART_DropdownButton");
            }
        }

        private StackPanel ItemPanel
        {
            get
            {
                return this.Find.ByName<StackPanel>("PART_StripPanel");
            }
        }

        #endregion

        #region Methods

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Reset to refresh again.
            items = null;
            // Both cached collections are dropped so they get rebuilt under the new reference.
            overflowItems = null;
        }

        /// <summary>
        /// Toggles the state of the drop-down which displays the overflow items.
        /// </summary>
        public virtual void ToggleOverflowDropDown()
        {
            // The popup is refreshed after the click so that its open state and overflow panel are
            // read again after the toggle.
            OverflowToggleButton.User.Click();
            OverflowPopup.Refresh();
            overflowItems = null;
        }

        #endregion

        private static AutomationProperty orientationProperty = new AutomationProperty("Orientation", typeof(Orientation));
        private static AutomationProperty bandProperty = new AutomationProperty("Band", typeof(int));
        private static AutomationProperty bandIndexProperty = new AutomationProperty("BandIndex", typeof(int));
        private static AutomationProperty hasOverflowItemsProperty = new AutomationProperty("HasOverflowItems", typeof(bool));
        private IList<FrameworkElement> items;
        private IList<FrameworkElement> overflowItems;
    }
}
