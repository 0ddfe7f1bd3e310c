/*
 * Defines four quick tasks for an area chart series, one for each of these properties: label text,
 * start point X, start point Y and chart type. Each Initialize casts the target to a
 * FrameworkElement, reads the property's current value through the ChartSeriesArea wrapper, and
 * passes "area", the element and that value to the base Initialize. Each GetTask builds a
 * verification descriptor from the inherited ControlElement and Value plus the property name as a
 * string. The two start point tasks share one descriptor type and differ only in the name and
 * description they pass.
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
    public class AreaSeriesLabelTextQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "area series label text";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The name string must match the property read in Initialize, so the descriptor checks
            // the same property whose value was captured.
            return new AreaSeriesLabelTextVerification(ControlElement, Value, "LabelText");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // This is an explicit cast, so a target that is not a FrameworkElement throws
            // InvalidCastException rather than making Initialize return false.
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // Text values are read through As<T>(), while the numeric start point tasks below use
            // CastAs<T>().
            string expPropValue = frameworkElement.As<ChartSeriesArea>().LabelText;

            this.Initialize("area", frameworkElement, expPropValue);

            // Initialize has no false path, so any failure shows up only as an exception from the
            // cast or the read.
            return true;
        }
    }

    public class AreaSeriesStartPointXPropertyQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "start point x";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // This descriptor type is shared with the Y task. "StartPointX" selects the coordinate
            // to verify, and PropertyDescription labels it.
            return new AreaSeriesStartEndPointPropertyVerification(ControlElement, Value, "StartPointX", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // The value is captured as a double, unlike the string values of the label and type
            // tasks.
            double expPropValue = frameworkElement.CastAs<ChartSeriesArea>().StartPointX;

            this.Initialize("area", frameworkElement, expPropValue);

            return true;
        }
    }

    public class AreaSeriesStartPointYPropertyQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "start point y";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new AreaSeriesStartEndPointPropertyVerification(ControlElement, Value, "StartPointY", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // Keep this read paired with the "StartPointY" name passed in GetTask.
            double expPropValue = frameworkElement.CastAs<ChartSeriesArea>().StartPointY;

            this.Initialize("area", frameworkElement, expPropValue);

            return true;
        }
    }

    public class AreaSeriesTypeQuickTask : RadControlPropertyQuickTask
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
            return new AreaSeriesTypeVerification(ControlElement, Value, "ChartType");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement frameworkElement = (FrameworkElement)currentElement;
            // ChartType is converted with ToString(), so the expected value is stored as text
            // rather than as the typed value.
            string expPropValue = frameworkElement.As<ChartSeriesArea>().ChartType.ToString();

            this.Initialize("area", frameworkElement, expPropValue);

            return true;
        }
    } 
}
