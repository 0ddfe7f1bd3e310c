/*
 * Wraps the heat map column labels control, which is matched by the XAML tag
 * heatmapcolumnlabelscontrol, and exposes each TextBlock inside it as a HeatMapLabel. The label
 * list comes from a new search every time it is read.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	#region Class: HeatMapColumnLabelsControl

	public class HeatMapColumnLabelsControl : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
	{
		#region Ctors

		public HeatMapColumnLabelsControl()
		{

		}

		#endregion

		#region Public Methods

		public IList<HeatMapLabel> Labels
		{
			get
			{
				// Each TextBlock found is wrapped in a new HeatMapLabel, and the list keeps the
				// order the search returns.
				return Find.AllByType<TextBlock>().Select(label => new HeatMapLabel(label)).ToList();
			}
		}

		#endregion

		public override string XamlTag
		{
			get { return "heatmapcolumnlabelscontrol"; }
		}

		#region Xaml Tag Name

		#endregion

		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
		{
			base.AssignReference(reference);
		}
	}
	#endregion
}
