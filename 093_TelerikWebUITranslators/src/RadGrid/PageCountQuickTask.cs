/*
 * Captures a RadGrid table view's page count and turns it into a PageCountVerificationDescriptor
 * expecting that count.
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    public class PageCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("page count is '{0}'.", this.count); }
        }

        /// <summary>
        /// Passes "RadGridTable" to base.Initialize and reads PageCount from currentElement wrapped
        /// as RadGridTableViewHtmlControl. It always returns true, whatever the count.
        /// </summary>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadGridTable");
            RadGridTableViewHtmlControl tableControl = currentElement.As<RadGridTableViewHtmlControl>();
            count = tableControl.PageCount;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new PageCountVerificationDescriptor(ControlElement, this.count);
        }
    }
}
