/*
 * Builds a quick task that verifies the ID of the dock zone holding a RadDock. Initialize copies
 * ParentDockZoneId into the field once. DisplayMessage formats it without quotes, and GetTask
 * passes it to the verification descriptor. Before Initialize the field is null, which
 * String.Format renders as an empty string.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    public class ParentDockZoneIdQuickTask : RadControlQuickTask
    {
        string parentDockZoneId;

        protected override string DisplayMessage
        {
            get { return String.Format("The ID of RadDock's ParentDockZone is {0}.", parentDockZoneId); }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new ParentDockZoneIdVerificationDescriptor(ControlElement, parentDockZoneId);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadDock dock = ControlElement.As<RadDock>();

            parentDockZoneId = dock.ParentDockZoneId;

            return true;
        }

    }
}
