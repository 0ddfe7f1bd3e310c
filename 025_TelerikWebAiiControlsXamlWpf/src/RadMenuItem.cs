/*
 * Models a WPF menu item for UI automation. It reads and writes the checked, checkable,
 * submenu-open and stays-open states through automation properties, collects sub-items from the
 * open popup named PART_Popup, and reads brushes from named parts. Click, HoverOver and
 * SubitemClick each perform the user action, wait for the last sub-item to stop moving, and then
 * refresh this element. The sub-item list is cached and is cleared when AssignReference rebinds
 * the wrapper, so a list built for an earlier element is not reused.
 */
using System;
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.UnitTesting;


namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the Xaml RadMenuItem Control automation model. Encapsulate all the functionality
    /// of the Xaml RadMenu Control item.
    /// </summary>
    public class RadMenuItem : ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl, IRadMenuItem
    {
                /// <summary>
                /// Kept only as an alias that returns Text.
                /// </summary>
                [System.Obsolete("Use .Text instead.")]
		        public string ItemText
		        {
		            get
		            {
                        return Text;
		            }
		        }
        
		          /// <summary>
		          /// Returns the element's AbsoluteSiblingTagIndex as given by the automation
		          /// layer.
		          /// </summary>
		          public int ItemIndex
		        {
		            get
		            {
                        return this.AbsoluteSiblingTagIndex;
		            }
		        }
                /// <summary>
                /// Gets a list of IRadMenuItem objects which encapsulate all the Items found inside a menu item.
                /// </summary>
		        public IList<IRadMenuItem> ItemElements
		        {
		          get
                  {
                   // The list is built once and cached, so later reads return the same items until
                   // AssignReference clears it; an empty list is not kept, so the next read
                   // collects again.
                   if (this.itemElements == null || this.itemElements.Count == 0)
                   {
                        this.itemElements = new List<IRadMenuItem>();

                        // Checkable items are treated as having no submenu, so their list stays
                        // empty.
                        if (!IsCheckable)
                        {
                            ArtOfTest.WebAii.Controls.Xaml.Wpf.Popup popup = ItemPopup;

                            // Sub-items are read only while the popup is open and has children. A
                            // closed popup leaves the list empty, so the submenu must be opened
                            // with Click or HoverOver first.
                            if (popup != null && popup.Children.Count > 0 && popup.IsOpen)
                            {
                                ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsPresenter itemsPresenter = popup.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsPresenter>();
                                if ( itemsPresenter != null && itemsPresenter.Children.Count > 0 )
                                {
                                    // Only the direct children of the presenter's first child are
                                    // scanned. Only children with the same XAML tag as this item
                                    // are kept, so other kinds of element in the popup are skipped
                                    // and deeper descendants are not collected.
                                    foreach(FrameworkElement el in itemsPresenter.Children[0].Children)
                                    {
                                        if (this.XamlTag.Equals(el.XamlTag))
                                        {
                                            this.itemElements.Add(el.CastAs<RadMenuItem>());
                                        }
                                    }
                                }
                            }
                        }
                    }

                        return this.itemElements;
                  }
		        }

                /// <summary>
                /// Gets if the item is checked.
                /// </summary>
                public bool IsChecked
                {
                    // The result of GetProperty is cast to bool, matching the Boolean type
                    // declared in the isCheckedProperty descriptor.
                    get { return (bool)this.GetProperty(RadMenuItem.isCheckedProperty); }
                    set { this.SetProperty(RadMenuItem.isCheckedProperty, value); }
                }

                /// <summary>
                /// Gets a value determining if the item is checkable.
                /// </summary>
                public bool IsCheckable
                {
                    get { return (bool)this.GetProperty(RadMenuItem.isCheckableProperty); }
                    set { this.SetProperty(RadMenuItem.isCheckableProperty, value); }
                }
                
                /// <summary>
                /// Gets a value determining if the item contains an open submenu.
                /// </summary>
                public bool IsSubmenuOpen
                {
                    get { return (bool)this.GetProperty(RadMenuItem.isSubmenuOpenProperty); }
                }

                /// <summary>
                /// Gets a value determining if the item stays open when clicked.
                /// </summary>
                public bool StaysOpenOnClick
                {
                    get { return (bool)this.GetProperty(RadMenuItem.staysOpenOnClickProperty); }
                    set { this.SetProperty(RadMenuItem.staysOpenOnClickProperty, value); }
                }

                /// <summary>
                /// Get a value indicating if the item's popup is open
                /// </summary>
                public bool IsPopupOpen
                {
                    get
                    {
                        // Checkable items report false without looking up a popup, just as
                        // ItemElements skips them.
                        if (this.IsCheckable)
                        {
                            return false;
                        }

                        ArtOfTest.WebAii.Controls.Xaml.Wpf.Popup popup = ItemPopup;
                        if (popup == null) return false;
                        return popup.IsOpen;
                    }
                }

                /// <summary>
                /// Get a value indicating if than item has an icon
                /// </summary>
                public bool HasIcon
                {
                    get
                    {
                        // The ContentPresenter named Icon counts as holding an icon as soon as it
                        // has any child element.
                        FrameworkElement icon = Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter>("Icon");
                        return icon.Children.Count > 0;
                    }
                }

                public ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush ForegroundBrush
                {
                    get { 
                        // The brush comes from the first TextBlock found inside the item. The as
                        // cast gives null when that brush is not a SolidColorBrush.
                        return Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().Foreground as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;
                    }
                }

                public ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush BackgroundBrush
                {
                    get {
                        // The part named Bg may be a Border or a Rectangle. A Border's Background
                        // is returned; any other tag is treated as a Rectangle and its Fill is
                        // returned.
                        FrameworkElement element = Find.ByName("Bg");
                        if ("border".Equals(element.XamlTag))
                        {
                            return element.As<ArtOfTest.WebAii.Controls.Xaml.Wpf.Border>().Background as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;
                        }

                        return element.As<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle>().Fill as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;
                    }
                }

                #region Private Properties

                /// <summary>
                /// These static descriptors are shared by every instance. The name string of each
                /// one is the property looked up on the control, and the type is what the getters
                /// cast the result to.
                /// </summary>
                private static AutomationProperty isCheckedProperty = new AutomationProperty("IsChecked", typeof(Boolean));
                private static AutomationProperty isCheckableProperty = new AutomationProperty("IsCheckable", typeof(Boolean));
                private static AutomationProperty isSubmenuOpenProperty = new AutomationProperty("IsSubmenuOpen", typeof(Boolean));
                private static AutomationProperty staysOpenOnClickProperty = new AutomationProperty("StaysOpenOnClick", typeof(Boolean));
                /// <summary>
                /// Cache behind ItemElements; null means it has not been built since the last
                /// AssignReference.
                /// </summary>
                private IList<IRadMenuItem> itemElements = null;

                private ArtOfTest.WebAii.Controls.Xaml.Wpf.Popup ItemPopup
                {
                    get
                    {
                        // Searches every Popup below this item and returns the first one named
                        // PART_Popup, or null when none is found.
                        foreach (ArtOfTest.WebAii.Controls.Xaml.Wpf.Popup popup in Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Popup>())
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

		        #region Constructors

		        public RadMenuItem()
		       	{

                
                
		       	}

		        #endregion Constructors
                #region Public Methods

                public override void AssignReference(AutomationReference reference)
                {
                    base.AssignReference(reference);
                    // Clearing the cache after rebinding makes the next ItemElements read collect
                    // sub-items from the new element.
                    this.itemElements = null;
                }
                public void Click()
                {
                    this.User.Click();
                    // Waiting before Refresh lets the submenu's motion settle, so the refreshed
                    // element reflects the opened popup.
                    WaitForSubItemsPopupAnimation();
                    this.Refresh();
                }

                public void HoverOver()
                {
                    this.User.HoverOver();
                    WaitForSubItemsPopupAnimation();
                    this.Refresh();
                }

                public void SubitemClick(int itemIndex)
                {
                    // itemIndex indexes the ItemElements list, so the submenu must be open and the
                    // index must be within that list's range.
                    this.ItemElements[itemIndex].Click();
                    WaitForSubItemsPopupAnimation();
                    this.Refresh();
                }

                private void WaitForSubItemsPopupAnimation()
                {
                    // Only the last collected sub-item is waited on. With no sub-items, as when
                    // the popup is closed, nothing is waited on.
                    if (this.ItemElements.Count > 0)
                    {
                        IRadMenuItem item = this.ItemElements[this.ItemElements.Count - 1];
                        if (item != null)
                        {
                            item.Wait.ForNoMotion(500);
                        }
                    }
                }

                #endregion
	}
}
