/*
 * Defines three quick tasks for a bubble chart series: color, radius and chart type. Each
 * Initialize casts the target to a FrameworkElement, reads one property through the
 * ChartSeriesBubble wrapper and passes "bubble", the element and the value to the base Initialize.
 * GetTask builds a verification descriptor from the inherited ControlElement and Value and the
 * property name. Only the radius descriptor also receives PropertyDescription.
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
    public class BubbleSeriesColorQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "bubble series color";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The name string must match BubbleSeriesColorValue, which Initialize reads.
            return new BubbleSeriesColorVerification(ControlElement, Value, "BubbleSeriesColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The color value is a string read through CastAs<T>().
            string expPropValue = frameworkElement.CastAs<ChartSeriesBubble>().BubbleSeriesColorValue;

            this.Initialize("bubble", frameworkElement, expPropValue);

            return true;
        }
    }

    public class BubbleSeriesRadiusQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "bubble series radius";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The radius check is the only one in this group that also gets the description.
            return new BubbleSeriesRadiusVerification(ControlElement, Value, "Radius", PropertyDescription);
        }
        
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The radius is captured as a double. A target that is not a FrameworkElement fails at
            // the cast above with InvalidCastException.
            double expPropValue = frameworkElement.CastAs<ChartSeriesBubble>().Radius;

            this.Initialize("bubble", frameworkElement, expPropValue);

            return true;
        }
    }

    public class BubbleSeriesTypeQuickTask : RadControlPropertyQuickTask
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
            return new BubbleSeriesTypeVerification(ControlElement, Value, "ChartType");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // ChartType is converted to text with ToString() before it is stored as the expected
            // value.
            string expPropValue = frameworkElement.As<ChartSeriesBubble>().ChartType.ToString();

            this.Initialize("bubble", frameworkElement, expPropValue);

            return true;
        }
    } 
}
