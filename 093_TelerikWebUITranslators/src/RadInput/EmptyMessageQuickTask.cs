/*
 * Quick task that copies an input control's empty message in Initialize. GetTask then builds an
 * empty-message verification from that stored text.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadInput
{
    public class EmptyMessageQuickTask : RadControlQuickTask
    {
        private string emptyMessage;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("empty message is '{0}'.", emptyMessage);
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);

            RadInputHtmlControl radInput = currentElement.As<RadInputHtmlControl>();

            emptyMessage = radInput.EmptyMessage;

            // Returns false when the empty message is null or empty, so initialization fails for
            // inputs that define none.
            return !string.IsNullOrEmpty(emptyMessage);
        }

        public override AutomationDescriptor GetTask()
        {
            return new EmptyMessageVerificationDescriptor(ControlElement, emptyMessage);
        }
    }
}
