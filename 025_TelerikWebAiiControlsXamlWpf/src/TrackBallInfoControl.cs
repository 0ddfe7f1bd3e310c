/*
 * Wraps the chart's track ball information panel. It reports the panel's rendered size, its
 * position on the parent canvas, and the text blocks it shows, each wrapped as a track ball label.
 * The label list is searched anew on every read, and so is its count.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Linq;
    using System.Collections.Generic;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;
	
	public class TrackBallInfoControl : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        public TrackBallInfoControl() : base() { }
		
		public double TrackBallWidth
        {
            get
            {
                // Reports the rendered ActualWidth, not a requested Width; the height below
                // follows the same rule.
                return this.ActualWidth;
            }
        }

        public double TrackBallHeight
        {
            get
            {
                return this.ActualHeight;
            }
        }
		
		public double CanvasLeft
        {
            get
            {
                // Reads the attached Canvas.Left value by owner type name and property name,
                // converted to double. The result is the panel's offset from the left edge of its
                // parent canvas, and CanvasTop does the same for the top edge.
                return this.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
            }
        }

        public double CanvasTop
        {
            get
            {
                return this.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
            }
        }

        public IList<ChartViewTrackBallLabel> Labels
        {
            get
            {
                // Every TextBlock inside the panel becomes one label, in the order the search
                // returns them.
                return this.Find.AllByType<TextBlock>().Select(
                    label =>
                    {
                        return new ChartViewTrackBallLabel(label);
                    }).ToList();
            }
        }

        public int LabelsCount
        {
            get
            {
                return this.Labels.Count;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "trackballinfocontrol";
            }
        }
		
		public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
