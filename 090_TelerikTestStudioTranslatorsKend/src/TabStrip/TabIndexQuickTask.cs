/*
 * Captures a Kendo tab's index and title from the wrapped element and passes both to a tab-index
 * verification descriptor, with DisplayMessage formatting the same values. Initialize must run
 * before DisplayMessage or GetTask, because both read the fields it sets; it always reports
 * success.
 */
using System;
using System.Drawing.Design;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.TabStrip
{
    public class TabIndexQuickTask : KendoUIQuickTask
    {
        private int index;
        private string title;

        protected override string DisplayMessage
        {
            get 
            {
                // For example, index 2 on a tab titled Home gives 'Home' index is '2'.
                return String.Format("\'{0}\' index is \'{1}\'", title, index);
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var kendoTab = ControlElement.As<KendoTab>();
            index = kendoTab.TabIndex;
            title = kendoTab.TabTitle;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoUITabIndexVerificationDescriptor(ControlElement, index, title);
        }
    }
}
