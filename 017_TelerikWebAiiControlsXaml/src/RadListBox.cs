/*
 * Lets tests read list box items and select them by index or by text. RadListBox collects the
 * visible RadListBoxItem elements under its PART_ScrollViewer into a list that is built on first
 * use and kept until AssignReference clears it. Every SelectItem overload first checks that this
 * list is non-empty, then finds the target, makes it clickable and clicks it, holding Shift or
 * Control when asked. RadListBoxItem reports selection, hover and focus from the opacity of named
 * borders in its template, and reads its text from its content presenter.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// XAML server side control representing a RadListBox
    /// </summary>
    public class RadListBox : Selector, IRadListBox
    {
        /// <summary>
        /// Text and TypedText are read from the live control through these properties on every
        /// access; neither value is cached.
        /// </summary>
        private static AutomationProperty textProperty = new AutomationProperty("Text", typeof(string));

        private static AutomationProperty typedTextProperty = new AutomationProperty("TypedText", typeof(string));

        /// <summary>
        /// Null until Items is first read. After that the same list is returned, so items shown or
        /// hidden later are not seen until AssignReference resets it.
        /// </summary>
        private IList<IRadListBoxItem> items;

        public RadListBox()
            : base()
        {

        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        public IList<IRadListBoxItem> Items
        {
            get
            {
                if (items == null)
                {
                    // A missing ScrollViewer throws and leaves nothing cached, so the next read
                    // looks again.
                    FrameworkElement element = Find.ByName<ScrollViewer>("PART_ScrollViewer");

                    if (element == null)
                    {
                        throw new InvalidOperationException("Unable to find the ScrollViewer holding the list box items.");
                    }
                    else
                    {
                        items = new List<IRadListBoxItem>();
                        // Only visible items are kept, so indexes count visible items only: if the
                        // second of three items is hidden, index 1 selects the third.
                        foreach (FrameworkElement listBoxItem in element.Find.AllByType<RadListBoxItem>().Where(i => i.IsVisible))
                        {
                            items.Add(listBoxItem.CastAs<IRadListBoxItem>());
                        }
                    }
                }
                return items;
            }
        }

        public string Text { get { return (string)GetProperty(textProperty); } }

        public string TypedText { get {return (string)GetProperty(typedTextProperty); } }

        /// <summary>
        /// Assigns the reference.
        /// </summary>
        /// <param name="reference">The reference.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Cleared after the base call so that the next read of Items rescans under the newly
            // assigned element.
            items = null;
        }
        /// <summary>
        /// Selects the item.
        /// </summary>
        /// <param name="itemIndex">Index of the item.</param>
        public void SelectItem(int itemIndex)
        {
            // Reading Items here also builds the cache. This can throw InvalidOperationException
            // when the scroll viewer is missing, or ArgumentException when no item is visible.
            VerifyItemsAreLoaded();
            // With three items, an index of 3 or more fails here with a message naming the index
            // and the count 3. A negative index passes this check, and the List indexer then
            // throws ArgumentOutOfRangeException.
            if (Items.Count <= itemIndex)
            {
                throw new ArgumentException(string.Format("Unable to find item with index '{0}' to select! Found '{1}' items.", itemIndex, Items.Count));
            }
            // The item is made clickable before the click is sent. Select then performs a plain
            // left click on it.
            Items[itemIndex].CastAs<RadListBoxItem>().EnsureClickable();
            Items[itemIndex].Select();
        }
        /// <summary>
        /// Selects the item.
        /// </summary>
        /// <param name="itemText">The item text.</param>
        public void SelectItem(string itemText)
        {
            VerifyItemsAreLoaded();
            bool found = false;
            // The first item whose text matches wins. string.Equals compares ordinally, so case
            // and spacing must match exactly.
            foreach (RadListBoxItem item in Items)
            {
                if (item.Text.Equals(itemText))
                {
                    item.EnsureClickable();
                    item.Select();
                    found = true;
                    break;
                }
            }
            // Reached only when no item matched, because a match sets found and leaves the loop.
            if (!found)
            {
                throw new ArgumentException(string.Format("Unable to find item with text '{0}' to select!", itemText));
            }
        }

        public void SelectItem(string itemText, ListBoxSelectionModifierKey modifier)
        {
            VerifyItemsAreLoaded();
            bool found = false;
            foreach (RadListBoxItem item in Items)
            {
                if (item.Text.Equals(itemText))
                {
                    item.EnsureClickable();
                    // Ctrl and Shift map to modified clicks, and any other modifier value falls
                    // through to a plain click. Every branch sets found.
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
                    
                    // Needed to leave the loop, because the break statements inside the switch
                    // only end the switch.
                    break;
                }
            }
            if (!found)
            {
                throw new ArgumentException(string.Format("Unable to find item with text '{0}' to select!", itemText));
            }
        }

        public void SelectItem(int itemIndex, ListBoxSelectionModifierKey modifier)
        {
            VerifyItemsAreLoaded();
            if (Items.Count <= itemIndex)
            {
                throw new ArgumentException(string.Format("Unable to find item with index '{0}' to select! Found '{1}' items.", itemIndex, Items.Count));
            }
            Items[itemIndex].CastAs<RadListBoxItem>().EnsureClickable();
            switch (modifier)
            {
                case ListBoxSelectionModifierKey.Ctrl:
                    Items[itemIndex].CtrlSelect();
                    break;
                case ListBoxSelectionModifierKey.Shift:
                    Items[itemIndex].ShiftSelect();
                    break;
                default:
                    Items[itemIndex].Select();
                    break;
            }
        }

        private void VerifyItemsAreLoaded()
        {
            // Shared guard called first by every SelectItem overload. An empty list of visible
            // items is reported as an ArgumentException.
            if (Items.Count == 0)
            {
                throw new ArgumentException("Listbox contains no items to search in and select!");
            }
        }
    }

    /// <summary>
    /// Server side class that represents a XAML ListBoxItem control.
    /// </summary>
    public class RadListBoxItem : ArtOfTest.WebAii.Silverlight.UI.Control, IRadListBoxItem
    {
        public RadListBoxItem()
            : base()
        { 

        }

        /// <summary>
        /// Gets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected
        {
            get
            {
                // Selected only when the opacity of the SelectedVisual border is exactly 1.0, so a
                // value such as 0.5 during a fade reads as false. A missing border throws instead
                // of returning false.
                Border selectionBorder = ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.FindElementByName(this, "SelectedVisual").CastAs<Border>();

                if (selectionBorder != null)
                {
                    if (selectionBorder.Opacity == 1.0)
                    {
                        return true;
                    }
                }
                else
                {
                    throw new ArgumentException("Can't find SelectedVisual Border of RadListBoxItem");
                }
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the mouse is over this instance.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the mouse is over this instance; otherwise, <c>false</c>.
        /// </value>
        public bool IsMouseOver
        {
            get
            {
                // Applies the same opacity test as IsSelected, to the MouseOverVisual border.
                Border mouseOverVisual = ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.FindElementByName(this, "MouseOverVisual").CastAs<Border>();

                if (mouseOverVisual != null)
                {
                    if (mouseOverVisual.Opacity == 1.0)
                    {
                        return true;
                    }
                }
                else
                {
                    throw new ArgumentException("Can't find MouseOverVisual Border of RadListBoxItem");
                }
                return false;
            }
        }

        public override string Text
        {
            get
            {
                // Returns empty text when the template has no contentPresenter, so
                // SelectItem(string) does not match such an item.
                ContentPresenter presenter = ContentPresenterElement;

                if (presenter == null)
                {
                    return string.Empty;
                }
                return presenter.TextBlockContent;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is focused.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is focused; otherwise, <c>false</c>.
        /// </value>
        public bool IsFocused
        {
            get
            {
                Border focusVisual = ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.FindElementByName(this, "FocusVisual").CastAs<Border>();

                if (focusVisual != null)
                {
                    // The test is the reverse of IsSelected: only an opacity of exactly 0.0 reads
                    // as unfocused, so 0.3 counts as focused.
                    if (focusVisual.Opacity == 0.0)
                    {
                        return false;
                    }
                }
                else
                {
                    throw new ArgumentException("Can't find FocusVisual Border of RadListBoxItem");
                }
                return true;
            }
        }

        public int Index
        {
            // Taken from the element tree, not from RadListBox.Items, which leaves out hidden
            // items.
            get { return AbsoluteSiblingTagIndex; }
        }

        public ContentPresenter ContentPresenterElement
        {
            get
            {
                return ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.FindElementByName(this, "contentPresenter").CastAs<ContentPresenter>();
            }
        }

        /// <summary>
        /// Clicks the item.
        /// </summary>
        public void Select()
        {
            // Plain click, used by SelectItem when no modifier, or the default modifier, is given.
            User.Click();
        }

        public void ShiftSelect()
        {
            // Left click at zero offset from the centre of the element, measured in pixels, with
            // Shift held down.
            User.Click(ArtOfTest.WebAii.Core.MouseClickType.LeftClick, 0, 0, ArtOfTest.Common.OffsetReference.AbsoluteCenter, ArtOfTest.Common.ActionPointUnitType.Pixel, System.Windows.Forms.Keys.Shift);
        }

        public void CtrlSelect()
        {
            // The same click as ShiftSelect, but with Control held down.
            User.Click(ArtOfTest.WebAii.Core.MouseClickType.LeftClick, 0, 0, ArtOfTest.Common.OffsetReference.AbsoluteCenter, ArtOfTest.Common.ActionPointUnitType.Pixel, System.Windows.Forms.Keys.Control);
        }
    }
}
