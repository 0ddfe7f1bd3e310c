/*
 * Builds a detail-tables-count verification only for grids that have detail tables. Initialize
 * reads the grid's DetailTablesCount and reports success only when the count is above zero.
 * GetTask then builds a count verification step that expects that captured count.
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    public class DetailTablesCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("detail tables count is '{0}'.", count);
            }
        }

        public override bool Initialize(Element currentElement)
        {
            // Unlike the other grid quick tasks here, this one passes no target key to the base.
            base.Initialize(currentElement);
            RadGridHtmlControl grid = currentElement.As<RadGridHtmlControl>();
            count = grid.DetailTablesCount;

            return count > 0;
        }

        public override AutomationDescriptor GetTask()
        {
            return new DetailTablesCountVerificationDescriptor(ControlElement, count);
        }
    }
}
