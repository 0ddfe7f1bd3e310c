/*
 * Captures a Kendo tab's title and builds a title verification descriptor from it, with
 * DisplayMessage showing the same title. Initialize runs first and fills the field the other
 * members read.
 */
using System;
using System.Drawing.Design;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.TabStrip
{
    public class TabTitleQuickTask : KendoUIQuickTask
    {
        private string name;

        protected override string DisplayMessage
        {
            get 
            {
                return String.Format("Tab title is {0}", name);
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var kendoTab = ControlElement.As<KendoTab>();
            name = kendoTab.TabTitle;
            // Returns false for a null or empty title; any other title, even whitespace, returns
            // true.
            return !String.IsNullOrEmpty(name);
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoUITabTitleVerificationDescriptor(ControlElement, name);
        }
    }
}
