/*
 * Records a Kendo tab's current selected state and title, then uses them both for DisplayMessage
 * and for a tab-selected verification descriptor. Initialize must run first, because the message
 * and the descriptor read the fields it fills.
 */
using System;
using System.Drawing.Design;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;
namespace Telerik.TestStudio.Translators.KendoUI.TabStrip
{
    public class IsSelectedQuickTask : KendoUIQuickTask
    {
        private bool value;
        private string title;
        protected override string DisplayMessage
        {
            get 
            {
                // For example, a tab titled Home that is not selected reads 'Home' tab is not
                // selected.
                return String.Format("\'{0}\' tab {1} selected", title, (value ? "is" : "is not"));
            }
        }
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var kendoTab = ControlElement.As<KendoTab>();
            value = kendoTab.Selected;
            title = kendoTab.TabTitle;
            return true;
        }
        public override AutomationDescriptor GetTask()
        {
            return new KendoUITabSelectedVerificationDescriptor(ControlElement, value, title);
        }
    }
}
