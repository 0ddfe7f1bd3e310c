/*
 * Wraps one step of a step progress bar. Its Status is read and written through an automation
 * property, and its indicator and two content presenters are found by name on each read.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Silverlight;
    using System.Linq;
    using System.Runtime.CompilerServices;

    public class RadStepProgressBarItem : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl
    {
        /// <summary>
        /// Maps Status to the control property of that name; the value is cast back to StepStatus
        /// on read.
        /// </summary>
        private static AutomationProperty statusProperty = new AutomationProperty("Status", typeof(StepStatus));

        public RadStepProgressBarItem()
        {
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid Indicator
        {
            get
            {
                // FirstOrDefault gives null when no element has this name, so callers must check
                // before using the result. The same holds for the two content presenters.
                return base.Find.AllByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid>("PART_Indicator").FirstOrDefault<ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid>();
            }
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter PrimaryContent
        {
            get
            {
                return base.Find.AllByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter>("Part_PrimaryContent").FirstOrDefault<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter>();
            }
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter AdditionalContent
        {
            get
            {
                return base.Find.AllByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter>("Part_AdditionalContent").FirstOrDefault<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter>();
            }
        }

        /// <summary>
        /// Setting writes the value to the live control through SetProperty.
        /// </summary>
        public StepStatus Status
        {
            get
            {
                return (StepStatus) base.GetProperty(statusProperty);
            }
            set
            {
                base.SetProperty(statusProperty, value);
            }
        }
    }
}
