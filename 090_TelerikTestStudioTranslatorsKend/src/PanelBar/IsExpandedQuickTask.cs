/*
 * Records whether a Kendo panel is expanded and the panel's title, then uses them for the message
 * text and for the panel-expanded verification step that GetTask builds. Initialize fills both
 * fields, and the message and the task only read them, so it must be called first.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;

namespace Telerik.TestStudio.Translators.KendoUI.PanelBar
{
    public class IsExpandedQuickTask : Telerik.TestStudio.Translators.KendoUI.Common.KendoUIQuickTask
    {
        bool value;
        string title;

        protected override string DisplayMessage
        {
            get
            {
                // For example, an expanded panel titled "Details" yields "'Details' panel is
                // expanded", and a collapsed one yields "'Details' panel is not expanded".
                return string.Format("'{0}' panel {1} expanded", title, value ? "is" : "is not");
            }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            Telerik.TestingFramework.Controls.KendoUI.KendoPanel kendoPanel =
                this.ControlElement.As<Telerik.TestingFramework.Controls.KendoUI.KendoPanel>();

            value = kendoPanel.Expanded;

            title = kendoPanel.PanelTitle;

            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The expanded state read at Initialize becomes the expected state passed into the new
            // descriptor.
            return new Telerik.TestStudio.Translators.KendoUI.PanelBar.KendoUIPanelExpandedVerificationDescriptor(ControlElement, this.value, title);
        }
    }
}
