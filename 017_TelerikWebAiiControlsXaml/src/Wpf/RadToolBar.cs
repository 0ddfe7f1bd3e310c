/*
 * Wraps a WPF toolbar so tests can read its orientation, band placement and overflow state, and
 * list its items. The main items come from the "PART_StripPanel" stack panel, and the overflow
 * items from a panel inside the "PART_Overflow" popup. Both lists are built lazily and cached.
 * AssignReference clears both caches, while ToggleOverflowDropDown clears only the overflow cache,
 * because opening or closing the popup changes what it holds. Template parts are found by name on
 * every access.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Controls.Xaml;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
using ItemsControl = ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl;
using StackPanel = ArtOfTest.WebAii.Controls.Xaml.Wpf.StackPanel;
using Popup = ArtOfTest.WebAii.Controls.Xaml.Wpf.Popup;
using ToggleButton = ArtOfTest.WebAii.Controls.Xaml.Wpf.ToggleButton;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadToolBar : ItemsControl, IRadToolBar
    {
        #region Fields

        private static AutomationProperty orientationProperty = new AutomationProperty("Orientation", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.Orientation));
        /// <summary>
        /// Band and BandIndex have no setters, so these values are read-only here.
        /// </summary>
        private static AutomationProperty bandProperty = new AutomationProperty("Band", typeof(Int32));
        private static AutomationProperty bandIndexProperty = new AutomationProperty("BandIndex", typeof(Int32));
        private static AutomationProperty hasOverflowItemsProperty = new AutomationProperty("HasOverflowItems", typeof(Boolean));

        /// <summary>
        /// Lazy caches for Items and OverflowItems; null means the list will be rebuilt from the
        /// element tree on the next access.
        /// </summary>
        private IList<FrameworkElement> items;
        private IList<FrameworkElement> overflowItems;

        #endregion

        public RadToolBar()
            : base()
        {
        }

        #region Public => Properties

        public ArtOfTest.WebAii.Silverlight.UI.Orientation Orientation
        {
            get
            {
                return (ArtOfTest.WebAii.Silverlight.UI.Orientation)GetProperty(orientationProperty);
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
                return (int) GetProperty(bandIndexProperty);
            }
        }

        /// <summary>
        /// On first access this starts with an empty list and swaps in the strip panel's Children
        /// if the panel exists. Whichever list results is cached until AssignReference.
        /// </summary>
        public IList<FrameworkElement> Items
        {
            get
            {
                if (items == null)
                {
                    items = new List<FrameworkElement>();
                    StackPanel panel = ItemPanel;
                    if (panel != null)
                        items = panel.Children;
                }
                return items;
            }
        }

        /// <summary>
        /// Looks up the popup on every call and reads its IsOpen flag.
        /// </summary>
        public bool IsOverflowPopupOpen
        {
            get
            {
                return OverflowPopup.IsOpen;
            }
        }

        public bool HasOverflowItems
        {
            get
            {
                return (bool)GetProperty(hasOverflowItemsProperty);
            }
        }

        /// <summary>
        /// Uses the same lazy pattern as Items, but reads from the panel inside the overflow popup.
        /// Both AssignReference and ToggleOverflowDropDown reset this cache.
        /// </summary>
        public IList<FrameworkElement> OverflowItems
        {
            get
            {
                if (overflowItems == null)
                {
                    overflowItems = new List<FrameworkElement>();
                    StackPanel panel = OverflowPanel;
                    if (panel != null)
                        overflowItems = panel.Children;
                }
                return overflowItems;
            }
        }

        #endregion

        #region Protected => Properties

        protected Popup OverflowPopup
        {
            get
            {
                return Find.ByName<Popup>("PART_Overflow");
            }
        }
        /// <summary>
        /// Searches only within the overflow popup, not the whole toolbar.
        /// </summary>
        private StackPanel OverflowPanel
        {
            get
            {
                return OverflowPopup.Find.ByName<StackPanel>("PART_OverflowPanel");
            }
        }

        private ToggleButton OverflowToggleButton
        {
            get
            {
                return Find.ByName<ToggleButton>("PART_DropdownButton");
            }
        }

        private StackPanel ItemPanel
        {
            get
            {
                return Find.ByName<StackPanel>("PART_StripPanel");
            }
        }

        #endregion

        #region Functions


        /// <summary>
        /// Drops both cached lists so they are rebuilt against the newly assigned reference.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            items = null;
            overflowItems = null;
        }

        /// <summary>
        /// The order matters: click the drop-down button, refresh the popup so its contents are
        /// re-read, then drop the cached overflow list so the next OverflowItems call rebuilds from
        /// the refreshed popup. The main Items cache is left as it is.
        /// </summary>
        public virtual void ToggleOverflowDropDown()
        {
            OverflowToggleButton.User.Click();
            OverflowPopup.Refresh();
            overflowItems = null;
        }
        #endregion
    }
}
