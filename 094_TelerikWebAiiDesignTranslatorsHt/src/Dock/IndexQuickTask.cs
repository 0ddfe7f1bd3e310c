/*
 * Snapshots a RadDock's Index for a verification quick task. Initialize reads the value after
 * calling the base Initialize. The message and the IndexVerificationDescriptor from GetTask both
 * use this stored number: for index 2 the message is "RadDock index is '2'.".
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    public class IndexQuickTask : RadControlQuickTask
    {
        int index;

        protected override string DisplayMessage
        {
            get { return String.Format("RadDock index is '{0}'.", index); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadDock dock = ControlElement.As<RadDock>();

            index = dock.Index;
            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new IndexVerificationDescriptor(ControlElement, index);
        }
    }
}
