/*
 * Offers a quick verification of a menu's total item count. Initialize counts AllItems once, and
 * GetTask builds a count descriptor with MenuItemsType.All and that number. A menu with 12 items
 * shows "all items count is '12'".
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadMenu
{
    public class MenuAllItemsCountQuickTask : RadControlQuickTask
    {
        private int count;
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("all items count is '{0}'", count);
            }
        }
            
         public override bool Initialize(Element currentElement)
         {
             base.Initialize(currentElement);
             var menu = currentElement.As<RadMenuHtmlControl>();

             this.count = menu.AllItems.Count;

             return true;
         }

         public override AutomationDescriptor GetTask()
         {
             return new MenuItemsCountVerificationDescriptor(ControlElement, count, MenuItemsType.All);
         }
    }
}
