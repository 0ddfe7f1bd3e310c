/*
 * Reads a stacked area series' LabelText and builds a label text verification for it. Initialize
 * casts the target, gets the ChartSeriesStackedArea view through As, reads LabelText through
 * ChartSeriesArea and passes the string with the "stackedarea" tag to the base overload. GetTask
 * passes only the inherited ControlElement and Value and the "LabelText" name, so the description
 * is not forwarded.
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
    /// QuickTask to modify the RadChart StackedAreaSeries LabelText property.
    /// </summary>
    public class StackedAreaSeriesLabelTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // Shown to users but never handed to the verification.
            get { return "stacked area series label text"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // Takes three arguments, unlike the four-argument point verifications.
            StackedAreaSeriesLabelTextVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.StackedAreaSeriesLabelTextVerification(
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

            // This uses As where the point reads use CastAs, and the string is passed on without a
            // null or empty check.
            string value = ((Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesArea)substituteObject.As<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesStackedArea>()).LabelText;
            Initialize("stackedarea", substituteObject, value);

            return true;
        }
    }
}
