/*
 * Wraps a legend container and gives access to its item controls, how many there are, and the
 * solid background color.
 */
using ArtOfTest.WebAii.Silverlight;
using System.Collections.Generic;
using System.Collections;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadLegend : ContentControl
    {
        public RadLegend()
        { }

		public IList<LegendItemControl> LegendItemControls
		{
			get
			{
				// Finds every LegendItemControl below the legend each time it is read.
				return Find.AllByType<LegendItemControl>();
			}
		}

		public int LegendItemControlsCount
		{
			get
			{
				// Runs the search again on every read.
				return LegendItemControls.Count;
			}
		}

		public Color BackgroundColor
		{
			get
			{
				// Returns null for any background that is not a solid color brush.
				var backBrush = Background as SolidColorBrush;
				if (backBrush != null)
					return backBrush.Color;
				else
					return null;
			}
		}

		public override string XamlTag
		{
			get { return "radlegend"; }
		}

		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
		{
			base.AssignReference(reference);
		}
    }
}
