/*
 * Offers a quick check of whether a combo box item is selected. Initialize reads the item's text
 * and selection state once from the element, and both DisplayMessage and GetTask reuse those
 * captured values, so Initialize must run before either of them.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using System.Globalization;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    /// <summary>
    /// Quick Task Class for ItemSelected.
    /// </summary>
    public class ItemSelectedQuickTask
    : RadControlQuickTask
    {
        #region Private

        private string itemText;
        private bool isSelected;

        #endregion

        #region Protected

        /// <summary>
        /// Displayed message.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // For an item with text "Apple" that is not selected, this reads "item with text
                // 'Apple' is not selected". When the item is selected, the empty string drops the
                // "not ".
                return string.Format(CultureInfo.CurrentCulture, "item with text '{0}' is {1}",
                  this.itemText, (this.isSelected ? string.Empty : "not ") + "selected");
            }
        }

        /// <summary>
        /// The task.
        /// </summary>
        /// <returns>The verification descriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The captured selection state becomes the expected value, so the check expects the
            // state the item had when the task was initialized.
            return new ComboBoxItemStateVerificationDescriptor(ControlElement,
              this.itemText, ComboBoxItemState.Selected, isSelected);
        }
        #endregion

        #region Public

        /// <summary>
        /// Initialize.
        /// </summary>
        /// <param name="currentElement">The combo box item element.</param>
        /// <returns>Always true.</returns>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadComboBoxItem");
            RadComboBoxItemHtmlControl item = currentElement.As<RadComboBoxItemHtmlControl>();
            // The state is read here, so a later change on the page does not change the message or
            // the built descriptor.
            isSelected = item.Selected;
            itemText = item.Text;
            return true;
        }
        #endregion
    }
}
