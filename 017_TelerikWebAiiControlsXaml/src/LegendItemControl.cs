/*
 * Exposes one legend entry: its text labels, its path markers and the color of its outer border.
 * Each property searches the entry's descendants again when it is read.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.WebAii.Controls.Xaml
{
    public class LegendItemControl : ContentControl
    {
        public LegendItemControl()
        { }

		public IList<LegendLabel> LegendLabels
		{
			get
			{
				return Find.AllByType<TextBlock>()
							.Select(label => new LegendLabel(label))
							.ToList();
			}
		}

		public IList<LegendPathItem> LegendPathItems
		{
			get
			{
				return Find.AllByType<Path>()
							.Select(path => new LegendPathItem(path))
							.ToList();
			}
		}

		public Color OuterBorderColor
		{
			get
			{
				// Looks up the template part by name; the brush test below depends on this border
				// being found.
				var outerBorder = Find.ByName<Border>("PART_OuterBorder");
				var brush = outerBorder.Background as SolidColorBrush;
				// Yields null for any background that is not a solid color brush, such as a
				// gradient or no brush at all.
				if (brush != null)
					return brush.Color;
				else
					return null;
			}
		}

		public int LegendLabelsCount
		{
			get
			{
				// Rebuilds the full label list just to count it, so reading the count costs as
				// much as reading LegendLabels.
				return LegendLabels.Count;
			}
		}

		public override string XamlTag
		{
			get { return "legenditemcontrol"; }
		}

		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
		}
    }
}
