/*
 * Defines four quick tasks for a candle stick chart series: color, rectangle height, rectangle
 * width and chart type. Each Initialize casts the target to a FrameworkElement, reads one property
 * through the ChartSeriesCandleStick wrapper and passes "candlestick", the element and the value
 * to the base Initialize, then reports true. GetTask wraps the inherited ControlElement and Value
 * in a descriptor named for the property. The two rectangle tasks share
 * CandleStickSeriesDimensionsVerification and differ only in the name and description they pass.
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
    public class CandleStickSeriesColorQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "candle stick series color";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "CandleStickSeriesColorValue" must stay identical to the property read in
            // Initialize.
            return new CandleStickSeriesColorVerification(ControlElement, Value, "CandleStickSeriesColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // This is an explicit cast, so a target that is not a FrameworkElement throws
            // InvalidCastException.
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The color is read as a string through CastAs<T>().
            string expPropValue = frameworkElement.CastAs<ChartSeriesCandleStick>().CandleStickSeriesColorValue;

            this.Initialize("candlestick", frameworkElement, expPropValue);

            return true;
        }
    }

    public class CandleStickSeriesRectangleHeightQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "candle stick rectangle height";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "RectangleHeight" selects which dimension the shared descriptor checks, and
            // PropertyDescription labels it.
            return new CandleStickSeriesDimensionsVerification(ControlElement, Value, "RectangleHeight", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The height is captured as a double.
            double expPropValue = frameworkElement.CastAs<ChartSeriesCandleStick>().RectangleHeight;

            this.Initialize("candlestick", frameworkElement, expPropValue);

            return true;
        }
    }

    public class CandleStickSeriesRectangleWidthQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "candle stick rectangle width";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Same descriptor type as the height task. Only the name and description differ.
            return new CandleStickSeriesDimensionsVerification(ControlElement, Value, "RectangleWidth", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The width is captured as a double. Keep it paired with "RectangleWidth" in GetTask.
            double expPropValue = frameworkElement.CastAs<ChartSeriesCandleStick>().RectangleWidth;

            this.Initialize("candlestick", frameworkElement, expPropValue);

            return true;
        }
    }

    public class CandleStickSeriesTypeQuickTask : RadControlPropertyQuickTask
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
            return new CandleStickSeriesTypeVerification(ControlElement, Value, "ChartType");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // ChartType is read through As<T>() and stored as its ToString() text.
            string expPropValue = frameworkElement.As<ChartSeriesCandleStick>().ChartType.ToString();

            this.Initialize("candlestick", frameworkElement, expPropValue);

            return true;
        }
    } 
}
