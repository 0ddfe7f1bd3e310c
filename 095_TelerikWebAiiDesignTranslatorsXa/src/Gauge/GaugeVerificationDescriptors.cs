/*
 * Serializable verification descriptors for gauge parts, one class per part and kind of check:
 * string-valued color and text checks, and double-valued height and width checks. Each class gives
 * its base a type key and the gauge type; the full constructor also passes the element, the
 * expected value, the property name and a description. GetValueByProperty reads the live value for
 * a named property off the element viewed through CastAs, and throws InvalidOperationException for
 * any name it does not handle. String descriptors accept exactly one property name and double
 * descriptors exactly two. GetQuickTasks returns new quick task objects whose GetTask creates
 * descriptors of these classes.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Gauge
{
    #region Using Directives

    using System;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design; 
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;    
     
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    #endregion

    #region RadGaugeLabelTextVerification

    /// <summary>
    /// Checks a gauge label's text as a string; the data contract name stays
    /// RadGaugeLabelTextVerification even if the class is renamed.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadGaugeLabelTextVerification")]
    public class LabelTextVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        /// <summary>
        /// Builds a descriptor from only the key and gauge type, with no element, value or property
        /// name; 'ticklabel' is the same key LabelTextQuickTask uses.
        /// </summary>
        public LabelTextVerification() : base("ticklabel", typeof(GaugeLabel)) { }

        /// <summary>
        /// The description 'Label text' is fixed here instead of coming from the caller, unlike the
        /// dimension descriptors.
        /// </summary>
        public LabelTextVerification(
            FrameworkElement element,
            object value,
            string propertyName)
            : base("ticklabel", element, value, typeof(GaugeLabel), propertyName, "Label text")
        {

        }

        /// <summary>
        /// Reads the live value for the property being verified; only 'Text' is handled, read
        /// through the FrameworkElement base of the label.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            GaugeLabel l = ControlElement.CastAs<GaugeLabel>();
            string pn = name;

            // A null name fails this test and reaches the throw, as does any unknown name such as
            // 'Color'.
            if (pn != null && pn == "Text")
            {
                return ((FrameworkElement)l).Text;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #region IQuickTask Members

        /// <summary>
        /// Returns a new one-element array on each call, holding the quick task whose GetTask
        /// builds this descriptor type.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {

            IQuickTask[] results = new IQuickTask[1];
            results[0] = new LabelTextQuickTask();
            return results;
        }

        #endregion
    }

    #endregion
    #region RadGauge[Linear-Type]ColorVerification

    /// <summary>
    /// Checks a linear bar's selected color as a string under the 'linearbar' key.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadGaugeLinearBarColorVerification")]
    public class LinearBarColorVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public LinearBarColorVerification() : base("linearbar", typeof(GaugeLinearBar)) { }

        public LinearBarColorVerification(
            FrameworkElement element,
            object value,
            string propertyName)
            : base("linearbar", element, value, typeof(GaugeLinearBar), propertyName, "Gauge linear bar color")
        {

        }

        /// <summary>
        /// Only 'SelectedLinearBarColorValue' is handled; LinearBarColorQuickTask passes exactly
        /// that name, and every other name throws.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
			GaugeLinearBar l = ControlElement.CastAs<GaugeLinearBar>();
            string pn = name;

            if (pn != null && pn == "SelectedLinearBarColorValue")
            {
			    return l.SelectedLinearBarColorValue;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #region IQuickTask Members

        /// <summary>
        /// The array size must match the number of entries assigned, or the assignment throws
        /// IndexOutOfRangeException.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {

            IQuickTask[] results = new IQuickTask[1];
            results[0] = new LinearBarColorQuickTask();
            return results;
        }

        #endregion
    }

    /// <summary>
    /// Checks a linear range's color as a string under the 'linearrange' key.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadGaugeLinearRangeColorVerification")]
    public class LinearRangeColorVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public LinearRangeColorVerification() : base("linearrange", typeof(GaugeLinearRange)) { }

        public LinearRangeColorVerification(
            FrameworkElement element,
            object value,
            string propertyName)
            : base("linearrange", element, value, typeof(GaugeLinearRange), propertyName, "Gauge linear range color")
        {

        }

        /// <summary>
        /// Only 'SelectedColorValue' is handled; a null or other name throws
        /// InvalidOperationException.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
			GaugeLinearRange l = ControlElement.CastAs<GaugeLinearRange>();
            string pn = name;

            if (pn != null && pn == "SelectedColorValue")
            {
			    return l.SelectedColorValue;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #region IQuickTask Members

        /// <summary>
        /// Offers only the linear range color quick task.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {

            IQuickTask[] results = new IQuickTask[1];
            results[0] = new LinearRangeColorQuickTask();
            return results;
        }

        #endregion
    }
    #endregion
    #region RadGauge[Marker]ColorVerification

    /// <summary>
    /// Checks a marker's selected color as a string; shares the 'marker' key with
    /// MarkerDimensionsVerification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadGaugeMarkerColorVerification")]
    public class MarkerColorVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public MarkerColorVerification() : base("marker", typeof(GaugeMarker)) { }

        public MarkerColorVerification(
            FrameworkElement element,
            object value,
            string propertyName)
            : base("marker", element, value, typeof(GaugeMarker), propertyName, "Gauge marker color")
        {

        }

        /// <summary>
        /// Only 'SelectedColorValue' is handled, read from the GaugeMarker view of the element.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
			GaugeMarker m = ControlElement.CastAs<GaugeMarker>();
            string pn = name;

            if (pn != null && pn == "SelectedColorValue")
            {
			    return m.SelectedColorValue;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #region IQuickTask Members

        /// <summary>
        /// Offers only the marker color quick task; the marker size tasks come from
        /// MarkerDimensionsVerification.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {

            IQuickTask[] results = new IQuickTask[1];
            results[0] = new MarkerColorQuickTask();
            return results;
        }

        #endregion
    }

	/// <summary>
	/// Checks a marker's height or width as a double; one class covers both because the property
	/// name picks the dimension.
	/// </summary>
	[Serializable]
    [DataContract(Name = "RadGaugeMarkerDimensionsVerification")]
    public class MarkerDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public MarkerDimensionsVerification() : base("marker", typeof(GaugeMarker)) { }

        /// <summary>
        /// The description comes from the caller, which for the marker quick tasks is their
        /// PropertyDescription, e.g. 'marker height'.
        /// </summary>
        public MarkerDimensionsVerification(
           FrameworkElement element,
           object value,
           string propertyName,
           string propertyDescription)
            : base("marker", element, value, typeof(GaugeMarker), propertyName, propertyDescription)
        {

        }

        /// <summary>
        /// Returns the chosen dimension as a boxed double; a null name matches no case and, like
        /// any other name, falls through to the throw.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            GaugeMarker m = ControlElement.CastAs<GaugeMarker>();

            switch (name)
            {
                case "MarkerHeight":
                    return m.MarkerHeight;

                case "MarkerWidth":
                    return m.MarkerWidth;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #region IQuickTask Members

        /// <summary>
        /// Two tasks, height first then width; adding one means growing the array size as well, or
        /// the assignment throws IndexOutOfRangeException.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {

            IQuickTask[] results = new IQuickTask[2];
            results[0] = new MarkerHeightQuickTask();
            results[1] = new MarkerWidthQuickTask();
            return results;
        }

        #endregion
    }

    #endregion  

    #region RadGauge[Needle]ColorVerification

    /// <summary>
    /// Checks a needle's selected color as a string under the 'needle' key.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadGaugeNeedleColorVerification")]
    public class NeedleColorVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public NeedleColorVerification() : base("needle", typeof(GaugeNeedle)) { }

        public NeedleColorVerification(
            FrameworkElement element,
            object value,
            string propertyName)
            : base("needle", element, value, typeof(GaugeNeedle), propertyName, "Gauge needle color")
        {

        }

        /// <summary>
        /// Only 'SelectedColorValue' is handled; everything else throws InvalidOperationException.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
			GaugeNeedle n = ControlElement.CastAs<GaugeNeedle>();
            string pn = name;

            if (pn != null && pn == "SelectedColorValue")
            {
			    return n.SelectedColorValue;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #region IQuickTask Members

        /// <summary>
        /// Offers only the needle color quick task.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {

            IQuickTask[] results = new IQuickTask[1];
            results[0] = new NeedleColorQuickTask();
            return results;
        }

        #endregion
    }

    /// <summary>
    /// Checks a needle's height or width as a double under the same 'needle' key as the color
    /// descriptor.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadGaugeNeedleDimensionsVerification")]
    public class NeedleDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public NeedleDimensionsVerification() : base("needle", typeof(GaugeNeedle)) { }

        public NeedleDimensionsVerification(
           FrameworkElement element,
           object value,
           string propertyName,
           string propertyDescription)
            : base("needle", element, value, typeof(GaugeNeedle), propertyName, propertyDescription)
        {

        }

        /// <summary>
        /// 'NeedleHeight' and 'NeedleWidth' are the two accepted names; any other name, null
        /// included, throws.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            GaugeNeedle n = ControlElement.CastAs<GaugeNeedle>();

            switch (name)
            {
                case "NeedleHeight":
                    return n.NeedleHeight;

                case "NeedleWidth":
                    return n.NeedleWidth;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #region IQuickTask Members

        /// <summary>
        /// Returns the needle height and width quick tasks in that order.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {

            IQuickTask[] results = new IQuickTask[2];
            results[0] = new NeedleHeightQuickTask();
            results[1] = new NeedleWidthQuickTask();
            return results;
        }

        #endregion
    }

    #endregion  

    #region RadGauge[NumericIndicator]DimensionsVerification

    /// <summary>
    /// Checks a numeric indicator's height or width as a double under the 'numericindicator' key.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadGaugeNumericIndicatorDimensionsVerification")]
    public class NumericIndicatorDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public NumericIndicatorDimensionsVerification() : base("numericindicator", typeof(GaugeNumericIndicator)) { }

        public NumericIndicatorDimensionsVerification(
           FrameworkElement element,
           object value,
           string propertyName,
           string propertyDescription)
            : base("numericindicator", element, value, typeof(GaugeNumericIndicator), propertyName, propertyDescription)
        {

        }

        /// <summary>
        /// 'IndicatorHeight' and 'IndicatorWidth' are the two accepted names; any other name, null
        /// included, throws.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            GaugeNumericIndicator ni = ControlElement.CastAs<GaugeNumericIndicator>();

            switch (name)
            {
                case "IndicatorHeight":
                    return ni.IndicatorHeight;

                case "IndicatorWidth":
                    return ni.IndicatorWidth;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #region IQuickTask Members

        /// <summary>
        /// Returns the numeric indicator height and width quick tasks in that order.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {

            IQuickTask[] results = new IQuickTask[2];
            results[0] = new NumericIndicatorHeightQuickTask();
            results[1] = new NumericIndicatorWidthQuickTask();
            return results;
        }

        #endregion
    }

    #endregion

    #region RadGauge[Radial-Type]ColorVerification

    /// <summary>
    /// Checks a radial bar's selected color as a string under the 'radialbar' key.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadGaugeRadialBarColorVerification")]
    public class RadialBarColorVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public RadialBarColorVerification() : base("radialbar", typeof(GaugeRadialBar)) { }

        public RadialBarColorVerification(
            FrameworkElement element,
            object value,
            string propertyName)
            : base("radialbar", element, value, typeof(GaugeRadialBar), propertyName, "Gauge radial bar color")
        {

        }

        /// <summary>
        /// Only 'SelectedRadialBarColorValue' is handled, unlike the radial range, which uses
        /// 'SelectedColorValue'.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
			GaugeRadialBar r = ControlElement.CastAs<GaugeRadialBar>();
            string pn = name;

            if (pn != null && pn == "SelectedRadialBarColorValue")
            {
			    return r.SelectedRadialBarColorValue;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #region IQuickTask Members

        /// <summary>
        /// Offers only the radial bar color quick task.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {

            IQuickTask[] results = new IQuickTask[1];
            results[0] = new RadialBarColorQuickTask();
            return results;
        }

        #endregion
    }

    /// <summary>
    /// Checks a radial range's color as a string under the 'radialrange' key.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadGaugeRadialRangeColorVerification")]
    public class RadialRangeColorVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public RadialRangeColorVerification() : base("radialrange", typeof(GaugeRadialRange)) { }

        public RadialRangeColorVerification(
            FrameworkElement element,
            object value,
            string propertyName)
            : base("radialrange", element, value, typeof(GaugeRadialRange), propertyName, "Gauge radial range color")
        {

        }

        /// <summary>
        /// Only 'SelectedColorValue' is handled; a null or other name throws.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
			GaugeRadialRange r = ControlElement.CastAs<GaugeRadialRange>();
            string pn = name;

            if (pn != null && pn == "SelectedColorValue")
            {
			    return r.SelectedColorValue;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #region IQuickTask Members

        /// <summary>
        /// Offers only the radial range color quick task.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {

            IQuickTask[] results = new IQuickTask[1];
            results[0] = new RadialRangeColorQuickTask();
            return results;
        }

        #endregion
    }
    #endregion

    #region RadGauge[StateIndicator]DimensionsVerification

    /// <summary>
    /// Checks a state indicator's height or width as a double under the 'stateindicator' key.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadGaugeStateIndicatorDimensionsVerification")]
    public class StateIndicatorDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public StateIndicatorDimensionsVerification() : base("stateindicator", typeof(GaugeStateIndicator)) { }

        public StateIndicatorDimensionsVerification(
           FrameworkElement element,
           object value,
           string propertyName,
           string propertyDescription)
            : base("stateindicator", element, value, typeof(GaugeStateIndicator), propertyName, propertyDescription)
        {

        }

        /// <summary>
        /// 'StateHeight' and 'StateWidth' are the two accepted names; any other name, null
        /// included, throws.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            GaugeStateIndicator si = ControlElement.CastAs<GaugeStateIndicator>();

            switch (name)
            {
                case "StateHeight":
                    return si.StateHeight;

                case "StateWidth":
                    return si.StateWidth;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #region IQuickTask Members

        /// <summary>
        /// Returns the state indicator height and width quick tasks in that order.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {

            IQuickTask[] results = new IQuickTask[2];
            results[0] = new StateIndicatorHeightQuickTask();
            results[1] = new StateIndicatorWidthQuickTask();
            return results;
        }

        #endregion
    }

    #endregion

    #region RadGauge[Tick]ColorVerification

    /// <summary>
    /// Checks a tick's selected color as a string under the 'tick' key, shared with
    /// TickDimensionsVerification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadGaugeTickColorVerification")]
    public class TickColorVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public TickColorVerification() : base("tick", typeof(GaugeTick)) { }

        public TickColorVerification(
            FrameworkElement element,
            object value,
            string propertyName)
            : base("tick", element, value, typeof(GaugeTick), propertyName, "Gauge tick color")
        {

        }

        /// <summary>
        /// Only 'SelectedTickColorValue' is handled, read from the GaugeTick view of the element.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
			GaugeTick t = ControlElement.CastAs<GaugeTick>();
            string pn = name;

            if (pn != null && pn == "SelectedTickColorValue")
            {
			    return t.SelectedTickColorValue;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #region IQuickTask Members

        /// <summary>
        /// Offers only the tick color quick task.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {

            IQuickTask[] results = new IQuickTask[1];
            results[0] = new TickColorQuickTask();
            return results;
        }

        #endregion
    }
    #endregion
    #region RadGaug[Tick][Custom-Type]DimensionsVerification

    /// <summary>
    /// Checks a tick's height or width as a double under the 'tick' key.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadGaugeTickDimensionsVerification")]
    public class TickDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public TickDimensionsVerification() : base("tick", typeof(GaugeTick)) { }

        public TickDimensionsVerification(
           FrameworkElement element,
           object value,
           string propertyName,
           string propertyDescription)
            : base("tick", element, value, typeof(GaugeTick), propertyName, propertyDescription)
        {

        }

        /// <summary>
        /// 'TickHeight' and 'TickWidth' are the two accepted names; any other name, null included,
        /// throws InvalidOperationException.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            GaugeTick t = ControlElement.CastAs<GaugeTick>();

            switch (name)
            {
                case "TickHeight":
                    return t.TickHeight;

                case "TickWidth":
                    return t.TickWidth;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #region IQuickTask Members

        /// <summary>
        /// Returns the tick height and width quick tasks in that order, in a fresh array on each
        /// call.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {

            IQuickTask[] results = new IQuickTask[2];
            results[0] = new TickHeightQuickTask();
            results[1] = new TickWidthQuickTask();
            return results;
        }

        #endregion
    }

    #endregion
}
