/*
 * Defines five quick tasks for a doughnut chart series: color, label text, start angle, sweep
 * angle and chart type. Each Initialize casts the target to a FrameworkElement, reads one property
 * through the ChartSeriesDoughnut wrapper and passes "doughnut", the element and the value to the
 * base Initialize. The label text and chart type reads first cast the wrapper to ChartSeriesPie.
 * GetTask builds a verification descriptor from the inherited ControlElement and Value plus the
 * property name. The two angle tasks share one descriptor type.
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
    public class DoughnutSeriesColorQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "doughnut series color";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The name must match DoughnutSeriesColorValue, which Initialize reads.
            return new DoughnutSeriesColorVerification(ControlElement, Value, "DoughnutSeriesColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // This is an explicit cast, so a target that is not a FrameworkElement throws
            // InvalidCastException.
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The color is read as a string through CastAs<T>().
            string expPropValue = frameworkElement.CastAs<ChartSeriesDoughnut>().DoughnutSeriesColorValue;

            this.Initialize("doughnut", frameworkElement, expPropValue);

            return true;
        }
    }

    public class DoughnutSeriesLabelTextQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "doughnut series label text";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new DoughnutSeriesLabelTextVerification(ControlElement, Value, "LabelText");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The wrapper is cast to ChartSeriesPie before LabelText is read, so the member is
            // resolved on ChartSeriesPie, not on ChartSeriesDoughnut. A failing cast throws
            // InvalidCastException.
            string expPropValue = ((ChartSeriesPie)frameworkElement.As<ChartSeriesDoughnut>()).LabelText;

            this.Initialize("doughnut", frameworkElement, expPropValue);

            return true;
        }
    }

    public class DoughnutSeriesStartAngleQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "doughnut start angle";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The start and sweep tasks share this descriptor. "DoughnutStartAngle" picks the
            // angle, and the description labels it.
            return new DoughnutSeriesStartSweepAngleVerification(ControlElement, Value, "DoughnutStartAngle", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The start angle is captured as a double.
            double expPropValue = frameworkElement.CastAs<ChartSeriesDoughnut>().DoughnutStartAngle;

            this.Initialize("doughnut", frameworkElement, expPropValue);

            return true;
        }
    }

    public class DoughnutSeriesSweepAngleQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "doughnut sweep angle";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Same descriptor as the start angle task. Only the name and description change.
            return new DoughnutSeriesStartSweepAngleVerification(ControlElement, Value, "DoughnutSweepAngle", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The sweep angle is captured as a double. Keep it paired with "DoughnutSweepAngle"
            // above.
            double expPropValue = frameworkElement.CastAs<ChartSeriesDoughnut>().DoughnutSweepAngle;

            this.Initialize("doughnut", frameworkElement, expPropValue);

            return true;
        }
    }

    public class DoughnutSeriesTypeQuickTask : RadControlPropertyQuickTask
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
            return new DoughnutSeriesTypeVerification(ControlElement, Value, "ChartType");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // As with the label text, ChartType is read through ChartSeriesPie, then stored as its
            // ToString() text.
            string expPropValue = ((ChartSeriesPie)frameworkElement.As<ChartSeriesDoughnut>()).ChartType.ToString();

            this.Initialize("doughnut", frameworkElement, expPropValue);

            return true;
        }
    } 
}
