/*
 * Offers a quick task that records whether a tab strip has an associated MultiPage and builds a
 * HasMultiPageVerificationDescriptor that expects that value.
 */
namespace Telerik.Web.UI.Translators.RadTabStrip
{
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

    public class HasMultiPageQuickTask : RadControlQuickTask
    {
        private bool isEnabled;

        protected override string DisplayMessage
        {
            // False inserts "not ", giving "MultiPage is not associated "; true gives "MultiPage
            // is associated ".
            get { return string.Format("MultiPage is {0}associated ", this.isEnabled ? string.Empty : "not "); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new HasMultiPageVerificationDescriptor(this.ControlElement, this.isEnabled);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);

            var tabStrip = currentElement.As<RadTabStripHtmlControl>();
            this.isEnabled = tabStrip.HasMultiPage;

            // Always true, so the task is offered whatever the state.
            return true;
        }
    }
}
