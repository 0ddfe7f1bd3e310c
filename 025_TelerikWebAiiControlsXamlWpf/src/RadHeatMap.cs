namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	using ArtOfTest.WebAii.Controls.HtmlControls;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Silverlight.UI;

	#region RadHeatMap Element

	/// <summary>
	/// Represents the RadHeatMap control.
	/// </summary>
	public class RadHeatMap : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
	{
		/// <summary>
		/// Constructs a RadHeatMap instance.
		/// </summary>
		public RadHeatMap()
		{
		}

		#region RadHeatMap properties

		/// <summary>
		/// The inner column header of the heatmap.
		/// </summary>
		public HeatMapColumnLabelsControl ColumnLabelsControl
		{
			// Each access searches the visual tree again; nothing is cached, so the result follows
			// the current template.
			get { return this.Find.ByType<HeatMapColumnLabelsControl>(); }
		}

		/// <summary>
		/// The inner row header of the heatmap.
		/// </summary>
		public HeatMapRowLabelsControl RowLabelsControl
		{
			get { return this.Find.ByType<HeatMapRowLabelsControl>(); }
		}

		/// <summary>
		/// The inner color grid of the heatmap.
		/// </summary>
		public HeatMapColorGrid HeatMapColorGrid
		{
			get { return this.Find.ByType<HeatMapColorGrid>(); }
		}

		#endregion RadHeatMap properties

		#region RadHeatMap methods

		/// <summary>
		/// Gets the XamlTag.
		/// </summary>
		public override string XamlTag
		{
			// Lower-case type name used by the finder to bind this wrapper.
			get { return "radheatmap"; }
		}

		/// <summary>
		/// On reference change.
		/// </summary>
		/// <param name="reference"></param>
		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
		{
			// Only the base behaviour runs; this class holds no cached state to reset.
			base.AssignReference(reference);
		}
		#endregion RadHeatMap methods
	}

	#endregion RadHeatMap Element
}
