/*
 * Defines three quick tasks for a chart area series: one for its color value and two for its end
 * point coordinates. In each class, Initialize casts the chosen element to ChartSeriesArea, reads
 * the current value and passes it to the inherited Initialize overload with the key "area".
 * GetTask then builds a verification from ControlElement and Value together with the name of the
 * property that verification should compare. Initialize is the step here that supplies the value,
 * so it has to run before GetTask can produce a useful descriptor.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.Charting.Series;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    public class AreaSeriesColorQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get { return "area series color"; }
        }
        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // The third argument names the property the verification checks; it matches the
            // AreaSeriesColorValue member read in Initialize.
            return (new AreaSeriesColorVerification(ControlElement, Value, "AreaSeriesColorValue"));
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The direct cast throws InvalidCastException if the element is not a
            // FrameworkElement, so Initialize either returns true or throws.
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            string value = targetElement.CastAs<ChartSeriesArea>().AreaSeriesColorValue;
            Initialize("area", targetElement, value);
            return true;
        }
        #endregion
    }

    public class AreaSeriesEndPointXPropertyQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get { return "end point x"; }
        }
        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // Both end point tasks share one verification type and differ only in the property
            // name and the PropertyDescription text forwarded here.
            return (new AreaSeriesStartEndPointPropertyVerification(ControlElement, Value, "EndPointX", PropertyDescription));
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            // EndPointX is a double, so the expected value is a number rather than a string,
            // unlike the color task above.
            double value = targetElement.CastAs<ChartSeriesArea>().EndPointX;
            Initialize("area", targetElement, value);
            return true;
        }
        #endregion
    }

    public class AreaSeriesEndPointYPropertyQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get { return "end point y"; }
        }
        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // Same as the X task with "EndPointY", so the verification reads the other coordinate.
            return (new AreaSeriesStartEndPointPropertyVerification(ControlElement, Value, "EndPointY", PropertyDescription));
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            double value = targetElement.CastAs<ChartSeriesArea>().EndPointY;
            Initialize("area", targetElement, value);
            return true;
        }
        #endregion
    }
}
