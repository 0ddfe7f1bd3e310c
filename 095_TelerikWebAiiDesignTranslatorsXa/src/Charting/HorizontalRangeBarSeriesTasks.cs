/*
 * Defines five quick tasks for a horizontal range bar chart series: label text, bar height, bar
 * width, color and chart type. Each Initialize casts the target to a FrameworkElement, reads one
 * property through the ChartSeriesHorizontalRangeBar wrapper and passes "horizontalrangebar", the
 * element and the value to the base Initialize. GetTask builds a verification descriptor from the
 * inherited ControlElement and Value plus the property name. The height and width tasks share
 * HorizontalRangeBarSeriesDimensionsVerification and also pass their description. The other three
 * pass only the name.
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
    public class HorizontalRangeBarSeriesLabelTextQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "horizontal rangebar series label text";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "LabelText" must match the property read in Initialize.
            return new HorizontalRangeBarSeriesLabelTextVerification(ControlElement, Value, "LabelText");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // This is an explicit cast, so a non-FrameworkElement target throws
            // InvalidCastException rather than returning false.
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The label text is read through As<T>() and kept as a string.
            string expPropValue = frameworkElement.As<ChartSeriesHorizontalRangeBar>().LabelText;

            this.Initialize("horizontalrangebar", frameworkElement, expPropValue);

            // Initialize always returns true, so a failure can only surface as an exception.
            return true;
        }
    }

    public class HorizontalRangeBarSeriesBarHeightQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "horizontal rangebar height";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "BarHeight" selects which dimension the shared descriptor checks, and the
            // description labels it.
            return new HorizontalRangeBarSeriesDimensionsVerification(ControlElement, Value, "BarHeight", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The height is captured as a double through CastAs<T>().
            double expPropValue = frameworkElement.CastAs<ChartSeriesHorizontalRangeBar>().BarHeight;

            this.Initialize("horizontalrangebar", frameworkElement, expPropValue);

            return true;
        }
    }

    public class HorizontalRangeBarSeriesBarWidthQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "horizontal rangebar width";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Same descriptor type as the height task. Only the name and description differ.
            return new HorizontalRangeBarSeriesDimensionsVerification(ControlElement, Value, "BarWidth", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The width is captured as a double. Keep it paired with "BarWidth" in GetTask.
            double expPropValue = frameworkElement.CastAs<ChartSeriesHorizontalRangeBar>().BarWidth;

            this.Initialize("horizontalrangebar", frameworkElement, expPropValue);

            return true;
        }
    }

    public class HorizontalRangeBarSeriesColorQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "horizontal rangebar series color";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The name must stay identical to HorizontalRangeBarSeriesColorValue, which Initialize
            // reads.
            return new HorizontalRangeBarSeriesColorVerification(ControlElement, Value, "HorizontalRangeBarSeriesColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The color is a string read through CastAs<T>(), not As<T>().
            string expPropValue = frameworkElement.CastAs<ChartSeriesHorizontalRangeBar>().HorizontalRangeBarSeriesColorValue;

            this.Initialize("horizontalrangebar", frameworkElement, expPropValue);

            return true;
        }
    }

    public class HorizontalRangeBarSeriesTypeQuickTask : RadControlPropertyQuickTask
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
            return new HorizontalRangeBarSeriesTypeVerification(ControlElement, Value, "ChartType");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // ChartType is stored as its ToString() text.
            string expPropValue = frameworkElement.As<ChartSeriesHorizontalRangeBar>().ChartType.ToString();

            this.Initialize("horizontalrangebar", frameworkElement, expPropValue);

            return true;
        }
    } 
}
