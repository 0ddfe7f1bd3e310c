/*
 * Automates a combo box: it reads its text, opens the drop-down and selects items by index or
 * text. Text comes from the editable text box when IsEditable is true, and from the content
 * presenter otherwise. Items are collected from the drop-down popup's scroll viewer and cached
 * until AssignReference clears them. Because items are found only when the popup holds content,
 * both SelectItem paths toggle the drop-down first by default and then require a non-empty item
 * list. ToggleDropDown clicks the drop-down button, or the first Path inside it, then refreshes
 * the application's visual trees so the popup contents can be found.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ArtOfTest.Common.UnitTesting;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using Point = System.Drawing.Point;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using Popup = ArtOfTest.WebAii.Controls.Xaml.Wpf.Popup;
using TextBox = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBox;
using ToggleButton = ArtOfTest.WebAii.Controls.Xaml.Wpf.ToggleButton;
using ItemsPresenter = ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsPresenter;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
using Selector = ArtOfTest.WebAii.Controls.Xaml.Wpf.Selector;
using IFrameworkElement = ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadComboBox : Selector , IRadComboBox
    {
        /// <summary>
        /// Null means not yet collected; AssignReference resets it.
        /// </summary>
        private IList<IRadComboBoxItem> itemElements;

        public RadComboBox()
            : base()
        {
        }

        public override string Text
        {
            get
            {
                // The editable text box and the content presenter are mutually exclusive: each is
                // returned as null in the opposite mode.
                if (IsEditable)
                {
                    return EditableTextBoxElement.CastAs<TextBox>().Text;
                }

                var textBlock = ContentPresenterElement;

                if (textBlock == null)
                {
                    return string.Empty;
                }

                return textBlock.Text;
            }
        }

        public IList<IRadComboBoxItem> ItemElements
        {
            get
            {
                // An empty list is cached before the checks below. If the popup, its first child
                // or the scroll viewer is missing or has no children, that empty list is what
                // later reads return until AssignReference resets it.
                if (itemElements == null)
                {
                    itemElements = new List<IRadComboBoxItem>();

                    Popup popUp = DropDownPopup;
                    if (popUp == null || popUp.Children.Count <= 0)
                    {
                        return itemElements;
                    }
                    var child = popUp.Children[0];
                    if (child == null || child.Children.Count <= 0)
                    {
                        return itemElements;
                    }
                    var scrollViewer = DropDownScrollViewer;
                    if (scrollViewer == null || scrollViewer.Children.Count <= 0)
                    {
                        return itemElements;
                    }
                    ItemsPresenter present = scrollViewer.Find.ByType<ItemsPresenter>();
                    FindStrategy prevStrategy = present.Find.Strategy;
                    // Switches the presenter to live traversal so the item panel is searched in
                    // the current tree; the previous strategy is restored after the items are
                    // gathered.
                    present.Find.Strategy = FindStrategy.LiveTraversal;
                    var stackPanel = present.Find.ByType<StackPanel>();
                    // Items come from a StackPanel when one is present, otherwise from a
                    // VirtualizingStackPanel. In both cases only the panel's current children are
                    // listed.
                    if (stackPanel != null)
                    {
                        foreach (var item in stackPanel.Children)
                        {
                            itemElements.Add(item.CastAs<RadComboBoxItem>());
                        }
                    }
                    else
                    {
                        var panel = scrollViewer.Find.ByType<ItemsPresenter>().Find.ByType<VirtualizingStackPanel>();
                        if (panel != null)
                        {
                            foreach (var item in panel.Children)
                            {
                                itemElements.Add(item.CastAs<RadComboBoxItem>());
                            }
                        }
                    }
                    // Restores the presenter's strategy so later lookups on it behave as before.
                    present.Find.Strategy = prevStrategy;
                }
                return itemElements;
            }
        }

        /// <summary>
        /// Static descriptor for the IsEditable property, which decides the text source and whether
        /// typing is allowed.
        /// </summary>
        private static AutomationProperty isEditableProperty = new AutomationProperty("IsEditable", typeof(bool));

        public bool IsEditable
        {
            get
            {
                return (bool) this.GetProperty(isEditableProperty);
            }
        }

        private static AutomationProperty isReadOnlyProperty = new AutomationProperty("IsReadOnly", typeof(bool));

        public bool IsReadOnly
        {
            get
            {
                return (bool)this.GetProperty(isReadOnlyProperty);
            }
        }

        public FrameworkElement EditableTextBoxElement
        {
            get
            {
                // Returns null in non-editable mode; TypeText uses that null to reject typing.
                if (!this.IsEditable)
                {
                    return null;
                }

                return this.Find.ByName("PART_EditableTextBox");
            }
        }

        [Obsolete("The property is deprecated. Please use .EditableTextBoxElement instead.")]
        public PickerTextBox EditableTextBox
        {
            get
            {
                if (!IsEditable)
                {
                    return null;
                }

                return this.Find.ByName<PickerTextBox>("PART_EditableTextBox");
            }
        }

        public ContentPresenter ContentPresenterElement
        {
            get
            {
                if (!IsEditable)
                {
                    // The content presenter exists only in non-editable mode; editable mode
                    // returns null and Text reads the text box instead.
                    return this.Find.ByName<ContentPresenter>("Content");
                }
                return null;
            }
        }

        public bool IsDropDownOpen
        {
            get 
            {
                Popup popup = this.DropDownPopup;
                // A missing popup counts as closed.
                return popup != null && popup.IsOpen;
            }
        }

        public Popup DropDownPopup
        {
            get
            {
                var popups = this.Find.AllByType<Popup>();
                // With exactly two popups under the control the second is used; with any other
                // count, the first.
                return popups.Count == 2 ? popups[1] : popups[0];
            }
        }

        public IRadButton ClearButton
        {
            get
            {
                // The clear button is searched inside the drop-down popup rather than on the
                // control.
                return this.DropDownPopup.Find.ByName<RadButton>("PART_ClearButton");
            }
        }

        public FrameworkElement DropDownButton
        {
            get
            {
                return XamlControlHelper.FindElementByName(this, "PART_DropDownButton");
            }
        }

        private ScrollViewer DropDownScrollViewer
        {
            get
            {
                var popUp = this.DropDownPopup;
                if (popUp != null)
                {
                    // Found by name inside the popup; when there is no popup the scroll viewer is
                    // null.
                    return XamlControlHelper.FindElementByName(popUp, "PART_ScrollViewer").CastAs<ScrollViewer>();
                }
                return null;
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Clears the item cache so the next ItemElements read collects items under the new
            // reference.
            itemElements = null;
        }

        public void TypeText(string text)
        {
            // A non-editable combo box has no editable text box, so typing is refused with
            // ArgumentException. Each EditableTextBoxElement read performs a fresh find.
            if (EditableTextBoxElement == null)
            {
                throw new ArgumentException("ComboBox is not Editable, you can't enter text!");
            }
            EditableTextBoxElement.User.TypeText(text, 10, false);
        }

        public void SelectItem(int itemIndex)
        {
            // Opens the drop-down by default.
            this.SelectItem(itemIndex, true);
        }

        public void SelectItem(int itemIndex, bool openDropDown)
        {
            // The order matters: toggle and refresh first, so that VerifyItemsAreLoaded sees the
            // popup's items, then throw if none were found.
            this.ToggleDropDownIfRequested(openDropDown);
            this.VerifyItemsAreLoaded();
            // Checks only the upper bound. With 3 items, index 3 throws an ArgumentException
            // reporting 3 items found.
            if (ItemElements.Count <= itemIndex)
            {
                throw new ArgumentException(string.Format(
                    "Unable to find item with index '{0}' to select! Found '{1}' items.",
                    itemIndex, ItemElements.Count));
            }
            // EnsureClickable runs before the click so that the item the click targets is ready to
            // receive it.
            ItemElements[itemIndex].CastAs<RadComboBoxItem>().EnsureClickable();
            ItemElements[itemIndex].Select();
            // Refresh after the click so that Text and the selection reflect the chosen item.
            this.Refresh();
        }

        public void SelectItem(string itemText)
        {
            this.SelectItem(itemText, true);
        }

        public void SelectItem(string itemText, bool openDropDown)
        {
            this.ToggleDropDownIfRequested(openDropDown);
            this.VerifyItemsAreLoaded();
            var found = false;
            foreach (RadComboBoxItem item in ItemElements)
            {
                // Only the first item whose text exactly equals itemText (case-sensitive) is
                // selected; later duplicates are ignored.
                if (item.Text.Equals(itemText))
                {
                    item.EnsureClickable();
                    item.Select();
                    this.Refresh();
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

        public void ToggleDropDown()
        {
            // Refresh before looking up the button so its Path children come from the current
            // tree.
            this.Refresh();
            IList<FrameworkElement> childElements = this.DropDownButton.Find.AllByType("Path");

            // If the button has no Path descendants the button itself is clicked; otherwise the
            // first Path found is clicked.
            if (childElements.Count == 0)
            {
                this.DropDownButton.User.Click();
            }
            else
            {
                childElements[0].User.Click();
            }
            this.WaitDropDownAnimation();

            // Refreshing the visual trees after toggling lets later finds see the popup's
            // contents.
            this.Application.RefreshVisualTrees();
        }

        public void WaitDropDownAnimation()
        {
            // Passes 500 as the default millisecond value.
            this.WaitDropDownAnimation(500);
        }

        public void WaitDropDownAnimation(int millis)
        {
        }

        public void DropDownMouseWheelScroll(int delta, MouseWheelTurnDirection direction)
        {
            // Hovers over the centre of the scroll viewer's screen rectangle before turning the
            // wheel, so the wheel input goes to the item list. This needs a popup, because the
            // scroll viewer is null without one.
            Point mouseCoords = UserInteractionHelper.GetCenterPoint(this.DropDownScrollViewer.GetScreenRectangle());
            this.Application.Desktop.Mouse.HoverOver(mouseCoords);
            this.Application.Desktop.Mouse.TurnWheel(delta, direction);
        }

        private void ToggleDropDownIfRequested(bool openDropDown)
        {
            if (openDropDown)
            {
                this.ToggleDropDown();
            }
            // Refresh runs whether or not the drop-down was toggled.
            this.Refresh();
        }

        private void VerifyItemsAreLoaded()
        {
            // An empty item list throws. The message tells the caller to open the drop-down first,
            // since items are collected from the popup.
            if (ItemElements.Count == 0)
            {
                throw new ArgumentException(
                    "ComboBox contains no items to search in and select! Please make sure the test case opens the drop down first.");
            }
        }
    }
}
