/*
 * Builds a quick task that captures whether a grid table's filter item is visible and turns it
 * into a verification step expecting that same visibility. Initialize always succeeds and must run
 * before DisplayMessage or GetTask.
 */
namespace Telerik.Web.UI.Translators.RadGrid
{
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

    public class TableFilterItemVisibleQuickTask : RadControlQuickTask
    {
        private bool isFilterItemVisible;

        protected override string DisplayMessage
        {
            get
            {
                // An empty string for the visible case makes the message read either 'filter item
                // is visible.' or 'filter item is not visible.'.
                return string.Format("filter item is {0}visible.", isFilterItemVisible ? string.Empty : "not ");
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadGridTable");
            // Reads the table through ControlElement instead of the passed element, after the base
            // Initialize call above.
            RadGridTableViewHtmlControl table = ControlElement.As<RadGridTableViewHtmlControl>();
            isFilterItemVisible = table.IsFilterItemVisible;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new TableFilterItemVisibleVerificationDescriptor(ControlElement, isFilterItemVisible);
        }
    }
}
