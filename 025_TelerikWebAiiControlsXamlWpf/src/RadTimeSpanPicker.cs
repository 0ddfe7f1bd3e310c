/*
 * Drives a time span picker: reads its text, nullable Value and culture, opens and closes its
 * drop-down, and selects items in the list boxes of the drop-down's components. Whether the
 * drop-down is open is judged from the visibility of the DropDownPopupContent presenter, and each
 * lookup of it refreshes the application's visual trees first. The Components list is cached in a
 * field until AssignReference clears it. The button and selection methods first open the drop-down
 * through TogglePopup when it is closed. RadTimeSpanPickerComponent wraps one component and
 * forwards selection to its RadListBox.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Controls.Xaml;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using System.Linq;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadTimeSpanPicker : Control
    {
        /// <summary>
        /// The automation property is named Value and read as a nullable System.TimeSpan, so a
        /// picker with no value can report null.
        /// </summary>
        private static AutomationProperty selectedValueProperty = new AutomationProperty("Value", typeof(System.TimeSpan?));
        private static AutomationProperty cultureProperty = new AutomationProperty("Culture", typeof(string));

        private IList<RadTimeSpanPickerComponent> components;

        public RadTimeSpanPicker()
            : base()
        { }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Clearing the cache makes Components search the new element's drop-down on its next
            // read.
            this.components = null;
        }

        #region Properties

        /// <summary>
        /// Gets the text in the textbox
        /// </summary>
        public override string Text
        {
            get
            {
                // Text comes from the PART_TimeSpanInput watermark text box, not from an
                // automation property on the picker itself.
                return WatermarkTextBoxElement.CastAs<RadWatermarkTextBox>().Text;
            }
        }

        /// <summary>
        /// Gets the value represented by RadTimeSpanPicker
        /// </summary>
        public System.TimeSpan? Value
        {
            get
            {
                return (System.TimeSpan?)this.GetProperty(selectedValueProperty);
            }
        }

        ///<summary>
        /// Gets the current culture of RadTimeSpanPicker.
        /// </summary>
        public string Culture
        {
            get
            {
                return (string)this.GetProperty(cultureProperty);
            }
        }

        /// <summary>
        /// Gets whether the DropDown is Open.
        /// </summary>
        public bool IsDropDownOpen
        {
            get
            {
                FrameworkElement popup = DropDownContent;
                // Reads as closed when the content presenter is missing or not visible, and as
                // open only when it exists and IsVisible is true.
                return (popup != null && popup.IsVisible);
            }
        }

        /// <summary>
        /// Gets the RadWatermarkTextBox that is under the RadTimeSpanPicker
        /// </summary>
        public IRadWatermarkTextBox WatermarkTextBoxElement
        {
            get
            {
                return Find.ByName<RadWatermarkTextBox>("PART_TimeSpanInput");
            }
        }

        private ContentPresenter DropDownContent
        {
            get
            {
                // Refreshing before every lookup lets each call see the current popup content;
                // IsDropDownOpen, the two button getters and Components each pay for this refresh
                // on every read.
                Application.RefreshVisualTrees();
                return this.Find.ByName<ContentPresenter>("DropDownPopupContent");
            }
        }

        private RadDropDownButton DropDownButton
        {
            get
            {
                return Find.ByName<RadDropDownButton>("PART_DropDownButton");
            }
        }

        public RadButton CloseButton
        {
            get
            {
                // Each read refreshes twice, once in IsDropDownOpen and once in DropDownContent;
                // when the drop-down is closed it throws ArgumentNullException instead of
                // returning null.
                if (IsDropDownOpen)
                {
                    return DropDownContent.Find.ByName<RadButton>("PART_Close");
                }

                throw new ArgumentNullException("The Close button cannot be located as the DropDown is not opened");
            }
        }

        public RadButton ClearButton
        {
            get
            {
                if (IsDropDownOpen)
                {
                    return DropDownContent.Find.ByName<RadButton>("PART_Clear");
                }

                throw new ArgumentNullException("The Clear button cannot be located as the DropDown is not opened");
            }
        }

        public IList<RadTimeSpanPickerComponent> Components
        {
            get
            {
                // Filled once with every RadTimeSpanPickerComponent under the drop-down content,
                // and the new empty List is replaced at once by the search result. If first read
                // while the drop-down is closed, whatever that search finds stays cached until
                // AssignReference resets it.
                if (components == null)
                {
                    components = new List<RadTimeSpanPickerComponent>();
                    DropDownContent.Refresh();
                    components = DropDownContent.Find.AllByType<RadTimeSpanPickerComponent>();
                }

                return components;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Toggle the TimeSpanPicker Popup (Open/Close)
        /// </summary>
        public void TogglePopup()
        {
            // Click, then refresh the picker and the popup content, then wait for the drop-down
            // button to stop moving, so that later reads see the drop-down after its change has
            // settled.
            DropDownButton.User.Click();
            Refresh();
            DropDownContent.Refresh();
            DropDownButton.Wait.ForNoMotion(200, 100, 10000);
        }

        public void ClickClearButton()
        {
            // Toggles only when the drop-down is closed, so the Clear button can be located;
            // calling this while the drop-down is open never toggles it shut first.
            if (!IsDropDownOpen)
                TogglePopup();

            ClearButton.User.Click();
            Refresh();
        }

        public void ClickCloseButton()
        {
            if (!IsDropDownOpen)
                TogglePopup();

            CloseButton.User.Click();
            Refresh();
        }

        public RadTimeSpanPickerComponent GetTimeSpanPickerComponent(string header)
        {
            // Takes the first component whose Header equals header exactly; when none matches, it
            // throws ArgumentNullException with the header in its message.
            RadTimeSpanPickerComponent component = Components.FirstOrDefault(c => c.Header == header);

            if (component == null)
            {
                throw new ArgumentNullException(string.Format("Cannot find component with header {0}", header));
            }

            return component;
        }

        public RadTimeSpanPickerComponent GetTimeSpanPickerComponent(int index)
        {
            // Indexes the cached list directly, so an out-of-range index throws from the list
            // indexer rather than with a descriptive message.
            return Components[index];
        }

        public void SelectItemInTimeSpanComponent(string componentHeader, string itemText)
        {
            // Uses the same open-if-closed step as the button methods, then looks up the component
            // by header and forwards the item text.
            if (!IsDropDownOpen)
                TogglePopup();

            GetTimeSpanPickerComponent(componentHeader).SelectItem(itemText);
        }

        /// <summary>
        /// The modifier reaches the component's list box unchanged, for selections made with a
        /// modifier key held.
        /// </summary>
        public void SelectItemInTimeSpanComponent(string componentHeader, string itemText, ListBoxSelectionModifierKey modifier)
        {
            if (!IsDropDownOpen)
                TogglePopup();

            GetTimeSpanPickerComponent(componentHeader).SelectItem(itemText, modifier);
        }

        /// <summary>
        /// Opens the drop-down first when it is closed, so merely checking a selection can change
        /// the picker's open state.
        /// </summary>
        public bool IsItemInComponentSelected(string componentHeader, string itemText)
        {
            if (!IsDropDownOpen)
                TogglePopup();

            return GetTimeSpanPickerComponent(componentHeader).IsItemSelected(itemText);
        }

        #endregion

    }

    /// <summary>
    /// Wraps one component of the drop-down: its Header is the text of the TextBlock found inside
    /// it, and its items live in the RadListBox found inside it, to which every SelectItem overload
    /// forwards.
    /// </summary>
    public class RadTimeSpanPickerComponent : Control
    {

        public RadTimeSpanPickerComponent()
            : base()
        { }

        public string Header
        {
            get
            {
                return this.Find.ByType<TextBlock>().Text;
            }
        }

        public RadListBox ItemsHolder
        {
            get
            {
                return this.Find.ByType<RadListBox>();
            }
        }

        public void SelectItem(string itemText)
        {
            ItemsHolder.SelectItem(itemText);
        }

        public void SelectItem(int index)
        {
            ItemsHolder.SelectItem(index);
        }

        public void SelectItem(string itemText, Telerik.WebAii.Controls.Xaml.ListBoxSelectionModifierKey modifier)
        {
            ItemsHolder.SelectItem(itemText, modifier);
        }

        public bool IsItemSelected(string itemText)
        {
            // Takes the first item whose Text equals itemText exactly; with no match the item is
            // null, and the IsSelected read throws rather than returning false.
            IRadListBoxItem item = ItemsHolder.Items.FirstOrDefault(i => i.Text == itemText);
            return item.IsSelected;
        }
    }
}
