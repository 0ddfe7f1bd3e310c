/*
 * Records a spline series' ChartType as text and builds a type verification from it. Initialize
 * casts the target, reads ChartType from the ChartSeriesSpline view obtained through As, turns it
 * into a string with ToString and passes it with the "spline" tag to the base overload. GetTask
 * passes only the inherited ControlElement and Value and the "ChartType" name, so the description
 * is not forwarded.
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
    /// QuickTask to modify the RadChart SplineSeries ChartType property.
    /// </summary>
    public class SplineSeriesTypeQuickTask : RadControlPropertyQuickTask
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
            SplineSeriesTypeVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.SplineSeriesTypeVerification(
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

            // The ChartType is turned into text with ToString before it goes to the base overload.
            string value = substituteObject.As<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesSpline>().ChartType.ToString();
            Initialize("spline", substituteObject, value);

            return true;
        }
    }
}
