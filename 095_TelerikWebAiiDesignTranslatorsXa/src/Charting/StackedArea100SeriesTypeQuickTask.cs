/*
 * Records a 100% stacked area series' ChartType as text and builds a type verification from it.
 * Initialize casts the target, gets the ChartSeriesStackedArea100 view through As, reads ChartType
 * through ChartSeriesArea and converts it with ToString. It then passes the string with the
 * "stackedarea100" tag to the base overload. GetTask passes only the inherited ControlElement and
 * Value and the "ChartType" name, so the description is left out.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;
    using Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.Common;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;

    /// <summary>
    /// QuickTask to modify the RadChart StackedArea100Series ChartType property.
    /// </summary>
    public class StackedArea100SeriesTypeQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // This is the same text as every other type task, and it is not passed to the
            // verification.
            get { return "series type"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // Takes three arguments. No description is among them.
            StackedArea100SeriesTypeVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.StackedArea100SeriesTypeVerification(
                    ControlElement,
                    Value,
                    "ChartType");
            return verification;
        }

        /// <summary>
        /// Initalizes control dialog.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // A target that is not a Silverlight FrameworkElement throws InvalidCastException
            // here.
            ArtOfTest.WebAii.Silverlight.FrameworkElement substituteObject = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // The ChartType is read through ChartSeriesArea and then turned into a string with
            // ToString.
            string value = ((Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesArea)substituteObject.As<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesStackedArea100>()).ChartType.ToString();
            Initialize("stackedarea100", substituteObject, value);

            return true;
        }
    }
}
