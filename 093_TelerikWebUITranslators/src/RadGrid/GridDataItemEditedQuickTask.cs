/*
 * Builds a quick task that captures a grid data item's index and whether the item is in edit mode.
 * GetTask turns these into a state verification step of type Edited that expects the same state.
 * Initialize always succeeds and must run before DisplayMessage or GetTask.
 */
namespace Telerik.Web.UI.Translators.RadGrid
{
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

    public class GridDataItemEditedQuickTask : RadControlQuickTask
    {
        private int index;
        private bool edited;

        protected override string DisplayMessage
        {
            get
            {
                // For example, index 3 not in edit mode reads: item '3' is not in edit mode.
                return string.Format("item '{0}' {1} in edit mode.", index, edited ? "is" : "is not");
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadGridDataItem");
            RadGridDataItemHtmlControl gridDataItem = currentElement.As<RadGridDataItemHtmlControl>();
            index = gridDataItem.ItemIndex;
            edited = gridDataItem.Edited;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new GridDataItemStateVerificationDescriptor(ControlElement, index, GridDataItemStateType.Edited, edited);
        }
    }
}
