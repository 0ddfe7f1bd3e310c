/*
 * Automation wrapper for summary bars on the timeline that adds only the SummaryContainer tag to
 * TimeLineContainer; RadGanttView.Summaries collects these wrappers through
 * Find.AllByType<Summary>.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class Summary : TimeLineContainer, ISummary
    {

        public Summary()
        {

        }

        public override string XamlTag
        {
            get { return "SummaryContainer"; }
        }
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
