/*
 * Captures the disabled-state image URL of a ribbon bar item, with the item's type and index and
 * the indexes of its parent item, group and tab. GetTask builds the same image URL descriptor that
 * the normal image task uses, with ItemImageUrlVariants.DisabledImageUrl selecting the variant.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;


namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    public class ItemDisabledImageUrlQuickTask : RadControlQuickTask
    {
        string url;
        int index;
        RadRibbonBarItemType type;
        int parentItemIndex;
        int parentGroupIndex;
        int parentTabIndex;

        protected override string DisplayMessage
        {
            // Type X at index 4 with url "a.png" gives "disabled image url of x '4' is 'a.png'".
            get { return String.Format("disabled image url of {0} '{1}' is '{2}'", type.ToString().ToLower(), index, url); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RibbonBarItemImageUrlVerificationDescriptor(ControlElement, ItemImageUrlVariants.DisabledImageUrl, index, type, parentItemIndex, parentGroupIndex, parentTabIndex, url);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            RadControlQuickTask q = this;
            q.Initialize(currentElement, "RadRibbonBarItem");
            RadRibbonBarItem item = ControlElement.As<RadRibbonBarItem>();
            index = item.ItemIndex;
            url = item.DisabledImageUrl;
            type = item.ItemType;
            // parentItemIndex stays at its default of 0 when the item has no parent item.
            if (item.ParenItem != null) parentItemIndex = item.ParenItem.ItemIndex;
            parentGroupIndex = item.ParentGroup.GroupIndex;
            parentTabIndex = item.ParentTab.TabIndex;
            // Returns false when the item's disabled image URL is null or empty.
            return !String.IsNullOrEmpty(url);
        }
    }
}
