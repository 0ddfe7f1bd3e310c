/*
 * Wraps a horizontal label-and-tick element for UI tests. On reference assignment it captures the
 * label color from the control's own Foreground, and the color and rendered size of the first
 * Rectangle under it as the tick. The getters return those captured values, and the Value variants
 * format the colors through Helper.
 */
using System;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml{ 
	/// <summary>
	/// Represents a control that provides members for working with HorizontalLabelTick element.</summary>
	public partial class HorizontalLabelTick : Control
	{
		#region General-Constructors
		
		#endregion

		#region Private Fields
        private Color labelColor;
        private Color tickColor;
        private double tickWidth;
        private double tickHeight;
        #endregion

		#region Public Properties
        /// <summary>
        /// Kept only as an alias that forwards to Text; the Obsolete attribute makes callers get a
        /// compiler warning.
        /// </summary>
        [Obsolete("Use .Text instead.")]
        public string LabelText
		{
			get
			{
                return Text;
			}
		}
        public Color LabelColor
		{
			get
			{
				return labelColor;
			}
		}
        public string LabelColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(labelColor);
            }
        }
        public Color TickColor
		{
			get
			{
				return tickColor;
			}
		}
        public string TickColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(tickColor);
            }
        }
        public double TickWidth
		{
			get
			{
				return tickWidth;
			}
		}
        public double TickHeight
		{
			get
			{
				return tickHeight;
			}
		}

        public override string XamlTag
		{
			get
			{
				return "horizontallabeltick";
			}
		}
		#endregion
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // The label color comes from this control's own Foreground and is null unless that
            // brush is a SolidColorBrush.
            labelColor = (Foreground as SolidColorBrush == null) ? null : (Foreground as SolidColorBrush).Color;
            // The first Rectangle found under the element is taken as the tick, and its fill
            // follows the same null rule.
            Rectangle tick = Find.ByType<Rectangle>();
            tickColor = (tick.Fill as SolidColorBrush == null) ? null : (tick.Fill as SolidColorBrush).Color;
            tickHeight = tick.ActualHeight;
            tickWidth = tick.ActualWidth;
        }
    }
}
