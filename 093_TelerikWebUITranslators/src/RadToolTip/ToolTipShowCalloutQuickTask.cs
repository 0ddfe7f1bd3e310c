/*
 * Offers a quick check of whether a tooltip shows its callout. Initialize reads ShowCallout from
 * the control. DisplayMessage renders it as " callout is shown." or " callout is not shown.".
 * GetTask builds a ToolTipShowCalloutVerificationDescriptor that expects the captured flag.
 */
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolTip{
    public class ToolTipShowCalloutQuickTask : RadControlQuickTask
    {
        private bool showCallout;

        protected override string DisplayMessage
        {
            get { return string.Format(" callout {0} shown.", (this.showCallout) ? "is" : "is not"); }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadToolTipHtmlControl currentRadToolTip = currentElement.As<RadToolTipHtmlControl>();
            this.showCallout = currentRadToolTip.ShowCallout;
            // Returns true for every tooltip element, whatever its callout setting.
            return true;
        }
        public override AutomationDescriptor GetTask()
        {
            return new ToolTipShowCalloutVerificationDescriptor(this.ControlElement, this.showCallout);
        }
    }
}
