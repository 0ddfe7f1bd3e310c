/*
 * Counts the tabs in a Kendo tab strip and wraps that count in a tabs-count verification
 * descriptor, with DisplayMessage showing the same number. Unlike the single-tab tasks, it reads
 * the element as the whole strip.
 */
using System;
using System.Drawing.Design;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.TabStrip
{
    public class TabsCountQuickTask : KendoUIQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get 
            {
                return String.Format("Tab count is {0}", count);
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var kendoTabStrip = ControlElement.As<KendoTabStrip>();
            // For example, a strip with three tabs stores 3, giving Tab count is 3.
            count = kendoTabStrip.AllTabs.Count;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoUITabsCountVerificationDescriptor(ControlElement, count);
        }
    }
}
