/*
 * Records whether a Kendo tab is disabled and the tab's title, then turns them into a message and
 * a tab-disabled verification step. Initialize fills both fields, and DisplayMessage and GetTask
 * reuse them, so Initialize must come first.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;

namespace Telerik.TestStudio.Translators.KendoUI.TabStrip
{
    public class IsDisabledQuickTask : Telerik.TestStudio.Translators.KendoUI.Common.KendoUIQuickTask
    {
        bool value;
        string title;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("'{0}' tab {1} disabled", title, value ? "is" : "is not");
            }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            Telerik.TestingFramework.Controls.KendoUI.KendoTab kendoTab =
                this.ControlElement.As<Telerik.TestingFramework.Controls.KendoUI.KendoTab>();

            // On KendoTab, Disabled is called as a method, whereas the panel version reads it as a
            // property.
            value = kendoTab.Disabled();
            title = kendoTab.TabTitle;
            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The captured state becomes the is/is-not expectation in
            // KendoUITabDisabledVerificationDescriptor, along with the title used in its
            // description.
            return new KendoUITabDisabledVerificationDescriptor(ControlElement, this.value,title);
        }
    }
}
