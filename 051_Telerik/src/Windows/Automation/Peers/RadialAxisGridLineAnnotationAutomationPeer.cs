using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// A class that implements <see cref="FrameworkElementAutomationPeer"/> and provides information about the <see cref="RadialAxisGridLineAnnotation"/> class.
    /// </summary>
    public class RadialAxisGridLineAnnotationAutomationPeer : ChartAnnotationAutomationPeer, IValueProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadialAxisGridLineAnnotationAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The <see cref="RadialAxisGridLineAnnotation"/> that is associated with this <see cref="RadialAxisGridLineAnnotationAutomationPeer"/>.</param>
        public RadialAxisGridLineAnnotationAutomationPeer(RadialAxisGridLineAnnotation owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Reads the annotation's Value through its own ToString. SetValue, by contrast, parses
        /// with the invariant culture.
        /// </summary>
        string IValueProvider.Value
        {
            get
            {
                return this.OwningAnnotation.Value.ToString();
            }
        }

        /// <summary>
        /// Always writable. SetValue decides by the radial axis type how the text is applied.
        /// </summary>
        bool IValueProvider.IsReadOnly
        {
            get
            {
                return false;
            }
        }

        internal RadialAxisGridLineAnnotation OwningAnnotation
        {
            get
            {
                return this.Owner as RadialAxisGridLineAnnotation;
            }
        }

        /// <summary>
        /// Found by walking up the visual tree from the annotation to the enclosing RadPolarChart.
        /// </summary>
        internal RadPolarChart OwningChart
        {
            get
            {
                return OwningAnnotation.GetVisualParent<RadPolarChart>();
            }
        }

        /// <summary>
        /// On a NumericRadialAxis the text must parse as a double, e.g. "12.5". Any other radial
        /// axis receives the raw string.
        /// </summary>
        void IValueProvider.SetValue(string value)
        {
            Axis radialAxis = this.OwningChart.RadialAxis;
            if (radialAxis is NumericRadialAxis)
            {
                double d;
                // NumberStyles.Float with the invariant culture accepts a sign, a '.' decimal
                // point, an exponent and surrounding whitespace, but no thousands separator.
                // "1.2e3" gives 1200, while "1,200" fails.
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    this.OwningAnnotation.Value = d;
                }
                else
                {
                    // Text that does not parse leaves Value unchanged and raises the exception to
                    // the automation client.
                    throw new ArgumentException("Value cannot be converted from a string to a double format the control recognizes.");
                }
            }
            else
            {
                // Non-numeric axes get the text exactly as typed, with no parsing here.
                this.OwningAnnotation.Value = value;
            }
        }

        /// <summary>
        /// Returns the object that supports the specified control pattern.
        /// </summary>
        /// <param name="patternInterface">A <see cref="PatternInterface"/> enumeration value.</param>
        /// <returns>This peer for the Value pattern; otherwise, null.</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Only the Value pattern is exposed. Every other pattern returns null without asking
            // the base.
            if (patternInterface == PatternInterface.Value)
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// The five entries are added after the base list, and only when the owner is a
        /// RadialAxisGridLineAnnotation.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> pairs = base.GetCustomPropertyValuesCore();
            RadialAxisGridLineAnnotation line = this.Owner as RadialAxisGridLineAnnotation;

            if (line != null)
            {
                pairs.Add(new PropertyValuePair("ClipToPlotArea", line.ClipToPlotArea));
                pairs.Add(new PropertyValuePair("Stroke", line.Stroke));
                pairs.Add(new PropertyValuePair("StrokeThickness", line.StrokeThickness));
                pairs.Add(new PropertyValuePair("DashArray", line.DashArray));
                pairs.Add(new PropertyValuePair("Value", line.Value));
            }

            return pairs;
        }

        /// <summary>
        /// Gets the name of the <see cref="RadialAxisGridLineAnnotation"/> represented by this <see cref="RadialAxisGridLineAnnotationAutomationPeer"/>.
        /// </summary>
        /// <returns>A string that contains "RadialAxisGridLineAnnotation".</returns>
        protected override string GetHelpTextCore()
        {
            // Fixed, non-localized type name used as help text.
            return "RadialAxisGridLineAnnotation";
        }
    }
}
