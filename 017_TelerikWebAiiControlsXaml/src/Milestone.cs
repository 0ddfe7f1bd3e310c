/*
 * Wraps a milestone on the Gantt timeline. XamlTag names MilestoneContainer as its element type,
 * which lets RadGanttView.Milestones find these by type. Position comes from TimeLineContainer.
 */
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class Milestone : TimeLineContainer, IMilestone 
    {
        public Milestone() : base() {
        }

        #region Properties

        public override string XamlTag
        {
            get
            {
                return "MilestoneContainer";
            }
        }
        #endregion

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
