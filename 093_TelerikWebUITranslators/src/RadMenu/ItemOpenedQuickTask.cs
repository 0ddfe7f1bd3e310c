/*
 * Offers a quick verification of a menu item's opened state. Initialize captures the item's
 * current opened flag and text, and GetTask turns them into a state verification that expects that
 * same flag.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
namespace Telerik.Web.UI.Translators.RadMenu
{
    public class ItemOpenedQuickTask : RadControlQuickTask
    {
        string itemText;

        bool isOpened;

        protected override string DisplayMessage
        {
            get
            {
                // For example, a closed item 'File' reads "item 'File' is not opened", and an open
                // one drops the "not ".
                string isOpenedStr = isOpened ? string.Empty : "not ";
                isOpenedStr += "opened";
                return string.Format("item '{0}' is {1}", itemText, isOpenedStr);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new MenuItemStateVerificationDescriptor(ControlElement, MenuItemState.Opened, isOpened, itemText);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadMenuItem");

            var ctrl = currentElement.As<RadMenuItemHtmlControl>();

            isOpened = ctrl.Opened;

            itemText = ctrl.Text;
            // Returns true whenever it completes, so the task is offered whether the item is open
            // or closed.
            return true;
        }
    }
}
