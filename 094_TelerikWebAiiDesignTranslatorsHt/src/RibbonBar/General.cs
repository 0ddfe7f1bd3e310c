/*
 * Three quick tasks on a single ribbon bar item: whether it is enabled, its image URL and its
 * text. Each Initialize reads the element as a RadRibbonBarItem and records the item's index and
 * type plus the indexes of its parent item, group and tab. GetTask hands these to the descriptor
 * so the item can be located again. The image URL and text tasks return false from Initialize when
 * the captured value is null or empty, while the enabled task returns true in every case.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;


namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    public class ItemEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {

        bool isEnabled;
        int ItemIndex;
        RadRibbonBarItemType type;
        int parentItemIndex;
        int parentGroupIndex;
        int parentTabIndex;

        protected override string DisplayMessage
        {
            // The type name is lowercased: type X at index 1, enabled, gives "x '1' is enabled".
            get { return String.Format("{0} '{1}' is {2}", type.ToString().ToLower(), ItemIndex, isEnabled ? "enabled" : "not enabled"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ItemEnabledVerificationDescriptor(ControlElement, isEnabled, ItemIndex, type, parentItemIndex, parentGroupIndex, parentTabIndex);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            RadControlIsOrIsNotQuickTask q = this;
            q.Initialize(currentElement, "RadRibbonBarItem");

            RadRibbonBarItem item = ControlElement.As<RadRibbonBarItem>();
            isEnabled = item.Enabled;
            ItemIndex = item.ItemIndex;
            type = item.ItemType;
            // With no parent item, parentItemIndex keeps its default of 0. A top-level item and a
            // child of the item at index 0 therefore pass the same value.
            if (item.ParenItem != null) parentItemIndex = item.ParenItem.ItemIndex;
            parentGroupIndex = item.ParentGroup.GroupIndex;
            parentTabIndex = item.ParentTab.TabIndex;
            return true;
        }
    }

    public class ItemImageUrlQuickTask : RadControlQuickTask
    {
        string url;
        int index;
        RadRibbonBarItemType type;
        int parentItemIndex;
        int parentGroupIndex;
        int parentTabIndex;

        protected override string DisplayMessage
        {
            get { return String.Format("image url of Item '{0}' is '{1}'", index, url); }
        }

        public override AutomationDescriptor GetTask()
        {
            // ItemImageUrlVariants.ImageUrl selects the normal image. The disabled-image task
            // builds the same descriptor type but passes DisabledImageUrl.
            return new RibbonBarItemImageUrlVerificationDescriptor(ControlElement, ItemImageUrlVariants.ImageUrl, index, type, parentItemIndex, parentGroupIndex, parentTabIndex, url);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            RadControlQuickTask q = this;
            q.Initialize(currentElement, "RadRibbonBarItem");
            RadRibbonBarItem item = ControlElement.As<RadRibbonBarItem>();
            index = item.ItemIndex;
            url = item.ImageUrl;
            type = item.ItemType;
            // As with the enabled task, parentItemIndex stays 0 when there is no parent item.
            if (item.ParenItem != null) parentItemIndex = item.ParenItem.ItemIndex;
            parentGroupIndex = item.ParentGroup.GroupIndex;
            parentTabIndex = item.ParentTab.TabIndex;
            // An item with no image URL yields false; for example, url "" makes !IsNullOrEmpty("")
            // false.
            return !String.IsNullOrEmpty(url);
        }
    }

    public class ItemTextQuickTask : RadControlQuickTask
    {
        string text;
        int index;
        RadRibbonBarItemType type;
        int parentItemIndex;
        int parentGroupIndex;
        int parentTabIndex;

        protected override string DisplayMessage
        {
            get { return String.Format("{0} '{1}' text is '{2}'", type, index, text); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RibbonBarItemTextVerificationDescriptor(ControlElement, index, type, parentItemIndex, parentGroupIndex, parentTabIndex, text);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            RadControlQuickTask q = this;
            q.Initialize(currentElement, "RadRibbonBarItem");
            RadRibbonBarItem item = ControlElement.As<RadRibbonBarItem>();
            text = item.Text;
            index = item.ItemIndex;
            type = item.ItemType;
            // The same default of 0 applies to parentItemIndex when the item has no parent item.
            if (item.ParenItem != null) parentItemIndex = item.ParenItem.ItemIndex;
            parentGroupIndex = item.ParentGroup.GroupIndex;
            parentTabIndex = item.ParentTab.TabIndex;

            // The same rule applies to text: null or "" makes Initialize return false, even though
            // every field has already been set.
            return !String.IsNullOrEmpty(text);
        }
    }
}
