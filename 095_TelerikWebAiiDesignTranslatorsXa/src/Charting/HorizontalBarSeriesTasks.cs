/*
 * Defines five quick tasks for a horizontal bar chart series: bar height, bar width, color, label
 * text and chart type. Each Initialize casts the target to a FrameworkElement, reads one property
 * through the ChartSeriesHorizontalBar wrapper and passes "horizontalbar", the element and the
 * value to the base Initialize. GetTask wraps the inherited ControlElement and Value in a
 * property-specific verification descriptor named by a string. Height and width share
 * HorizontalBarSeriesDimensionsVerification and also pass their description. The color, label and
 * type descriptors get only the property name.
 */
using System;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml.Charting.Series;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    public class HorizontalBarSeriesBarHeightQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "horizontal bar height";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "BarHeight" must name the property Initialize reads, and the description labels the
            // check.
            return new HorizontalBarSeriesDimensionsVerification(ControlElement, Value, "BarHeight", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // This is an explicit cast, so a target that is not a FrameworkElement throws
            // InvalidCastException instead of returning false.
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The height is captured as a double through CastAs<T>().
            double expPropValue = frameworkElement.CastAs<ChartSeriesHorizontalBar>().BarHeight;

            this.Initialize("horizontalbar", frameworkElement, expPropValue);

            // There is no false path. Failures surface only as exceptions from the cast or the
            // read.
            return true;
        }
    }

    public class HorizontalBarSeriesBarWidthQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "horizontal bar width";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The descriptor is shared with the height task. "BarWidth" selects the dimension.
            return new HorizontalBarSeriesDimensionsVerification(ControlElement, Value, "BarWidth", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The width is captured as a double.
            double expPropValue = frameworkElement.CastAs<ChartSeriesHorizontalBar>().BarWidth;

            this.Initialize("horizontalbar", frameworkElement, expPropValue);

            return true;
        }
    }

    public class HorizontalBarSeriesColorQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "horizontal bar series color";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The name must match HorizontalBarSeriesColorValue, which Initialize reads.
            return new HorizontalBarSeriesColorVerification(ControlElement, Value, "HorizontalBarSeriesColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The color value is a string but is read through CastAs<T>(), as the numeric values
            // are.
            string expPropValue = frameworkElement.CastAs<ChartSeriesHorizontalBar>().HorizontalBarSeriesColorValue;

            this.Initialize("horizontalbar", frameworkElement, expPropValue);

            return true;
        }
    }

    public class HorizontalBarSeriesLabelTextQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "horizontal bar series label text";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new HorizontalBarSeriesLabelTextVerification(ControlElement, Value, "LabelText");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The label text is read through As<T>() and kept as a string.
            string expPropValue = frameworkElement.As<ChartSeriesHorizontalBar>().LabelText;

            this.Initialize("horizontalbar", frameworkElement, expPropValue);

            return true;
        }
    }

    public class HorizontalBarSeriesTypeQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "series type";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new HorizontalBarSeriesTypeVerification(ControlElement, Value, "ChartType");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // ChartType is stored as its ToString() text rather than the typed value.
            string expPropValue = frameworkElement.As<ChartSeriesHorizontalBar>().ChartType.ToString();

            this.Initialize("horizontalbar", frameworkElement, expPropValue);

            return true;
        }
    } 
}
