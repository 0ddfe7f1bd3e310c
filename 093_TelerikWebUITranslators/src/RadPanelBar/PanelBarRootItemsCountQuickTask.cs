/*
 * Offers a quick check of how many root items a panel bar has: Initialize counts them and always
 * accepts the element, and GetTask builds an items-count verification for that number with item
 * type Root.
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadPanelBar
{
    public class PanelBarRootItemsCountQuickTask : RadControlQuickTask
    {
        #region Private Members

        private int count;

        #endregion

        protected override string DisplayMessage
        {
            // Three root items read "root items count is '3'".
            get { return string.Format("root items count is '{0}'", count); }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadPanelBarHtmlControl panelBar = ControlElement.As<RadPanelBarHtmlControl>();
            count = panelBar.RootItems.Count;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new PanelBarItemsCountVerificationDescriptor(ControlElement, count, PanelItemType.Root);
        }
    }
}
