/*
 * Wraps the element that shows a task's progress. Task.Progress finds this wrapper inside a task
 * bar. Progress reads the live value from the application through the static automation property.
 */
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class ProgressPresenter : ArtOfTest.WebAii.Silverlight.UI.Control, IProgressPresenter
    {
        static ArtOfTest.WebAii.Silverlight.AutomationProperty progress = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Progress", typeof(double));

        public ProgressPresenter() : base() {
        }

        #region Properties

        public double Progress
        {
            get
            {
                // This is an unboxing cast, so it throws InvalidCastException unless the property
                // arrives as a boxed double.
                return (double)GetProperty(progress);
            }
        }
        #endregion

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
