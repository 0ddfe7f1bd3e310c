/*
 * Wraps a task bar on the Gantt timeline, with EventContainer as its element type, and takes its
 * position from TimeLineContainer. Progress reads the progress presenter found inside the bar.
 * Title returns the first inner TextBlock's Text, or an empty string when that Text is null.
 * RadGanttView.GetTaskByTitle matches on Title.
 */
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class Task : TimeLineContainer, ITask
    {
        public Task() : base() {
        }

        #region Properties

        public override string XamlTag
        {
            get
            {
                return "EventContainer";
            }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        public double Progress
        {
            get
            {
                // The search is by the presenter's interface type, and the value comes from
                // ProgressPresenter.Progress.
                return Find.ByType<IProgressPresenter>().Progress;
            }
        }
        
        public string Title
        {
            get
            {
                var textBlockText = this.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>().Text;

                if (textBlockText != null)
                    return textBlockText;

                return string.Empty;
            }
        }
        #endregion
    }
}
