/*
 * Turns one current property of a picked gauge part (custom tick mark, label, linear bar, linear
 * range, marker or needle) into a verification step. Initialize casts the picked element to
 * FrameworkElement and reads the property by viewing the element as the gauge type through CastAs.
 * It then hands a type key, the element and the value read to the base Initialize. GetTask builds
 * the matching verification descriptor from the base's ControlElement and Value plus a property
 * name, and that descriptor must recognise the name. Colors and text are captured as strings,
 * heights and widths as doubles.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Gauge
{
    #region Using Directives

    using System;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Design.Translators.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    #endregion

    #region CustomTickMarkQuickTasks

    /// <summary>
    /// Quick task for a custom tick mark's selected color, captured as a string from
    /// SelectedTickColorValue and verified under that same property name.
    /// </summary>
    public class CustomTickMarkColorQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        /// <summary>
        /// Human-readable name of the checked property for this task.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "custom tick mark color";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // The descriptor gets the element and the captured color as the expected value, keyed
            // by the property name it must read back.
            return new CustomTickMarkColorVerification(ControlElement, Value, "SelectedTickColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The explicit cast assumes the picked element is a FrameworkElement; any other
            // ITargetElement makes it throw InvalidCastException before anything is captured.
            var selected = ((FrameworkElement)currentElement);
            // CastAs views the same element as a GaugeCustomTickMark so its color can be read;
            // this string becomes the expected value of the check.
            String value = selected.CastAs<Telerik.WebAii.Controls.Xaml.GaugeCustomTickMark>().SelectedTickColorValue;

            // 'customtickmark' is the key passed to the base together with the element and the
            // captured value.
            Initialize("customtickmark", selected, value);

            // Success is reported unconditionally; a problem surfaces only as an exception from
            // the cast or the property read above.
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Quick task for a custom tick mark's height, captured as a double.
    /// </summary>
    public class CustomTickMarkHeightQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get
            {
                return "custom tick mark height";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // PropertyDescription is passed on as well, because one dimensions descriptor class
            // serves both height and width and is told apart only by the property name
            // ('TickHeight' here).
            return new CustomTickMarkDimensionsVerification(ControlElement, Value, "TickHeight", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var selected = ((FrameworkElement)currentElement);
            // The height is read as a double and boxed when passed to the base Initialize.
            double value = selected.CastAs<Telerik.WebAii.Controls.Xaml.GaugeCustomTickMark>().TickHeight;

            Initialize("customtickmark", selected, value);

            return true;
        }

        #endregion
    }

    /// <summary>
    /// Quick task for a custom tick mark's width, the counterpart of the height task with
    /// 'TickWidth' as the property name.
    /// </summary>
    public class CustomTickMarkWidthQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get
            {
                return "custom tick mark width";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // Same descriptor class as the height task; only the property name and description
            // differ.
            return new CustomTickMarkDimensionsVerification(ControlElement, Value, "TickWidth", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var selected = ((FrameworkElement)currentElement);
            double value = selected.CastAs<Telerik.WebAii.Controls.Xaml.GaugeCustomTickMark>().TickWidth;

            Initialize("customtickmark", selected, value);

            return true;
        }

        #endregion
    }

    #endregion

    #region GaugeLabelQuickTasks

    /// <summary>
    /// Quick task for a gauge label's text.
    /// </summary>
    public class LabelTextQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get
            {
                return "label text";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // 'Text' is the one name LabelTextVerification.GetValueByProperty handles; any other
            // string would make that method throw InvalidOperationException.
            return new LabelTextVerification(ControlElement, Value, "Text");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var selected = ((FrameworkElement)currentElement);
            // The GaugeLabel view is cast back to FrameworkElement and Text is read from there,
            // the same way LabelTextVerification reads it.
            string value = ((FrameworkElement)selected.CastAs<Telerik.WebAii.Controls.Xaml.GaugeLabel>()).Text;

            // 'ticklabel' is the same key LabelTextVerification passes to its base.
            Initialize("ticklabel", selected, value);

            return true;
        }

        #endregion
    }

    /// <summary>
    /// Quick task for a gauge label's selected color, captured as a string.
    /// </summary>
    public class LabelColorQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get
            {
                return "label color";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            return new LabelColorVerification(ControlElement, Value, "SelectedLabelColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var selected = ((FrameworkElement)currentElement);
            // The color is read from the GaugeLabel view's SelectedLabelColorValue, the name also
            // handed to the verification in GetTask.
            String value = selected.CastAs<Telerik.WebAii.Controls.Xaml.GaugeLabel>().SelectedLabelColorValue;

            Initialize("ticklabel", selected, value);

            return true;
        }

        #endregion
    }

    #endregion
    #region LinearBarQuickTasks

    /// <summary>
    /// Quick task for a linear bar's selected color.
    /// </summary>
    public class LinearBarColorQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get
            {
                return "linear bar color";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // 'SelectedLinearBarColorValue' is the only name
            // LinearBarColorVerification.GetValueByProperty accepts; a different string makes the
            // check throw InvalidOperationException.
            return new LinearBarColorVerification(ControlElement, Value, "SelectedLinearBarColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var selected = ((FrameworkElement)currentElement);
            String value = selected.CastAs<Telerik.WebAii.Controls.Xaml.GaugeLinearBar>().SelectedLinearBarColorValue;

            // 'linearbar' matches the key LinearBarColorVerification gives its base.
            Initialize("linearbar", selected, value);

            return true;
        }

        #endregion
    }

    /// <summary>
    /// Quick task for a linear range's color.
    /// </summary>
    public class LinearRangeColorQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get
            {
                return "linear range color";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // LinearRange, Marker and Needle descriptors all use the name 'SelectedColorValue',
            // each reading it off its own gauge type.
            return new LinearRangeColorVerification(ControlElement, Value, "SelectedColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var selected = ((FrameworkElement)currentElement);
            String value = selected.CastAs<Telerik.WebAii.Controls.Xaml.GaugeLinearRange>().SelectedColorValue;

            // 'linearrange' matches the key LinearRangeColorVerification gives its base.
            Initialize("linearrange", selected, value);

            return true;
        }

        #endregion
    }

    #endregion
    #region MarkerQuickTasks

    /// <summary>
    /// Quick task for a marker's selected color.
    /// </summary>
    public class MarkerColorQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get
            {
                return "marker color";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // 'SelectedColorValue' is the one name MarkerColorVerification handles.
            return new MarkerColorVerification(ControlElement, Value, "SelectedColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var selected = ((FrameworkElement)currentElement);
            String value = selected.CastAs<Telerik.WebAii.Controls.Xaml.GaugeMarker>().SelectedColorValue;

            Initialize("marker", selected, value);

            return true;
        }

        #endregion
    }

	/// <summary>
	/// Quick task for a marker's height, one of the two tasks
	/// MarkerDimensionsVerification.GetQuickTasks offers.
	/// </summary>
	public class MarkerHeightQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get
            {
                return "marker height";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // 'MarkerHeight' is one of the two names MarkerDimensionsVerification switches on;
            // PropertyDescription becomes that descriptor's description.
            return new MarkerDimensionsVerification(ControlElement, Value, "MarkerHeight", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var selected = ((FrameworkElement)currentElement);
            double value = selected.CastAs<Telerik.WebAii.Controls.Xaml.GaugeMarker>().MarkerHeight;

            // The double height is passed to the base under the 'marker' key, the same key the
            // marker descriptors use.
            Initialize("marker", selected, value);

            return true;
        }

        #endregion
    }

    /// <summary>
    /// Quick task for a marker's width, the second entry of
    /// MarkerDimensionsVerification.GetQuickTasks.
    /// </summary>
    public class MarkerWidthQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get
            {
                return "marker width";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // 'MarkerWidth' is the other name MarkerDimensionsVerification switches on.
            return new MarkerDimensionsVerification(ControlElement, Value, "MarkerWidth", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var selected = ((FrameworkElement)currentElement);
            double value = selected.CastAs<Telerik.WebAii.Controls.Xaml.GaugeMarker>().MarkerWidth;

            Initialize("marker", selected, value);

            return true;
        }

        #endregion
    }

    #endregion  

    #region NeedleQuickTasks

    /// <summary>
    /// Quick task for a needle's selected color.
    /// </summary>
    public class NeedleColorQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get
            {
                return "needle color";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // 'SelectedColorValue' is the one name NeedleColorVerification handles.
            return new NeedleColorVerification(ControlElement, Value, "SelectedColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var selected = ((FrameworkElement)currentElement);
            String value = selected.CastAs<Telerik.WebAii.Controls.Xaml.GaugeNeedle>().SelectedColorValue;

            // 'needle' matches the key NeedleColorVerification passes to its base.
            Initialize("needle", selected, value);

            return true;
        }

        #endregion
    }

    #endregion
}
