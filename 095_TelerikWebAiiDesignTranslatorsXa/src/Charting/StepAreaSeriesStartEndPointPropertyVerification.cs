/*
 * Verifies one of four double-valued start and end point coordinates of a step area chart series.
 * Both constructors register the "steparea" key and ChartSeriesStepArea type with the
 * double-verification base, and the design-time one also passes the caller's property name and
 * description. GetValueByProperty then answers for that name, and GetQuickTasks lists one task per
 * coordinate.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;

    /// <summary>
    /// The serialized contract name, not the class name, identifies this descriptor in saved data.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStepAreaSeriesStartEndPointPropertyVerification")]
    public class StepAreaSeriesStartEndPointPropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Extensibility descriptor constructor.
        /// </summary>
        public StepAreaSeriesStartEndPointPropertyVerification()
            : base("steparea",
                    typeof(ChartSeriesStepArea))
        {
        }

        /// <summary>
        /// Design time descriptor constructor.
        /// </summary>
        /// <param name="element">The control.</param>
        /// <param name="value">The value of the control.</param>
        public StepAreaSeriesStartEndPointPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("steparea",
                    element,
                    value,
                    typeof(ChartSeriesStepArea),
                    propertyName,
                    propertyDescription)
        {
        }

        /// <summary>
        /// GetValueByProperty
        /// </summary>
        /// <param name="name">The name of the property.</param>
        protected override Object GetValueByProperty(String name)
        {
            // Unlike the stacked spline descriptor, each coordinate here is read straight from the
            // step area series without casting to another series type.
            ChartSeriesStepArea control = ControlElement.CastAs<ChartSeriesStepArea>();

            switch (name)
            {
                // For example, a descriptor built with property name "EndPointY" returns
                // control.EndPointY; the match is exact and case-sensitive.
                case "StartPointX":
                   return control.StartPointX;
                case "StartPointY":
                   return control.StartPointY;
                case "EndPointX":
                   return control.EndPointX;
                case "EndPointY":
                   return control.EndPointY;
                // Unknown or null names throw rather than return a default, so a misspelt property
                // name makes the check fail with an exception.
                default:
                    throw new InvalidOperationException(
                                            "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        /// <summary>
        /// Add Value available quick tasks {This is in addition to the base class'} 
        /// </summary>
        /// <see cref="IQuickTasks" />
        public IQuickTask[] GetQuickTasks()
        {
            // There is one quick task per coordinate, in the same order as the switch cases.
            return new IQuickTask[] { 
                new StepAreaSeriesStartPointXPropertyQuickTask(),
                new StepAreaSeriesStartPointYPropertyQuickTask(),
                new StepAreaSeriesEndPointXPropertyQuickTask(),
                new StepAreaSeriesEndPointYPropertyQuickTask()
            };
        }


    }

}
