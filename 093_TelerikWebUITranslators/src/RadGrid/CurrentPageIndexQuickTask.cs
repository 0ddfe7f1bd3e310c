/*
 * Offers a quick verification of a grid table's current page index: Initialize reads the index
 * from the element, DisplayMessage shows it, and GetTask turns it into a descriptor that checks
 * that index.
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadGrid
{
    public class CurrentPageIndexQuickTask : Common.RadControlQuickTask
    {
        #region Private Members

        private int pageIndex;

        #endregion

        protected override string DisplayMessage
        {
            get { return string.Format("current page index is '{0}'.", pageIndex); }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadGridTable");
            RadGridTableViewHtmlControl gridTable = currentElement.As<RadGridTableViewHtmlControl>();
            pageIndex = gridTable.CurrentPageIndex;
            // An index of -1 makes Initialize return false, so no task is offered; an index of 2
            // gives the message "current page index is '2'."
            return pageIndex != -1;
        }

        public override AutomationDescriptor GetTask()
        {
            return new CurrentPageIndexVerificationDescriptor(ControlElement, pageIndex);
        }
    }
}
