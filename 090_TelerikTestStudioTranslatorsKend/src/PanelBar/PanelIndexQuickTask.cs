/*
 * Reads a Kendo panel's position and title, then builds a message and a panel-index verification
 * step from them. Initialize stores both values, and DisplayMessage and GetTask only format or
 * forward them, so the values are those taken at initialization.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;

namespace Telerik.TestStudio.Translators.KendoUI.PanelBar
{
    public class PanelIndexQuickTask : Telerik.TestStudio.Translators.KendoUI.Common.KendoUIQuickTask
    {
        int index;
        string title;

        protected override string DisplayMessage
        {
            get
            {
                // For example, index 2 and title "Orders" give "'Orders' index is '2'".
                return string.Format("'{0}' index is '{1}'", title, index);
            }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            Telerik.TestingFramework.Controls.KendoUI.KendoPanel kendoPanel =
                this.ControlElement.As<Telerik.TestingFramework.Controls.KendoUI.KendoPanel>();

            index = kendoPanel.PanelIndex;

            title = kendoPanel.PanelTitle;

            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The index and title stored at Initialize are handed to the new descriptor.
            return new KendoUIPanelIndexVerificationDescriptor(ControlElement, index, title);
        }
    }
}
