/*
 * Quick task that captures a grid data item's index and expanded state and turns them into an
 * expanded-state verification. Initialize binds the element under the RadGridDataItem name and
 * offers the task only when the item can expand.
 */
namespace Telerik.Web.UI.Translators.RadGrid
{
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    public class GridDataItemExpandedQuickTask : RadControlQuickTask
    {
        int index;
        bool stateValue;

        protected override string DisplayMessage
        {
            get
            {
                // For example, a collapsed item at index 3 reads: item '3' is collapsed.
                return string.Format("item '{0}' is {1}.", 
                    index, stateValue ? "expanded" : "collapsed");
            }
        }

        public override bool Initialize(ArtOfTest.WebAii.ObjectModel.Element currentElement)
        {
            base.Initialize(currentElement, "RadGridDataItem");

            RadGridDataItemHtmlControl item =
                currentElement.As<RadGridDataItemHtmlControl>();

            stateValue = item.Expanded;
            index = item.ItemIndex;

            // Returns false for items that cannot expand, even though the state and index were
            // already read.
            return item.CanExpand;
        }

        public override AutomationDescriptor GetTask()
        {
            return new GridDataItemStateVerificationDescriptor(
                this.ControlElement, index, GridDataItemStateType.Expanded, stateValue);
        }
    }
}
