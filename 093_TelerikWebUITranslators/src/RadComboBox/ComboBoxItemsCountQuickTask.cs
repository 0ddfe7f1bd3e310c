using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    /// <summary>
    /// This Quick task will create a new ComboBoxItemsCountVerificationDescriptor
    /// for the specified target element by initializing the verification descriptor with
    /// all the properties provided by the currentElement.
    /// </summary>
    public class ComboBoxItemsCountQuickTask : RadControlQuickTask
    {
        private int count = 0;

        protected override string DisplayMessage
        {
            get { return string.Format("items count is '{0}'.", this.count.ToString()); }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);

            RadComboBoxHtmlControl combobox = this.ControlElement.As<RadComboBoxHtmlControl>();
            // The item count is captured when the task is initialized, not when it is run, so
            // later changes to the list are not seen.
            this.count = combobox.Items.Count;

            // Always offered, including when the count is zero.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ComboBoxItemsCountVerificationDescriptor(this.ControlElement, this.count);
        }
    }
}
