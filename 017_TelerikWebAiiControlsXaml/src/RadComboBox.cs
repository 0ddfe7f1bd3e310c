/*
 * Wraps a combo box in a Silverlight visual tree so tests can read its text, open the drop down
 * and pick items. IsEditable and IsReadOnly are read from the live control through automation
 * properties. Drop-down items are found by walking from the popup through the scroll viewer and
 * items presenter to the panel that holds them. That item list is built once and stays cached,
 * even when empty, until AssignReference resets it. The selection methods optionally toggle the
 * drop down, require a non-empty item list, click the matching item and then refresh.
 */
using System;
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using Silverlight = ArtOfTest.WebAii.Silverlight;
namespace Telerik.WebAii.Controls.Xaml
{
    public partial class RadComboBox : Silverlight.UI.Selector, IRadComboBox
    {
        #region Automation Properties

        /// <summary>
        /// Read by IsEditable; the name must match the property on the live control, and the value
        /// is cast to bool.
        /// </summary>
        private static Silverlight.AutomationProperty isEditableProperty = new Silverlight.AutomationProperty("IsEditable", typeof(bool));

        /// <summary>
        /// Read by IsReadOnly in the same way as the editable flag.
        /// </summary>
        private static Silverlight.AutomationProperty isReadOnlyProperty = new Silverlight.AutomationProperty("IsReadOnly", typeof(bool));

        #endregion

        #region Constructor

        public RadComboBox()
            : base()
        { }

        #endregion

        #region Overriden Properties

        public override string Text
        {
            get
            {
                // Editable boxes report what is in their text box; otherwise the Content
                // presenter's text is used, or an empty string when no presenter is found.
                if (IsEditable)
                {
                    return EditableTextBoxElement.CastAs<Silverlight.UI.TextBox>().Text;
                }
                Silverlight.UI.ContentPresenter contentPresenter = ContentPresenterElement;
                if (contentPresenter != null)
                {
                    return contentPresenter.Text;
                }
                return string.Empty;
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Cache behind ItemElements; null means not built yet, and AssignReference sets it back to
        /// null.
        /// </summary>
        private IList<IRadComboBoxItem> itemElements;
        /// <summary>
        /// The itemElements field was renamed to ItemElements. Please use this public property instead!
        /// </summary>
        public IList<IRadComboBoxItem> ItemElements
        {
            get
            {
                // Only a null cache triggers the walk, so a list built while the drop down was
                // closed stays empty until the field is reset.
                if (itemElements == null)
                {
                    itemElements = new List<IRadComboBoxItem>();

                    // Each level that is null or has no children ends the walk and leaves the list
                    // empty instead of throwing.
                    Silverlight.UI.Popup popup = DropDownPopup;
                    if (popup != null)
                    {
                        if (popup.Children.Count > 0)
                        {
                            Silverlight.FrameworkElement popupHostBorder = popup.Children[0];
                            if (popupHostBorder != null)
                            {
                                if (popupHostBorder.Children.Count > 0)
                                {
                                    // The host border is only checked for children; the scroll
                                    // viewer itself is looked up again by name from the popup.
                                    Silverlight.FrameworkElement scroller = DropDownScrollViewer;
                                    if (scroller != null)
                                    {
                                        if (scroller.Children.Count > 0)
                                        {
                                            Silverlight.UI.ItemsPresenter itemsPresenter = scroller.Find.ByType<Silverlight.UI.ItemsPresenter>();
                                            // The presenter's find strategy is saved and switched
                                            // to depth-first visual tree search so the panel can
                                            // be found at any depth below it; it is put back once
                                            // the items are read.
                                            Silverlight.FindStrategy strategy = itemsPresenter.Find.Strategy;
                                            itemsPresenter.Find.Strategy = Silverlight.FindStrategy.VisualTreeDFS;
                                            Silverlight.UI.StackPanel sp = itemsPresenter.Find.ByType<Silverlight.UI.StackPanel>();
                                            if (sp != null)
                                            {
                                                // in .Net3.0 there is always a StackPanel beneath the ItemsPresenter
                                                foreach (Silverlight.FrameworkElement item in sp.Children)
                                                {
                                                    // Every child of the panel is wrapped as an item,
                                                    // whatever its kind.
                                                    itemElements.Add(item.CastAs<RadComboBoxItem>());
                                                }
                                            }
                                            else
                                            {
                                                // In .Net4.0 there is a VirtualStackPanel instead of the StackPanel
                                                Silverlight.UI.VirtualizingStackPanel vsp = scroller.Find.ByType<Silverlight.UI.ItemsPresenter>().Find.ByType<Silverlight.UI.VirtualizingStackPanel>();
                                                if (vsp != null)
                                                {
                                                    foreach (Silverlight.FrameworkElement item in vsp.Children)
                                                    {
                                                        itemElements.Add(item.CastAs<RadComboBoxItem>());
                                                    }
                                                }
                                            }
                                            // Restores the caller's strategy so later searches on
                                            // this presenter behave as before.
                                            itemsPresenter.Find.Strategy = strategy;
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
        /// Separate cache for the Items list, filled and reset independently of itemElements.
        /// </summary>
        private IList<RadComboBoxItem> items;
        /// <summary>
        /// Use .ItemElements instead.
        /// </summary>
        [Obsolete("The property is deprecated. Please use ItemElements instead.")]
        public IList<RadComboBoxItem> Items
        {
            // Same walk as ItemElements, but it fills a list typed as the concrete item class, so
            // the two lists can differ if they are first read at different times.
            get
            {
                if (items == null)
                {
                    items = new List<RadComboBoxItem>();

                    Silverlight.UI.Popup popup = DropDownPopup;
                    if (popup != null)
                    {
                        if (popup.Children.Count > 0)
                        {
                            Silverlight.FrameworkElement popupHostBorder = popup.Children[0];
                            if (popupHostBorder != null)
                            {
                                if (popupHostBorder.Children.Count > 0)
                                {
                                    Silverlight.FrameworkElement scroller = DropDownScrollViewer;
                                    if (scroller != null)
                                    {
                                        if (scroller.Children.Count > 0)
                                        {
                                            Silverlight.UI.ItemsPresenter itemsPresenter = scroller.Find.ByType<Silverlight.UI.ItemsPresenter>();
                                            Silverlight.FindStrategy strategy = itemsPresenter.Find.Strategy;
                                            itemsPresenter.Find.Strategy = Silverlight.FindStrategy.VisualTreeDFS;
                                            Silverlight.UI.StackPanel sp = itemsPresenter.Find.ByType<Silverlight.UI.StackPanel>();
                                            if (sp != null)
                                            {
                                                // in .Net3.0 there is always a StackPanel beneath the ItemsPresenter
                                                foreach (Silverlight.FrameworkElement item in sp.Children)
                                                {
                                                    items.Add(item.CastAs<RadComboBoxItem>());
                                                }
                                            }
                                            else
                                            {
                                                // In .Net4.0 there is a VirtualStackPanel instead of the StackPanel
                                                Silverlight.UI.VirtualizingStackPanel vsp = scroller.Find.ByType<Silverlight.UI.ItemsPresenter>().Find.ByType<Silverlight.UI.VirtualizingStackPanel>();
                                                if (vsp != null)
                                                {
                                                    foreach (Silverlight.FrameworkElement item in vsp.Children)
                                                    {
                                                        items.Add(item.CastAs<RadComboBoxItem>());
                                                    }
                                                }
                                            }
                                            itemsPresenter.Find.Strategy = strategy;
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

        public bool IsEditable
        {
            get
            {
                return (bool)GetProperty(isEditableProperty);
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return (bool)GetProperty(isReadOnlyProperty);
            }
        }

        /// <summary>
        /// Gets the editable TextBox element of the RadComboBox. Returns null, if the RadComboBox is not editable.
        /// </summary>
        public Silverlight.FrameworkElement EditableTextBoxElement
        {
            get
            {
                // Null for non-editable boxes; TypeText relies on that null to refuse typing.
                return IsEditable ? Find.ByName("PART_EditableTextBox") : null;
            }
        }

        [Obsolete("The property is deprecated. Please use .EditableTextBoxElement instead.")]
        public PickerTextBox EditableTextBox
        {
            get
            {
                if (!this.IsEditable)
                {
                    return null;
                }
                // Looks up the same named part as EditableTextBoxElement, typed as PickerTextBox.
                return this.Find.ByName<PickerTextBox>("PART_EditableTextBox");
            }
        }

        public Silverlight.UI.ContentPresenter ContentPresenterElement
        {
            get
            {
                // Only non-editable boxes show their selection in the presenter named Content;
                // editable ones return null, and Text uses the text box instead.
                if (!IsEditable)
                {
                    return this.Find.ByName<Silverlight.UI.ContentPresenter>("Content");
                }
                return null;
            }
        }

        public bool IsDropDownOpen
        {
            get
            {
                Silverlight.UI.Popup popup = this.DropDownPopup;
                // Counts as open only when a popup is found and it reports IsOpen.
                return popup != null && popup.IsOpen;
            }
        }

        public Silverlight.UI.Popup DropDownPopup
        {
            get
            {
                IList<Silverlight.UI.Popup> popups = this.Find.AllByType<Silverlight.UI.Popup>();
                // With exactly two popups in the control's tree the second is taken, otherwise the
                // first; for example, three popups give index 0.
                return popups.Count == 2 ? popups[1] : popups[0];
            }
        }

        /// <summary>
        /// Gets the clear Button element of the RadComboBox drop down.
        /// </summary>
        public IRadButton ClearButton
        {
            get
            {
                // The clear button is searched for inside the drop-down popup, not in the control
                // itself.
                return DropDownPopup.Find.ByName<RadButton>("PART_ClearButton");
            }
        }

        public Silverlight.FrameworkElement DropDownButton
        {
            get { return XamlControlHelper.FindElementByName(this, "PART_DropDownButton"); }
        }

        private Silverlight.UI.ScrollViewer DropDownScrollViewer
        {
            get
            {
                Silverlight.UI.Popup popup = DropDownPopup;
                if (popup != null)
                {
                    // Found by part name inside the popup and cast; null when no popup is found.
                    return XamlControlHelper.FindElementByName(popup, "PART_ScrollViewer").CastAs<Silverlight.UI.ScrollViewer>();
                }
                return null;
            }
        }

        #endregion

        #region Overriden Methods

        public override void AssignReference(Silverlight.AutomationReference reference)
        {
            // After binding to a new element, both caches are cleared so the next read walks the
            // new tree rather than returning the old element's items.
            base.AssignReference(reference);
            itemElements = null;
            items = null;
        }

        #endregion

        #region Interface Members

        public void TypeText(string text)
        {
            // Throws ArgumentException for non-editable boxes, because the text box element is
            // null then.
            if (this.EditableTextBoxElement == null)
            {
                throw new ArgumentException("ComboBox is not Editable, you can't enter text!");
            }
            EditableTextBoxElement.User.TypeText(text, 10, false);
        }

        public void SelectItem(int itemIndex)
        {
            // Passes true, so the drop-down button is clicked before the items are looked up.
            SelectItem(itemIndex, true);
        }

        public void SelectItem(int itemIndex, bool openDropDown)
        {
            // Refresh runs here whether or not the drop down was toggled.
            ToggleDropDownIfRequested(openDropDown);

            VerifyItemsAreLoaded();
            // The index must be below the count; for example, with 3 items index 3 throws. A
            // negative index passes this check, and the list indexer then throws
            // ArgumentOutOfRangeException.
            if (ItemElements.Count > itemIndex)
            {
                // The item is made clickable before Select clicks it.
                ItemElements[itemIndex].CastAs<RadComboBoxItem>().EnsureClickable();
                ItemElements[itemIndex].Select();
            }
            else
            {
                throw new ArgumentException(string.Format("Unable to find item with index '{0}' to select! Found '{1}' items.", itemIndex, ItemElements.Count));
            }

            // Refreshes so properties read after selection reflect the new state.
            Refresh();
        }

        public void SelectItem(string itemText)
        {
            SelectItem(itemText, true);
        }

        public void SelectItem(string itemText, bool openDropDown)
        {
            ToggleDropDownIfRequested(openDropDown);

            VerifyItemsAreLoaded();
            bool found = false;
            // The text compare is exact and case-sensitive; only the first matching item is
            // clicked, then the loop stops.
            foreach (RadComboBoxItem item in ItemElements)
            {
                if (item.Text.Equals(itemText))
                {
                    item.EnsureClickable();
                    item.Select();
                    Refresh();
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                // Thrown when no item matched, after the drop down has already been toggled if
                // that was requested.
                throw new ArgumentException(string.Format("Unable to find item with text '{0}' to select!", itemText));
            }
        }

        public void ToggleDropDown()
        {
            // Refreshes first so the search for the button's children sees the current template.
            Refresh();
            IList<Silverlight.FrameworkElement> paths = DropDownButton.Find.AllByType("Path");
            // when using the default style the drop down button contains a Path - we need to click on it
            if (paths.Count == 0)
            {
                // Templates whose button holds no Path get the click on the button itself;
                // otherwise the first Path found is clicked.
                DropDownButton.User.Click();
            }
            else
            {
                paths[0].User.Click();
            }

            // Waits until the popup stops moving, then refreshes the visual trees so later
            // searches see the popup's current content.
            WaitDropDownAnimation();

            Application.RefreshVisualTrees();
        }

        /// <summary>
        /// Waits 500 milliseconds for the DropDown animation to finish
        /// </summary>
        public void WaitDropDownAnimation()
        {
            WaitDropDownAnimation(500);
        }

        /// <summary>
        /// Waits the given milliseconds for the DropDown animation to finish
        /// </summary>
        /// <param name="millis"></param>
        public void WaitDropDownAnimation(int millis)
        {
            // The popup is looked up afresh on each call, and the wait is applied to it.
            this.DropDownPopup.Wait.ForNoMotion(millis);
        }

        public void DropDownMouseWheelScroll(int delta, MouseWheelTurnDirection direction)
        {
            // The pointer is placed at the centre of the drop-down scroll viewer before the wheel
            // turns, so the scroll reaches the list; the scroll viewer must be found for this to
            // work.
            System.Drawing.Point center = Silverlight.UserInteractionHelper.GetCenterPoint(DropDownScrollViewer.GetScreenRectangle());
            Application.Desktop.Mouse.HoverOver(center);
            Application.Desktop.Mouse.TurnWheel(delta, direction);
        }

        #endregion

        #region Private Methods

        private void ToggleDropDownIfRequested(bool openDropDown)
        {
            if (openDropDown)
            {
                // Only a true flag clicks the drop-down button.
                ToggleDropDown();
            }
            Refresh();
        }

        private void VerifyItemsAreLoaded()
        {
            // An empty list usually means the items were first collected while the drop down was
            // closed, so the message points to opening it first.
            if (this.ItemElements.Count == 0)
            {
                throw new ArgumentException("ComboBox contains no items to search in and select! Please make sure the test case opens the drop down first.");
            }
        }

        #endregion
    }
}
