/*
 * Verification quick task for whether a RadDock is pinned. Initialize stores the control's Pinned
 * flag. DisplayMessage turns it into "control is pinned." or "control is not pinned.", and GetTask
 * hands the same flag to PinnedVerificationDescriptor, so both describe the state seen at
 * initialization.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    public class PinnedQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool pinned;

        protected override string DisplayMessage
        {
            get { return String.Format("control {0} pinned.", pinned ? "is" : "is not"); }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new PinnedVerificationDescriptor(ControlElement, pinned);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadDock dock = ControlElement.As<RadDock>();

            pinned = dock.Pinned;

            return true;
        }
    }
}
