/*
 * Reads a Kendo panel's title and offers it as a message and as a panel-title verification step.
 * Initialize reports whether a usable title was found, and GetTask forwards whatever title was
 * stored.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;

namespace Telerik.TestStudio.Translators.KendoUI.PanelBar
{
    public class PanelTitleQuickTask : Telerik.TestStudio.Translators.KendoUI.Common.KendoUIQuickTask
    {
        string name;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("Panel title is '{0}'", name);
            }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            Telerik.TestingFramework.Controls.KendoUI.KendoPanel kendoPanel =
                this.ControlElement.As<Telerik.TestingFramework.Controls.KendoUI.KendoPanel>();

            name = kendoPanel.PanelTitle;

            // Unlike the other panel tasks shown here, which return true unconditionally, this one
            // returns false when the title is null or empty. The name field still keeps that null
            // or empty value afterwards.
            if (!String.IsNullOrEmpty(name))
            {
                return true;
            }

            return false;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The title read at Initialize is passed to the new descriptor.
            return new Telerik.TestStudio.Translators.KendoUI.PanelBar.KendoUIPanelTitleVerificationDescriptor(ControlElement, name);
        }
    }
}
