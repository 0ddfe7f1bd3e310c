/*
 * Automation wrapper for milestone markers on the timeline that adds only the MilestoneContainer
 * tag to TimeLineContainer; RadGanttView.Milestones collects these wrappers through
 * Find.AllByType<Milestone>.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class Milestone : TimeLineContainer, IMilestone
    {

        public Milestone()
        {

        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }


        public override string XamlTag
        {
            get { return "MilestoneContainer"; }
        }
    }
}
