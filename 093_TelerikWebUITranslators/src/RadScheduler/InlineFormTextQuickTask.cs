/*
 * Captures the text of a RadScheduler's inline edit form and turns it into an
 * InlineEditFormTextVerificationDescriptor expecting that text.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.Web.UI.Translators;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    public class InlineFormTextQuickTask : RadControlQuickTask
    {
        private string text;

        protected override string DisplayMessage
        {
            get { return string.Format("inline form text is '{0}'", this.text); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new InlineEditFormTextVerificationDescriptor(ControlElement, text);
        }

        /// <summary>
        /// Returns false, with text left unset, when the advanced form is shown or the inline form
        /// is hidden. Only when the inline form is open and the advanced form is not does it read
        /// InlineFormText and return true.
        /// </summary>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadSchedulerHtmlControl reg = currentElement.As<RadSchedulerHtmlControl>();

            if (reg.AdvancedFormVisible || !reg.InlineFormVisible)
            {
                return false;
            }

            text = reg.InlineFormText;
            return true;
        }
    }
}
