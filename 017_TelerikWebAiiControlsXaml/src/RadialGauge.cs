using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using System.Windows;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class represents the structure of the RadialGauge control found in the 
    /// Silverlight UI. After casting AutomationReference instances to this type
    /// you gain access to many specilogized methods.
    /// </summary>
    public class RadialGauge : ArtOfTest.WebAii.Silverlight.UI.ContentControl
    {
        public RadialGauge() : base()
        { }

        /// <summary>
        /// Return RadGaugeRadial labels.
        /// </summary>
        public System.Collections.Generic.IList<GaugeLabel> Labels
        {
            get
            {
                // Searched again on every read; the labels' colours are captured when each
                // GaugeLabel is cast.
                return Find.AllByType<GaugeLabel>();
            }
        }

        /// <summary>
        /// Return RadGaugeRadial ranges.
        /// </summary>
        public System.Collections.Generic.IList<GaugeRadialRange> Ranges
        {
            get
            {
                // Each read runs a new search, so the list reflects the tree at the time of the
                // call.
                return Find.AllByType<GaugeRadialRange>();
            }
        }

        /// <summary>
        /// Return RadGaugeRadial ticks.
        /// </summary>
        public System.Collections.Generic.IList<GaugeTick> Ticks
        {
            get
            {
                // Each read runs a new search of the subtree and returns an empty list when there
                // are no ticks.
                return Find.AllByType<GaugeTick>();
            }
        }

        /// <summary>
        /// Return RadGaugeRadial radial bart.
        /// </summary>
        public System.Collections.Generic.IList<GaugeRadialBar> RadialBars
        {
            get
            {
                // Each read runs a new search, so keep the result in a local variable when using
                // it several times.
                return Find.AllByType<GaugeRadialBar>();
            }
        }

        /// <summary>
        /// Return RadGaugeRadial markers.
        /// </summary>
        public System.Collections.Generic.IList<GaugeMarker> Markers
        {
            get
            {
                return Find.AllByType<GaugeMarker>();
            }
        }

        /// <summary>
        /// Return RadGaugeRadial state indicator.
        /// </summary>
        public System.Collections.Generic.IList<GaugeStateIndicator> StateIndicator
        {
            get
            {
                return Find.AllByType<GaugeStateIndicator>();
            }
        }

        /// <summary>
        /// Return RadGaugeRadial numeric indicator.
        /// </summary>
        public System.Collections.Generic.IList<GaugeNumericIndicator> NumericIndicator
        {
            get
            {
                return Find.AllByType<GaugeNumericIndicator>();
            }
        }

        /// <summary>
        /// Return RadGaugeRadial needle.
        /// </summary>
        public System.Collections.Generic.IList<GaugeNeedle> Needle
        {
            get
            {
                // Returns a list even though the property name is singular; it may hold zero or
                // several needles.
                return Find.AllByType<GaugeNeedle>();
            }
        }

        /// <summary>
        /// Return RadGaugeRadial custom tick mark.
        /// </summary>
        public System.Collections.Generic.IList<GaugeCustomTickMark> CustomTickMark
        {
            get
            {
                // Searched again on each read, so the result follows the current visual tree.
                return Find.AllByType<GaugeCustomTickMark>();
            }
        }

        /// <summary>
        /// This method is called internally by the framework after it instantiates a 
        /// RadGauge reference. This is where any properties, collections, or sub-objects
        /// are inspected and retrieved.
        /// <remarks>
        /// This method should never be called directly by the user. Only from overriden versions.
        /// </remarks>
        /// </summary>
        /// <param name="reference">
        /// <see cref="AutomationReference"/> instance returned by the Find.ElementByXYZ methods.
        /// </param>
        public override void AssignReference(AutomationReference reference)
        {
            // Adds no state of its own; every collection is found lazily through the properties
            // above.
            base.AssignReference(reference);
        }
    }
}
