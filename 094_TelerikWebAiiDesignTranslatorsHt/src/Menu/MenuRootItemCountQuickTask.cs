/*
 * Counts a RadMenu's root items when initialized, shows that number, and builds an item-count
 * verification for root items from it. Initialize must run before GetTask or DisplayMessage, which
 * read only the stored count.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Html.Properties;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    public class MenuRootItemCountQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Root item count taken in Initialize; zero until then, and also zero for a menu with no
        /// root items.
        /// </summary>
        private int count;

        protected override string DisplayMessage
        {
            get
            {
                // For a menu with three root items this yields "root item count is '3'.".
                return String.Format("root item count is '{0}'.", count);
            }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadMenu menu = ControlElement.As<RadMenu>();

            // Only RootItems is counted, so nested child items do not add to the number.
            count = menu.RootItems.Count;
            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // MenuItemType.Root tells the descriptor which item level the count refers to.
            return new MenuItemCountVerificationDescriptor(ControlElement, count, MenuItemType.Root);
        }
    }
}
