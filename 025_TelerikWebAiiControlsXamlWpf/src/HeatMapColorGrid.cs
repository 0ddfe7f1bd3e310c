/*
 * Wraps the heat map color grid control so that element searches can recognize it by the XAML tag
 * heatmapcolorgrid. AssignReference only passes the reference on to the base class.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using Control = ArtOfTest.WebAii.Controls.Xaml.Wpf.Control;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	#region Class: HeatMapColorGrid
	public class HeatMapColorGrid : Control
	{
		#region Xaml Tag Name

		public override string XamlTag
		{
			// Element matching depends on this exact lowercase string.
			get { return "heatmapcolorgrid"; }
		}

		#endregion
		#region Ctors

		public HeatMapColorGrid()
		{

		}

		#endregion

		#region Public Methods

		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
		{
			base.AssignReference(reference);
		}

		#endregion
	}
	#endregion
}
