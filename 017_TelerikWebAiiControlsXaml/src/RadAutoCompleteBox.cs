using System;
using System.Collections.Generic;
using System.Linq;

using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents the widget (RadAutoCompleteBox), that provides a list of suggestions drawn from a prepopulated collection, while the end-user types a key word.
    /// </summary>
    /// <inheritdocs />
    public class RadAutoCompleteBox : Control, IRadAutoCompleteBox
    {
        /// <summary>
        /// Both descriptors are static and shared by every instance; they name the properties read
        /// from the live control.
        /// </summary>
        private static AutomationProperty searchText = new AutomationProperty("SearchText", typeof(string));

        private static AutomationProperty itemsCount = new AutomationProperty("ItemsCount", typeof(int));
        
        /// <summary>
        /// Cached item list, filled on first read of Boxes and dropped when the wrapper is bound to
        /// another element.
        /// </summary>
        private IList<IRadAutoCompleteBoxItem> boxes;
        /// <summary>
        /// Initializes a new instance of the RadAutoCompleteBox class.
        /// </summary>
        public RadAutoCompleteBox()
        {
        }

        /// <inheritdocs />
        public override void AssignReference(AutomationReference reference)
        {
            // The cache belongs to the old element, so it is cleared after rebinding; otherwise
            // Boxes would return items of the previous control.
            base.AssignReference(reference);
            this.boxes = null;
        }

        /// <summary>
        /// Gets the text of the search box.
        /// </summary>
        /// <value>The search text.</value>
        public string SearchText
        {
            get
            {
                return (string)this.GetProperty(RadAutoCompleteBox.searchText);
            }
        }

        /// <summary>
        /// Gets all the items of the RadAutoCompleteBox control.
        /// </summary>
        /// <value>The boxes</value>
        public IList<IRadAutoCompleteBoxItem> Boxes
        {
            get
            {
                // Built once per binding; items added or removed in the UI afterwards are not seen
                // until the reference is reassigned.
                if (this.boxes == null)
                {
                    this.boxes = new List<IRadAutoCompleteBoxItem>();
                    // PART_Boxes is the template part that hosts the item boxes; without it the
                    // control cannot be read.
                    FrameworkElement suggesstionsPopup = Find.ByName<FrameworkElement>("PART_Boxes");

                    if (suggesstionsPopup == null)
                    {
                        throw new InvalidOperationException("Unable to find the AutoCompleteBoxesItemsControl holding the RadAutoCompleteBox items.");
                    }

                    suggesstionsPopup.Find.AllByType<RadAutoCompleteBoxItem>();

                    // Items are found by interface type and each is cast to the interface so
                    // callers get the shared item contract.
                    foreach (FrameworkElement foundAutoCompleteBox in suggesstionsPopup.Find.AllByType<IRadAutoCompleteBoxItem>())
                    {
                        this.boxes.Add(foundAutoCompleteBox.CastAs<IRadAutoCompleteBoxItem>());
                    }
                }

                return this.boxes;
            }
        }

        /// <summary>
        /// Gets the item count of the RadAutoCompleteBox.
        /// </summary>
        /// <value>The items count.</value>
        public int ItemsCount
        {
            get
            {
                // Counts the cached list, so it can lag behind the UI just as Boxes does.
                return this.Boxes.Count();
            }
        }

        /// <summary>
        /// Gets a value indicating whether is popup open].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [is pop up opened]; otherwise, <c>false</c>.
        /// </value>
        public bool IsPopUpOpened
        {
            get
            {
                // The popup is looked up each time, so the state is current, but a template
                // without PART_Popup makes this throw instead of returning false.
                var popup = ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.FindElementByName(this, "PART_Popup").CastAs<Popup>();
                if (popup != null)
                {
                    return popup.IsOpen;
                }

                throw new ArgumentException("The AutoCompleteBox's Popup({0}) was not found", "PART_Popup");
            }
        }
        
        /// <summary>
        /// Types the specified text in the RadAutoCompleteBox.
        /// </summary>
        /// <param name="text">The text.</param>
        public void TypeText(string text)
        {
            this.TypeText(text, false);
        }

        /// <summary>
        /// Types the specified text in the RadAutoCompleteBox.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="clickFirst">if set to <c>true</c> [click first].</param>
        public void TypeText(string text, bool clickFirst)
        {
            // Typing goes into the watermark box inside PART_Boxes, not into the control itself,
            // so the same template part is required here.
            FrameworkElement boxItems = ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.FindElementByName(this, "PART_Boxes").CastAs<FrameworkElement>();
            if (boxItems == null)
            {
                throw new InvalidOperationException("Unable to find the AutoCompleteBoxesItemsControl holding the RadAutoCompleteBox items.");
            }

            RadWatermarkTextBox watermarkTextBox = boxItems.Find.ByType<RadWatermarkTextBox>();
            if (clickFirst)
            {
                // The flag asks the typing helper to click the box before typing; 10 is the key
                // press time passed through unchanged.
                watermarkTextBox.User.TypeText(text,10,true);
            }
            else
            {
                watermarkTextBox.User.TypeText(text, 10, false);
            }
        }
    }
}
