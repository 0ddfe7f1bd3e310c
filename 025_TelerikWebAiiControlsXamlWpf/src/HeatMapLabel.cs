namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	using System.Collections.Generic;
	using System.Linq;
	using ArtOfTest.WebAii.Silverlight;
	using Wpf = ArtOfTest.WebAii.Controls.Xaml.Wpf;

	#region HeatMapLabel Elements

	/// <summary>
	/// Represents a label used in both the RadHeatMapRowLabelsControl and the RadHeatMapColumnLabelsControl.
	/// </summary>
	public class HeatMapLabel : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
	{
		/// <summary>
		/// Constructs a HetMapLabel instance.
		/// </summary>
		/// <param name="label">A UIElement corresponding to the TextBlock label.</param>
		public HeatMapLabel(ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock label)
		{
			// The wrapper keeps the passed TextBlock as given; every property below reads through
			// it on each access, so a null label fails on first use rather than here.
			Label = label;
		}

		/// <summary>
		/// The label related to this heat map label wrapper.
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock Label { get; private set; }

		/// <summary>
		/// The text of the label.
		/// </summary>
		public string LabelText
		{
			get { return Label.Text; }
		}

		/// <summary>
		/// The font size of the label.
		/// </summary>
		public double LabelFontSize
		{
			get { return Label.FontSize; }
		}

		/// <summary>
		/// The color of the label text.
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.Color LabelColor
		{
			get
			{
				// Only a solid brush has a single colour; gradients and other brushes give null
				// rather than throwing.
				Wpf.SolidColorBrush brush = Label.Foreground as Wpf.SolidColorBrush;

				return brush != null ? brush.Color : null;
			}
		}

		/// <summary>
		/// Gets the canvas left of the label.
		/// </summary>
		public double CanvasLeft
		{
			// Reads the Canvas.Left attached property by its owner type name and property name, so
			// the label must sit in a Canvas for the value to mean anything.
			get { return Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
		}

		/// <summary>
		/// Gets the canvas top of the label.
		/// </summary>
		public double CanvasTop
		{
			get { return Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
		}
	}

	#endregion HeatMapLabel Elements

	#region HeatMapRowLabelsControl Elements

	/// <summary>
	/// Represents the RadHeatMapRowLabelsControl control of the RadHeatMap.
	/// </summary>
	public class HeatMapRowLabelsControl : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
	{
		/// <summary>
		/// Constructs a RadHeatMapRowLabelsControl instance.
		/// </summary>
		public HeatMapRowLabelsControl()
		{
		}

		/// <summary>
		/// The row headers of the heatmap.
		/// </summary>
		public IList<HeatMapLabel> Labels
		{
			// Every TextBlock under this control becomes a label, wrapped anew on each access; the
			// list is a snapshot and does not follow later changes.
			get { return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().Select<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock, HeatMapLabel>(label => new HeatMapLabel(label)).ToList(); }
		}

		/// <summary>
		/// Gets the XamlTag.
		/// </summary>
		public override string XamlTag
		{
			// The tag must match the control's type name in lower case, or the finder will not map
			// the element to this wrapper.
			get { return "heatmaprowlabelscontrol"; }
		}

		/// <summary>
		/// On reference change.
		/// </summary>
		/// <param name="reference"></param>
		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
		{
			base.AssignReference(reference);
		}
	}

	#endregion HeatMapRowLabelsControl Elements

}
