/*
 * Wraps one menu item and its submenu. Sub-items are read from the first child of the items
 * presenter inside the item's popup named PART_Popup, keeping only children that have this item's
 * own tag. Checked, checkable, submenu-open and stays-open state go through automation properties.
 * Click, HoverOver and SubitemClick act through user input, wait for the last sub-item to stop
 * moving, then refresh. Cached lists are dropped when AssignReference binds a new element.
 */
using System;
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using Silverlight = ArtOfTest.WebAii.Silverlight;
namespace Telerik.WebAii.Controls.Xaml
{
    public partial class RadMenuItem : Silverlight.UI.ItemsControl, IRadMenuItem
    {
        /// <summary>
        /// Cache behind Items; kept once built, even if empty.
        /// </summary>
        private IList<RadMenuItem> items;
        /// <summary>
        /// Cache behind ItemElements; only a non-empty list is kept.
        /// </summary>
        private IList<IRadMenuItem> itemElements;

        #region Constructor

        public RadMenuItem() : base() { }

        #endregion

        #region Properties

        [Obsolete("Use .Text instead.")]
        public string ItemText
        {
            get
            {
                return this.Text;
            }
        }

        public int ItemIndex
        {
            get
            {
                // Returns the sibling tag index reported for this element.
                return this.AbsoluteSiblingTagIndex;
            }
        }

        private static Silverlight.AutomationProperty isCheckedProperty = new Silverlight.AutomationProperty("IsChecked", typeof(bool));
        private static Silverlight.AutomationProperty isCheckableProperty = new Silverlight.AutomationProperty("IsCheckable", typeof(bool));
        private static Silverlight.AutomationProperty isSubmenuOpenProperty = new Silverlight.AutomationProperty("IsSubmenuOpen", typeof(bool));
        private static Silverlight.AutomationProperty staysOpenOnClickProperty = new Silverlight.AutomationProperty("StaysOpenOnClick", typeof(bool));

        public IList<IRadMenuItem> ItemElements
        {
            get
            {
                // A non-empty list stays cached until AssignReference clears it, even if the
                // submenu later closes.
                if (this.itemElements == null || this.itemElements.Count == 0)
                {
                    itemElements = new List<IRadMenuItem>();


                    // Checkable items are treated as having no submenu, so their list stays empty.
                    if (!IsCheckable)
                    {
                        Silverlight.UI.Popup popup = ItemPopup;
                        if (popup != null)
                        {
                            if (popup.Children.Count > 0)
                            {
                                // Sub-items are collected only while the popup is open. An
                                // empty result is not kept, so the next read collects again.
                                if (popup.IsOpen)
                                {
                                    Silverlight.UI.ItemsPresenter presenter = popup.Find.ByType<Silverlight.UI.ItemsPresenter>();
                                    if (presenter != null)
                                    {
                                        if (presenter.Children.Count > 0)
                                        {
                                            // The children of the presenter's first child are
                                            // scanned; those with the same XamlTag as this item
                                            // count as sub-items, and elements with any other tag
                                            // are skipped.
                                            foreach (Silverlight.FrameworkElement item in presenter.Children[0].Children)
                                            {
                                                if (this.XamlTag.Equals(item.XamlTag))
                                                {
                                                    itemElements.Add(item.CastAs<RadMenuItem>());
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return itemElements;
            }
        }

        /// <summary>
        /// Use .ItemElements instead.
        /// </summary>
        [Obsolete("The property is deprecated. Please use .ItemElements instead.")]
        public IList<RadMenuItem> Items
        {
            get
            {
                // Unlike ItemElements, this list is built whether or not the popup is open, and it
                // is kept even when empty.
                if (this.items == null)
                {
                    items = new List<RadMenuItem>();


                    if (!IsCheckable)
                    {
                        Silverlight.UI.Popup popup = ItemPopup;
                        if (popup != null)
                        {
                            if (popup.Children.Count > 0)
                            {
                                // Same presenter lookup as ItemElements, but without the
                                // popup-open check.
                                Silverlight.UI.ItemsPresenter presenter = popup.Find.ByType<Silverlight.UI.ItemsPresenter>();
                                if (presenter != null)
                                {
                                    if (presenter.Children.Count > 0)
                                    {

                                        foreach (Silverlight.FrameworkElement item in presenter.Children[0].Children)
                                        {
                                            if (this.XamlTag.Equals(item.XamlTag))
                                            {
                                                items.Add(item.CastAs<RadMenuItem>());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return items;
            }
        }

        public bool IsChecked
        {
            get
            {
                return (bool)this.GetProperty(isCheckedProperty);
            }
            set
            {
                this.SetProperty(isCheckedProperty, value);
            }
        }

        public bool IsCheckable
        {
            get
            {
                return (bool)this.GetProperty(isCheckableProperty);
            }
            set
            {
                this.SetProperty(isCheckableProperty, value);
            }
        }

        public bool IsSubmenuOpen
        {
            get
            {
                return (bool)this.GetProperty(isSubmenuOpenProperty);
            }
        }

        public bool StaysOpenOnClick
        {
            get
            {
                return (bool)this.GetProperty(staysOpenOnClickProperty);
            }
            set
            {
                this.SetProperty(staysOpenOnClickProperty, value);
            }
        }


        public bool IsPopupOpen
        {
            get
            {
                // Checkable items report false without looking for a popup.
                if (IsCheckable)
                {
                    return false;
                }

                Silverlight.UI.Popup popup = ItemPopup;
                if (popup == null)
                {
                    return false;
                }
                return popup.IsOpen;
            }
        }

        public bool HasIcon
        {
            get
            {
                // True when the presenter named Icon has at least one child.
                return this.Find.ByName<Silverlight.UI.ContentPresenter>("Icon").Children.Count > 0;
            }
        }

        public Silverlight.UI.SolidColorBrush ForegroundBrush
        {
            get
            {
                // Taken from the first TextBlock found; null when its foreground is not a solid
                // brush.
                return this.Find.ByType<Silverlight.UI.TextBlock>().Foreground as Silverlight.UI.SolidColorBrush;
            }
        }

        public Silverlight.UI.SolidColorBrush BackgroundBrush
        {
            get
            {
                Silverlight.FrameworkElement element = this.Find.ByName("Bg");
                // The element named Bg can be a Border or a Rectangle: a tag of exactly border
                // gives its Background, and any other tag is read as a Rectangle's Fill. The
                // result is null when the brush is not solid.
                if ("border".Equals(element.XamlTag))
                {
                    return element.As<Silverlight.UI.Border>().Background as Silverlight.UI.SolidColorBrush;
                }
                else
                {
                    return element.As<Silverlight.UI.Rectangle>().Fill as Silverlight.UI.SolidColorBrush;
                }
            }
        }

        private Silverlight.UI.Popup ItemPopup
        {
            get
            {
                // Returns the first popup named PART_Popup among all popups in this item's tree,
                // or null when none matches.
                foreach (Silverlight.UI.Popup popup in this.Find.AllByType<Silverlight.UI.Popup>())
                {
                    if ("PART_Popup".Equals(popup.Name))
                    {
                        return popup;
                    }
                }
                return null;
            }
        }

        #endregion

        #region Overriden Methods

        public override void AssignReference(Silverlight.AutomationReference reference)
        {
            // Clears both caches so the next read walks the new element's tree.
            base.AssignReference(reference);
            items = null;
            itemElements = null;
        }

        #endregion

        #region Interface Methods

        public void Click()
        {
            this.User.Click();
            // The wait goes through ItemElements. If the submenu is not yet open when it is read,
            // the list is empty and no wait happens.
            WaitForSubItemsPopupAnimation();
            Refresh();
        }

        public void HoverOver()
        {
            this.User.HoverOver();
            // Hovering can open the submenu, so the same wait and refresh follow as for a click.
            WaitForSubItemsPopupAnimation();
            Refresh();
        }

        public void SubitemClick(int itemIndex)
        {
            // The index refers to the current sub-item list, which is empty unless the submenu is
            // open, so the submenu has to be open before this call.
            this.ItemElements[itemIndex].Click();
            WaitForSubItemsPopupAnimation();
            Refresh();
        }

        private void WaitForSubItemsPopupAnimation()
        {
            // Wait for animation to finish
            if (this.ItemElements.Count > 0)
            {
                // Only the last sub-item is waited on, for no motion with a value of 500; an empty
                // list skips the wait.
                IRadMenuItem lastItem = this.ItemElements[this.ItemElements.Count - 1];
                if (lastItem != null)
                {
                    lastItem.Wait.ForNoMotion(500);
                }
            }
        }

        #endregion
    }
}
