using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a Silverlight PanZoomBar control.
    ///</summary>
    public class PanZoomBar : Control
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        /// Creates a new instance of the WebAii PanZoomBar control object. 
        public PanZoomBar()
            : base()
        {

        }

        /// <summary>
        /// Gets a thumb representing the RangeStartThumb of the PanZoomBar.
        /// </summary>
        public Thumb RangeStartThumb
        {
            get
            {
                // Each thumb is looked up by element name on every access. The names must match
                // the element names in the bar's template.
                return this.Find.ByName<Thumb>("RangeStartThumb");
            }
        }

        /// <summary>
        /// Gets a thumb representing the RangeMiddleThumb of the PanZoomBar.
        /// </summary>
        public Thumb RangeMiddleThumb
        {
            get
            {
                return this.Find.ByName<Thumb>("RangeMiddleThumb");
            }
        }

        /// <summary>
        /// Gets a thumb representing the RangeEndThumb of the PanZoomBar.
        /// </summary>
        public Thumb RangeEndThumb
        {
            get
            {
                return this.Find.ByName<Thumb>("RangeEndThumb");
            }
        }

        /// <summary>
        /// Gets the xaml tag that represents the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "panzoombar";
            }
        }

        /// <summary>
        /// Assigns the specified automation reference to the ChartView PanZoomBar control.
        /// </summary>
        /// <param name="reference">The new automation reference for the control.</param>
        public override void AssignReference(AutomationReference reference)
        {
            // Adds nothing beyond the base. The thumbs are resolved by their getters on demand
            // rather than captured here.
            base.AssignReference(reference);
        }
    }
}
