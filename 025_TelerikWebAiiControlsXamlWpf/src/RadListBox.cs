/*
 * Automates a list box: it reads the Text and TypedText properties and selects items by index or
 * text, optionally with a Ctrl or Shift modifier. Items are the visible RadListBoxItem elements
 * under the scroll viewer named PART_ScrollViewer, collected on first read and cached until
 * AssignReference clears them. Each selection first requires a non-empty item list, then calls
 * EnsureClickable on the target and clicks it with the requested modifier. No Refresh follows a
 * selection here.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.Common.UnitTesting;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using System.Linq;
using ScrollViewer = ArtOfTest.WebAii.Controls.Xaml.Wpf.ScrollViewer;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
using Selector = ArtOfTest.WebAii.Controls.Xaml.Wpf.Selector;
using IFrameworkElement = ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement;
using IControl = ArtOfTest.WebAii.Controls.Xaml.IControl;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadListBox : Selector, IRadListBox
    {
        /// <summary>
        /// Static descriptors for the Text and TypedText automation properties read below.
        /// </summary>
        private static AutomationProperty textProperty = new AutomationProperty("Text", typeof(string));

        private static AutomationProperty typedTextProperty = new AutomationProperty("TypedText", typeof(string));

        /// <summary>
        /// Null means not yet collected; AssignReference resets it.
        /// </summary>
        private IList<IRadListBoxItem> items;

        public RadListBox()
            : base()
        {
        }

        public IList<IRadListBoxItem> Items
        {
            get
            {
                if (items == null)
                {
                    ArtOfTest.WebAii.Silverlight.FrameworkElement scrollViewer = this.Find.ByName<ScrollViewer>("PART_ScrollViewer");

                    // A missing scroll viewer throws before anything is cached, so the next read
                    // searches again.
                    if (scrollViewer == null)
                    {
                        throw new InvalidOperationException("Unable to find the ScrollViewer holding the list box items.");
                    }

                    items = new List<IRadListBoxItem>();

                    // Only items with IsVisible true are kept, so indexes count visible items
                    // only. If the first element is hidden, index 0 refers to the second.
                    foreach (var item in scrollViewer.Find.AllByType<RadListBoxItem>().Where(i => i.IsVisible))
                    {
                        items.Add(item.CastAs<IRadListBoxItem>());
                    }
                }
                return items;
            }
        }

        public string Text
        {
            get
            {
                return (string)this.GetProperty(textProperty);
            }
        }

        public string TypedText
        {
            get
            {
                return (string)this.GetProperty(typedTextProperty);
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Clears the cache so the next Items read collects items under the new reference.
            items = null;
        }

        public void SelectItem(int itemIndex)
        {
            VerifyItemsAreLoaded();
            // Checks only the upper bound. With 4 visible items, index 4 throws an
            // ArgumentException reporting 4 items.
            if (Items.Count <= itemIndex)
            {
                throw new ArgumentException(string.Format(
                    "Unable to find item with index '{0}' to select! Found '{1}' items.",
                    itemIndex, Items.Count));
            }
            Items[itemIndex].CastAs<RadListBoxItem>().EnsureClickable();
            Items[itemIndex].Select();
        }

        public void SelectItem(string itemText)
        {
            this.VerifyItemsAreLoaded();
            var found = false;
            foreach (RadListBoxItem item in Items)
            {
                // The first item whose text exactly equals itemText (case-sensitive) is selected,
                // and the loop stops there.
                if (item.Text.Equals(itemText))
                {
                    item.EnsureClickable();
                    item.Select();
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                throw new ArgumentException(string.Format("Unable to find item with text '{0}' to select!",
                    itemText));
            }
        }

        public void SelectItem(string itemText, ListBoxSelectionModifierKey modifier)
        {
            this.VerifyItemsAreLoaded();
            var found = false;
            foreach (RadListBoxItem item in Items)
            {
                if (item.Text.Equals(itemText))
                {
                    item.EnsureClickable();
                    // Ctrl and Shift use their modifier clicks; any other modifier value falls
                    // back to a plain Select.
                    switch (modifier)
                    {
                        case ListBoxSelectionModifierKey.Ctrl:
                            item.CtrlSelect();
                            found = true;
                            break;
                        case ListBoxSelectionModifierKey.Shift:
                            item.ShiftSelect();
                            found = true;
                            break;
                        default:
                            item.Select();
                            found = true;
                            break;
                    }
                    // Leaves the loop after the first match, so duplicate texts after it are never
                    // clicked.
                    break;
                }
            }
            if (!found)
            {
                throw new ArgumentException(string.Format("Unable to find item with text '{0}' to select!",
                    itemText));
            }
        }

        public void SelectItem(int itemIndex, ListBoxSelectionModifierKey modifier)
        {
            this.VerifyItemsAreLoaded();
            if (Items.Count <= itemIndex)
            {
                throw new ArgumentException(string.Format(
                    "Unable to find item with index '{0}' to select! Found '{1}' items.",
                    itemIndex, Items.Count));
            }
            Items[itemIndex].CastAs<RadListBoxItem>().EnsureClickable();
            // Same modifier rule as the text overload: Ctrl, Shift, or a plain Select for any
            // other value.
            if (modifier == ListBoxSelectionModifierKey.Ctrl)
            {
                Items[itemIndex].CtrlSelect();
            }
            else if (modifier == ListBoxSelectionModifierKey.Shift)
            {
                Items[itemIndex].ShiftSelect();
            }
            else
            {
                Items[itemIndex].Select();
            }
        }

        private void VerifyItemsAreLoaded()
        {
            // Reading Items here can itself throw InvalidOperationException when the scroll viewer
            // is missing. Otherwise an empty list throws ArgumentException.
            if (Items.Count == 0)
            {
                throw new ArgumentException(
                    "Listbox contains no items to search in and select!");
            }
        }
    }
}
