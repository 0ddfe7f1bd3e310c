/*
 * Records a spline-range series' ChartType as text and builds a type verification from it.
 * Initialize casts the target, reads ChartType through ChartSeriesRange, converts it with ToString
 * and passes the string with the "splinerange" tag to the base overload. GetTask passes only the
 * inherited ControlElement and Value and the "ChartType" name. Unlike the dimension tasks, it
 * leaves out the description.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;
    using Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.Common;

    /// <summary>
    /// QuickTask to modify the RadChart SplineRangeSeries ChartType property.
    /// </summary>
    public class SplineRangeSeriesTypeQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // Every type task in the charting folder uses this text, and GetTask never passes it
            // on.
            get { return "series type"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // Takes three arguments. The description is not among them.
            SplineRangeSeriesTypeVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.SplineRangeSeriesTypeVerification(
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
            // Any target that is not a Silverlight FrameworkElement throws InvalidCastException
            // here.
            ArtOfTest.WebAii.Silverlight.FrameworkElement substituteObject = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // This reads through As, where the numeric spline-range tasks use CastAs, and then
            // turns the ChartType result into text with ToString.
            string value = ((Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesRange)substituteObject.As<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesSplineRange>()).ChartType.ToString();
            Initialize("splinerange", substituteObject, value);

            return true;
        }
    }
}
