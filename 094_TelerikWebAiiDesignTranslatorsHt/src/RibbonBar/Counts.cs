/*
 * Four quick tasks, each of which snapshots one ribbon bar fact in Initialize and wraps it in a
 * matching verification descriptor in GetTask. The facts are a group's item count, the bar's tab
 * count, a tab's group count, and whether a tab is selected. The group and tab tasks also record
 * the tab and group indexes that locate the element, and GetTask passes them along with the value.
 * Every Initialize here returns true, so none of these tasks turns an element down.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;


namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    public class RibbonBarGroupItemCountQuickTask : RadControlQuickTask
    {
        int count;
        int tabIndex;
        int groupIndex;

        protected override string DisplayMessage
        {
            // For tab 0, group 2 and 5 items, this gives "tab'0'-> group '2' item count is '5'.".
            get { return String.Format("tab'{0}'-> group '{1}' item count is '{2}'.", tabIndex, groupIndex, count); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Unlike the other tasks in this file, this one calls the one-argument base Initialize
            // and passes no element name.
            base.Initialize(currentElement);
            RadRibbonBarGroup group = ControlElement.As<RadRibbonBarGroup>();
            count = group.ItemCount;
            tabIndex = group.ParentTab.TabIndex;
            groupIndex = group.GroupIndex;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new GroupItemCountVerificationDescriptor(ControlElement, count, tabIndex, groupIndex);
        }
    }

    public class RibbonBarTabCountQuickTask : RadControlQuickTask
    {
        int count;

        protected override string DisplayMessage
        {
            get { return String.Format("tab count is '{0}'.", count); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            // The target element is read as the whole ribbon bar, and the count comes from its
            // TabsCount.
            RadRibbonBar ribbonBar = ControlElement.As<RadRibbonBar>();
            count = ribbonBar.TabsCount;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new RibbonBarTabCountVerificationDescriptor(ControlElement, count);
        }
    }

    public class RibbonBarTabGroupCountQuickTask : RadControlQuickTask
    {
        int count;
        int index;

        protected override string DisplayMessage
        {
            get { return String.Format("tab'{0}' group count is '{1}'.", index, count); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            RadControlQuickTask q = this;
            // The two-argument base overload is chosen here, not this override, so the call does
            // not recurse.
            q.Initialize(currentElement, "RibbonBarTab");

            RadRibbonBarTab ribbonBarTab = ControlElement.As<RadRibbonBarTab>();
            count = ribbonBarTab.GroupCount;
            index = ribbonBarTab.TabIndex;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new RibbonBarTabGroupCountVerificationDescriptor(ControlElement, count, index);
        }
    }

    public class RibbonBarTabSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        string tabText;
        bool isSelected;

        protected override string DisplayMessage
        {
            // The comparison with true is the same as testing isSelected alone. A selected tab
            // labelled "Home" gives "tab 'Home' is selected.".
            get { return String.Format("tab '{0}' {1} selected.", tabText, isSelected == true ? "is" : "is not"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RibbonBarTabSelectedVerificationDescriptor(ControlElement, tabText, isSelected);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            RadControlIsOrIsNotQuickTask q = this;
            q.Initialize(currentElement, "RibbonBarTab");
            RadRibbonBarTab tab = ControlElement.As<RadRibbonBarTab>();
            isSelected = tab.IsSelected;
            // This task identifies the tab by its Text rather than its index, and that label is
            // what the descriptor receives.
            tabText = tab.Text;
            return true;
        }
    }
}
