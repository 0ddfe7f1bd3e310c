/*
 * Verification quick task for a RadDock's Resizable flag. Initialize reads the flag once and
 * returns true regardless of its value. DisplayMessage yields "control is resizable." or "control
 * is not resizable." from it, and GetTask builds a ResizableVerificationDescriptor that expects
 * that same recorded value.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    public class ResizableQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool resizable;

        protected override string DisplayMessage
        {
            get { return String.Format("control {0} resizable.", resizable ? "is" : "is not"); }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new ResizableVerificationDescriptor(ControlElement, resizable);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadDock dock = ControlElement.As<RadDock>();

            resizable = dock.Resizable;

            return true;
        }
    }
}
