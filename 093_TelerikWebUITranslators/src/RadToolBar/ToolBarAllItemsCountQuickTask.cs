/*
 * Offers a quick check that a RadToolBar's count of all items matches what was seen when the task
 * was set up. Initialize stores AllItems.Count in count, and GetTask builds an all-items count
 * verification from that number, so Initialize must run first.
 */
namespace Telerik.Web.UI.Translators.RadToolBar
{
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Controls.HtmlControls;

    public class ToolBarAllItemsCountQuickTask : RadControlQuickTask
    {
        int count;
        protected override string DisplayMessage
        {
            get
            {                
                return string.Format("toolbar all items count is '{0}'", count);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ToolBarItemsCountVerificationDescriptor(base.ControlElement, count, ToolBarItemsType.All);   
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadToolBarHtmlControl tool_bar = currentElement.As<RadToolBarHtmlControl>();
            // The count is captured once. For example, a toolbar with 7 items displays "toolbar
            // all items count is '7'" and verifies 7.
            count = tool_bar.AllItems.Count;

            return true;
        }
    }
}
