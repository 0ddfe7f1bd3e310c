/*
 * Captures the text of a scheduler's open inline form and passes it to an
 * InlineEditFormTextVerificationDescriptor from GetTask; DisplayMessage quotes the same text.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
	public class InlineFormTextQuickTask : RadControlQuickTask
	{
        private String text;
        override protected string DisplayMessage
        {
            get
            {
                return String.Format("inline form text is '{0}'", text);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new InlineEditFormTextVerificationDescriptor(ControlElement, text);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadScheduler radScheduler = ControlElement.As<RadScheduler>();
            // Both checks matter. The text is read only when the inline form is showing and the
            // advanced form is not; otherwise text stays unset and false comes back.
            if (radScheduler.AdvancedFormVisible || !radScheduler.InlineFormVisible)
                return false;

            this.text = radScheduler.InlineFormText;
            return true;
        }
	}
}
