/*
 * Wraps a task bar on the timeline, identified by the EventContainer tag. It reads the task's
 * progress from a nested progress presenter and its title from its first TextBlock.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class Task : TimeLineContainer, ITask
    {


        public Task()
        {

        }

        public override string XamlTag
        {
            get { return "EventContainer"; }
        }
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }


        public double Progress
        {
            get
            {
                // Delegates to the first IProgressPresenter inside the task, whose Progress is
                // queried live.
                return Find.ByType<IProgressPresenter>().Progress;
            }
        }
        public string Title
        {
            get
            {
                var cellContent = Find.ByType<TextBlock>().Text;
                // Null text becomes an empty string; RadGanttView.GetTaskByTitle compares titles
                // against this value.
                return cellContent != null ? cellContent : string.Empty;
            }
        }


    }
}
