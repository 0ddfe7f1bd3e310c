/*
 * Reads a spline series' LabelText and builds a label text verification for it. Initialize casts
 * the target, reads LabelText from the ChartSeriesSpline view obtained through As and passes the
 * string with the "spline" tag to the base overload. GetTask passes only the inherited
 * ControlElement and Value and the "LabelText" name. The description is left out, unlike in the
 * point tasks.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.Common;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;

    /// <summary>
    /// QuickTask to modify the RadChart SplineSeries LabelText property.
    /// </summary>
    public class SplineSeriesLabelTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // Shown to users but never handed to the verification.
            get { return "spline series label text"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            SplineSeriesLabelTextVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.SplineSeriesLabelTextVerification(
                    ControlElement,
                    Value,
                    "LabelText");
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

            // The string goes to the base overload as it is, without a null or empty check.
            string value = substituteObject.As<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesSpline>().LabelText;
            Initialize("spline", substituteObject, value);

            return true;
        }
    }
}
