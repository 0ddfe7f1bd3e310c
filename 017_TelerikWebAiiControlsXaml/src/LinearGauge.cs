using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class represents the structure of the LinearGauge control found in the 
    /// Silverlight UI. After casting AutomationReference instances to this type
    /// you gain access to many specilogized methods.
    /// </summary>
    public class LinearGauge : ArtOfTest.WebAii.Silverlight.UI.ContentControl
    {
        public LinearGauge() : base()
        { }

        /// <summary>
        /// Return RadGaugeLinear ranges.
        /// </summary>
        public System.Collections.Generic.IList<GaugeLinearRange> Ranges
        {
            get
            {
                // Searched again on every read, so two reads can return different lists if the
                // tree changed between them.
                return Find.AllByType<GaugeLinearRange>();
            }
        }

        /// <summary>
        /// Return RadGaugeLinear labels.
        /// </summary>
        public System.Collections.Generic.IList<GaugeLabel> Labels
        {
            get
            {
                // Searches the whole subtree under this gauge, so labels belonging to nested
                // elements are included as well.
                return Find.AllByType<GaugeLabel>();
            }
        }

        /// <summary>
        /// Return RadGaugeLinear ticks.
        /// </summary>
        public System.Collections.Generic.IList<GaugeTick> Ticks
        {
            get
            {
                // Each read runs a new search; keep the result in a local variable when indexing
                // it several times.
                return Find.AllByType<GaugeTick>();
            }
        }

        /// <summary>
        /// Return RadGaugeLinear barts.
        /// </summary>
        public System.Collections.Generic.IList<GaugeLinearBar> LinearBars
        {
            get
            {
                // Each read runs a new search of the subtree and returns an empty list when there
                // are no bars.
                return Find.AllByType<GaugeLinearBar>();
            }
        }

        /// <summary>
        /// Return RadGaugeLinear markers.
        /// </summary>
        public System.Collections.Generic.IList<GaugeMarker> Markers
        {
            get
            {
                // Each read runs a new search, so the returned markers reflect the tree at the
                // time of the call.
                return Find.AllByType<GaugeMarker>();
            }
        }

        /// <summary>
        /// Return RadGaugeLinear state indicator.
        /// </summary>
        public System.Collections.Generic.IList<GaugeStateIndicator> StateIndicator
        {
            get
            {
                // Returns every state indicator found in the subtree, not just a single one.
                return Find.AllByType<GaugeStateIndicator>();
            }
        }

        /// <summary>
        /// Return RadGaugeLinear numeric indicator.
        /// </summary>
        public System.Collections.Generic.IList<GaugeNumericIndicator> NumericIndicator
        {
            get
            {
                return Find.AllByType<GaugeNumericIndicator>();
            }
        }

        /// <summary>
        /// Return RadGaugeLinear custom tick mark.
        /// </summary>
        public System.Collections.Generic.IList<GaugeCustomTickMark> CustomTickMark
        {
            get
            {
                // Returns every custom tick mark found in the subtree, searched again on each
                // read.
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
            // Adds no state of its own; all collections are searched lazily through the properties
            // above.
            base.AssignReference(reference);
        }
    }
}
