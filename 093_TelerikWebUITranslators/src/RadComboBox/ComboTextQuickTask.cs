using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    /// <summary>
    /// This Quick task will create a new ComboBoxTextIsOrIsNotVerificationDescriptor
    /// for the specified target element by initializing the verification descriptor with
    /// all the properties provided by the currentElement.
    /// </summary>
    public class ComboTextQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Filled by Initialize, and then used both in the display message and in the new
        /// descriptor.
        /// </summary>
        private string comboText=null;
        protected override string DisplayMessage
        {
            get { return string.Format("text is '{0}'", comboText); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ComboBoxTextIsOrIsNotVerificationDescriptor(this.ControlElement,comboText);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadComboBoxHtmlControl current = currentElement.As<RadComboBoxHtmlControl>();
            comboText = current.Text;

            // Returning false when the text is null or empty hides this quick task for a combo
            // that has no text.
            return !string.IsNullOrEmpty(comboText);
        }
    }
}
