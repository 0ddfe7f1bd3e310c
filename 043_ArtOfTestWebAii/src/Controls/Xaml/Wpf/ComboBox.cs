/*
 * Drives a combo box in automation tests, either through simulated user clicks or by setting
 * selection properties directly. Items is built lazily from descendant ComboBoxItem elements and
 * falls back to the Popup element's items when the combo holds none; it stays cached until
 * AssignReference clears it. The selection methods call RefreshItemsForSelection first, and the
 * overloads with openDropDownBeforeSelection open the drop-down only when it is closed.
 * SelectItemByText switches the find strategy for its search and restores it in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Wpf;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class ComboBox : Selector, IComboBox
    {
        /// <summary>
        /// Cached item list, where null means not yet fetched. An empty list is cached too, so it
        /// stays empty until AssignReference resets the field.
        /// </summary>
        private IList<ComboBoxItem> _items;

        public virtual ArtOfTest.WebAii.Silverlight.FrameworkElement ItemsPopup
        {
            get
            {
                // Finds the Popup element by type on each read; the items are searched there when
                // the combo's own tree holds none.
                return XamlControlHelper.FindElementByType(this, "Popup");
            }
        }

        /// <summary>
        /// Gets the current items available in this combo
        /// </summary>
        public IList<ComboBoxItem> Items
        {
            get
            {
                if (_items == null)
                {
                    // The combo's own tree is searched first.
                    _items = this.Find.AllByType<ComboBoxItem>();

                    if (_items.Count == 0)
                    {
                        // The property is read once into a local so the popup lookup is not
                        // repeated for the null check and the search.
                        ArtOfTest.WebAii.Silverlight.FrameworkElement itemsPopup = ItemsPopup;
                        if (itemsPopup != null)
                        {
                            _items = itemsPopup.Find.AllByType<ComboBoxItem>();
                        }
                    }
                }

                return _items;
            }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            // The base runs first so the new reference is in place before the cache is dropped.
            base.AssignReference(reference);
            
            // Force combo items to be recharged next time they are needed
            _items = null;
        }

        /// <summary>
        /// Simulates a click to open the drop down list
        /// </summary>
        public void OpenDropDown(bool simulateRealUser)
        {
            // After the helper opens the list, the visual trees and this element are refreshed so
            // the newly shown popup items can be found by the selection methods.
            XamlControlHelper.OpenComboBoxDropDown(this, simulateRealUser);
            this.Application.RefreshVisualTrees();
            this.Refresh();
        }

        public void SelectItemByIndex(bool simulateRealUser, int index)
        {
            // Makes sure Items has been fetched; the element is refreshed when the list comes back
            // empty.
            RefreshItemsForSelection();

            if (simulateRealUser)
            {
                // Only the simulated path checks bounds: with 3 items, index 3 fails the 3 <= 3
                // test and throws, reporting that 3 items were found.
                int itemCount = Items.Count;
                if (itemCount <= index)
                {
                    throw new ArgumentException(string.Format("Unable to locate an item by index '{0}'. Found '{1}' ComboBox items.", index, itemCount));
                }

                // Scrolls first so the item is on screen when the real click lands.
                Items[index].ScrollToVisible();
                Items[index].User.Click();
            }
            else
            {
                // The direct path sets SelectedIndex without checking index against Items.
                this.SelectedIndex = index;
            }
        }

        public void SelectItemByIndex(bool simulateRealUser, int index, bool openDropDownBeforeSelection)
        {
            // Opens only when the list is closed and opening was requested, so OpenDropDown is
            // never called on a list that is already open.
            if (!IsDropDownOpen && openDropDownBeforeSelection)
            {
                OpenDropDown(simulateRealUser);
            }

            SelectItemByIndex(simulateRealUser, index);
        }

        public void SelectItemByText(bool simulateRealUser, string text)
        {
            RefreshItemsForSelection();

            // Saved so the finally block can restore the caller's strategy, including when an
            // ArgumentException is thrown below.
            ArtOfTest.WebAii.Silverlight.FindStrategy currentStrat = this.Find.Strategy;

            try
            {
                // force the application to look online for the control
                this.Find.Strategy = ArtOfTest.WebAii.Silverlight.FindStrategy.WhenNotVisibleReturnNull;

                // The text search runs inside the popup, where the items' text content is located.
                ArtOfTest.WebAii.Silverlight.FrameworkElement itemByText = ItemsPopup.Find.ByTextContent(text);
                if (itemByText == null)
                {
                    throw new ArgumentException(string.Format("Unable to locate an item by text '{0}'!", text));
                }

                // Parent<ComboBoxItem> climbs from the text match to its ComboBoxItem; when none
                // is found, the second ArgumentException is thrown.
                ComboBoxItem selectedItem = itemByText.Parent<ComboBoxItem>();
                if (selectedItem == null)
                {
                    throw new ArgumentException(string.Format("Unable to locate a ComboBox item by text '{0}'! Please make sure the special symbols are handled correctly (check ArtOfTest.Common.FindSpecialChars enum).", text));
                }

                if (simulateRealUser)
                {
                    // The simulated path makes the item clickable before clicking it; the direct
                    // path only sets IsSelected.
                    selectedItem.EnsureClickable();
                    selectedItem.User.Click();
                }
                else
                {
                    selectedItem.IsSelected = true;
                }
            }
            finally
            {
                this.Find.Strategy = currentStrat;
            }
        }

        public void SelectItemByText(bool simulateRealUser, string text, bool openDropDownBeforeSelection)
        {
            if (!IsDropDownOpen && openDropDownBeforeSelection)
            {
                OpenDropDown(simulateRealUser);
            }

            SelectItemByText(simulateRealUser, text);
        }

        /// <summary>
        /// Invoked by selection API to make sure items list is fetched
        /// when selection API is invoked.
        /// </summary>
        private void RefreshItemsForSelection() 
        {
            // Reading Items here triggers the lazy fetch; Refresh runs only when that fetch yields
            // no items.
            if (Items.Count == 0)
            {
                this.Refresh();
            }
        }

        #region [ Properties ]


        public double MaxDropDownHeight
        {
            get { return (double)GetProperty(MaxDropDownHeightProperty); }
            set { SetProperty(MaxDropDownHeightProperty, value); }
        }

        /// <summary>
        /// Read by the selection overloads to decide whether OpenDropDown is needed.
        /// </summary>
        public bool IsDropDownOpen
        {
            get { return (bool)GetProperty(IsDropDownOpenProperty); }
            set { SetProperty(IsDropDownOpenProperty, value); }
        }

        public bool IsEditable
        {
            get { return (bool)GetProperty(IsEditableProperty); }
            set { SetProperty(IsEditableProperty, value); }
        }
        /// <summary>
        /// Gets the text of selected item
        /// </summary>
        public string Text
        {
            get { return (string)GetProperty(TextProperty); }
            set { SetProperty(TextProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetProperty(IsReadOnlyProperty); }
            set { SetProperty(IsReadOnlyProperty, value); }
        }

        public string SelectionBoxItemStringFormat
        {
            get { return (string)GetProperty(SelectionBoxItemStringFormatProperty); }
            set { SetProperty(SelectionBoxItemStringFormatProperty, value); }
        }

        public bool StaysOpenOnEdit
        {
            get { return (bool)GetProperty(StaysOpenOnEditProperty); }
            set { SetProperty(StaysOpenOnEditProperty, value); }
        }

        #endregion

        /// <summary>
        /// One descriptor per property above, each pairing the property name with the type its
        /// getter casts to.
        /// </summary>
        public static AutomationProperty MaxDropDownHeightProperty = new AutomationProperty("MaxDropDownHeight", typeof(double));
        public static AutomationProperty IsDropDownOpenProperty = new AutomationProperty("IsDropDownOpen", typeof(bool));
        public static AutomationProperty IsEditableProperty = new AutomationProperty("IsEditable", typeof(bool));
        public static AutomationProperty TextProperty = new AutomationProperty("Text", typeof(string));
        public static AutomationProperty IsReadOnlyProperty = new AutomationProperty("IsReadOnly", typeof(bool));
        public static AutomationProperty SelectionBoxItemStringFormatProperty = new AutomationProperty("SelectionBoxItemStringFormat", typeof(string));
        public static AutomationProperty StaysOpenOnEditProperty = new AutomationProperty("StaysOpenOnEdit", typeof(bool));
        /// <summary>
        /// Returns the assembly-qualified name of the WPF ComboBox type.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.Controls.ComboBox, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
