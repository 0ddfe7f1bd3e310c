/*
 * Records whether a RadDock has dragging enabled, so a verification step can later assert the same
 * state. Initialize reads EnableDrag once into the field, and DisplayMessage and GetTask both use
 * that snapshot. Initialize must run before them, or they see the field's default of false.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    public class EnableDragQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool enableDrag;

        protected override string DisplayMessage
        {
            get { return String.Format("control drag {0} enabled.", enableDrag ? "is" : "is not"); }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new EnableDragVerificationDescriptor(ControlElement, enableDrag);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadDock dock = ControlElement.As<RadDock>();

            enableDrag = dock.EnableDrag;

            return true;
        }
    }
}
