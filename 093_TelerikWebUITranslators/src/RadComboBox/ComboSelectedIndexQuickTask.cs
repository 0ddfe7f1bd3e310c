/*
 * Quick task that reads a combo box's selected index in Initialize. GetTask later builds a
 * selected-index verification from that stored index.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    public class ComboSelectedIndexQuickTask : RadControlQuickTask
    {
        #region Fields
        private int index;
        #endregion

        #region Properties
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("selected item index is '{0}'", this.index);
            }
        }
        #endregion

        #region Methods
        public override AutomationDescriptor GetTask()
        {
            return new ComboBoxSelectedIndexVerificationDescriptor(this.ControlElement, this.index);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);

            RadComboBoxHtmlControl combo = currentElement.As<RadComboBoxHtmlControl>();

            this.index = combo.SelectedIndex;

            // A SelectedIndex of -1 or lower means no selection, so Initialize returns false.
            // Index 0, the first item, still returns true.
            return this.index > -1;
        }
        #endregion
    }
}
