/*
 * Defines five quick tasks for a bar chart series: bar height, bar width, series color, label text
 * and chart type. Each Initialize casts the target to a FrameworkElement, reads one property
 * through the ChartSeriesBar wrapper and passes "bar", the element and the value to the base
 * Initialize. GetTask wraps the inherited ControlElement and Value in a property-specific
 * verification descriptor, naming the property as a string. The height and width tasks share
 * BarSeriesDimensionsVerification and also pass their description. The color, label and type
 * descriptors receive only the name.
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
    public class BarSeriesBarHeightQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "bar height";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "BarHeight" must name the property read in Initialize. The width task reuses this
            // descriptor type with "BarWidth".
            return new BarSeriesDimensionsVerification(ControlElement, Value, "BarHeight", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // This is an explicit cast, so a non-FrameworkElement target throws
            // InvalidCastException instead of returning false.
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The height is captured as a double through CastAs<T>().
            double expPropValue = frameworkElement.CastAs<ChartSeriesBar>().BarHeight;

            this.Initialize("bar", frameworkElement, expPropValue);

            // Initialize never returns false, so failures appear only as exceptions.
            return true;
        }
    }

    public class BarSeriesBarWidthQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "bar width";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Same descriptor as the height task. Only the name string and the description differ.
            return new BarSeriesDimensionsVerification(ControlElement, Value, "BarWidth", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            double expPropValue = frameworkElement.CastAs<ChartSeriesBar>().BarWidth;

            this.Initialize("bar", frameworkElement, expPropValue);

            return true;
        }
    }

    public class BarSeriesColorQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "bar series color";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The name passed is the color-value property itself, matching the property read in
            // Initialize.
            return new BarSeriesColorVerification(ControlElement, Value, "BarSeriesColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The color is read as a string, but through CastAs<T>() like the numeric reads, not
            // through As<T>() like the label text.
            string expPropValue = frameworkElement.CastAs<ChartSeriesBar>().BarSeriesColorValue;

            this.Initialize("bar", frameworkElement, expPropValue);

            return true;
        }
    }

    public class BarSeriesLabelTextQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "bar series label text";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new BarSeriesLabelTextVerification(ControlElement, Value, "LabelText");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The label text is read through As<T>() and captured as a string.
            string expPropValue = frameworkElement.As<ChartSeriesBar>().LabelText;

            this.Initialize("bar", frameworkElement, expPropValue);

            return true;
        }
    }

    public class BarSeriesTypeQuickTask : RadControlPropertyQuickTask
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
            return new BarSeriesTypeVerification(ControlElement, Value, "ChartType");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // ChartType is stored in its ToString() form, so the expected value is text.
            string expPropValue = frameworkElement.As<ChartSeriesBar>().ChartType.ToString();

            this.Initialize("bar", frameworkElement, expPropValue);

            return true;
        }
    } 
}
