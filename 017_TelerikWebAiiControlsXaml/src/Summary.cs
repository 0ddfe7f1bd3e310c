/*
 * Wraps a summary bar on the Gantt timeline. XamlTag names SummaryContainer as its element type,
 * which lets RadGanttView.Summaries find these by type. Position comes from TimeLineContainer.
 */
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class Summary : TimeLineContainer, ISummary
    {
        public Summary() : base() {
        }

        #region Properties

        public override string XamlTag
        {
            get
            {
                return "SummaryContainer";
            }
        }
        #endregion

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
