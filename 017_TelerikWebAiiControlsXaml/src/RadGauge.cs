using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class represents the structure of the RadGauge control found in the 
    /// Silverlight UI. After casting AutomationReference instances to this type
    /// you gain access to many specilogized methods.
    /// </summary>
    public class RadGauge : ArtOfTest.WebAii.Silverlight.UI.ContentControl
    {
        /// <summary>
        /// Filled once in AssignReference and never refreshed; null when no LinearGauge exists
        /// under this control.
        /// </summary>
        private LinearGauge linear;
        /// <summary>
        /// Filled once in AssignReference and never refreshed; null when no RadialGauge exists
        /// under this control.
        /// </summary>
        private RadialGauge radial;

        public RadGauge():base()
        { }

        /// <summary>
        /// Gets the linear gauge from the visual tree.
        /// </summary>
        public LinearGauge Linear
        {
            // Returns the value captured at AssignReference time, so a gauge added to the visual
            // tree later is not seen here.
            get 
            {
                return linear;
            }
        }

        /// <summary>
        /// Gets the radial gauge from the visual tree.
        /// </summary>
        public RadialGauge Radial
        { 
            // Returns the value captured at AssignReference time; null if the gauge has no radial
            // part.
            get 
            {
                return radial; 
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
            // Must run first, because Find searches beneath the reference that the base call
            // assigns.
            base.AssignReference(reference);

            // Initialize LinearGauge.
            System.Collections.Generic.IList<ArtOfTest.WebAii.Silverlight.FrameworkElement> elementLinear = Find.AllByType("LinearGauge");
            // Only the first match is kept; further LinearGauge elements under this control are
            // ignored, and no match gives null rather than an exception.
            this.linear = (elementLinear.Count == 0 ? null : elementLinear[0].CastAs<LinearGauge>());

            // Initialize RadialGauge.
            System.Collections.Generic.IList<ArtOfTest.WebAii.Silverlight.FrameworkElement> elementRadial = Find.AllByType("RadialGauge");
            // Same rule as the linear part: first match wins, and none found leaves Radial null.
            this.radial = (elementRadial.Count == 0 ? null : elementRadial[0].CastAs<RadialGauge>());
        }
    }
}
