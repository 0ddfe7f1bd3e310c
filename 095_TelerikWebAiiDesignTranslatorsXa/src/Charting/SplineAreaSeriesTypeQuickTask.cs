namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;
    using Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.Common;

    /// <summary>
    /// QuickTask to modify the RadChart SplineAreaSeries ChartType property.
    /// </summary>
    public class SplineAreaSeriesTypeQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the rad control property name.
        /// </summary>
        protected override string PropertyDescription
        {
            // Shared by every series type task; this text is not passed to the verification.
            get { return "series type"; }
        }

        /// <summary>
        /// Gets the Automation descriptor
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // Unlike the point tasks, this passes no PropertyDescription.
            SplineAreaSeriesTypeVerification verification = 
                new Telerik.WebAii.Design.Translators.Xaml.Charting.SplineAreaSeriesTypeVerification(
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
            // A non-FrameworkElement makes this cast throw InvalidCastException.
            ArtOfTest.WebAii.Silverlight.FrameworkElement substituteObject = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // ChartType is stored as its ToString text, so Value is a string here.
            string value = ((Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesArea)substituteObject.As<Telerik.WebAii.Controls.Xaml.Charting.Series.ChartSeriesSplineArea>()).ChartType.ToString();
            Initialize("splinearea", substituteObject, value);

            // Never false; errors surface as exceptions.
            return true;
        }
    }
}
