/*
 * Captures a RadDock's current EnableAnimation flag as a verification quick task. Initialize must
 * run first, because it reads the flag from the control into the field. The display message and
 * the descriptor returned by GetTask both use that stored value, so they reflect the state seen at
 * initialization and not any later state.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    public class EnableAnimationQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool enableAnimation;

        protected override string DisplayMessage
        {
            get { return String.Format("control animation {0} on.", enableAnimation ? "is" : "is not"); }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new EnableAnimationVerificationDescriptor(ControlElement, enableAnimation);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadDock dock = ControlElement.As<RadDock>();

            // The flag is read once here, and Initialize reports success whatever its value is.
            enableAnimation = dock.EnableAnimation;

            return true;
        }
    }
}
