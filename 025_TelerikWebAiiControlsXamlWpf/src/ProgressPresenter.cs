/*
 * Exposes the progress value of a progress presenter element; Task.Progress finds one of these
 * inside a task bar and returns its value.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using Size = System.Drawing.Size;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class ProgressPresenter : Control, IProgressPresenter
    {
        public ProgressPresenter()
        {

        }
        private static AutomationProperty progress = new AutomationProperty("Progress", typeof(double));

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }


        public double Progress
        {
            get
            {
                // Queried live on each read and unboxed as double, which throws
                // InvalidCastException if the property comes back as another type.
                return (double)GetProperty(progress);
            }
        }

    }
}
