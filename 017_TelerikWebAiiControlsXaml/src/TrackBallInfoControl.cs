using System.Windows;
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Linq;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// TrackBallInfoControl is a class that represents the control TrackBallInfoControl in the web page.
    ///</summary>
    public class TrackBallInfoControl : Control
    {
        /// <summary>
        /// These fields are never read; the public size properties read ActualWidth and
        /// ActualHeight instead.
        /// </summary>
        private double trackBallWidth;
        private double trackBallHeight;

        /// <summary>
        /// Creates an instance of this control. Use this when this control represents an html that is dynamacially generated.
        /// Note that you will need to set the FindExpression on this object for WebAii to be able to find it.
        /// </summary>
        public TrackBallInfoControl() 
            : base()
        {
        }

        public double TrackBallWidth
        {
            get { return ActualWidth; }
        }

        public double TrackBallHeight
        {
            get { return ActualHeight; }
        }
   
        /// <summary>
        /// Reads the Canvas.Left attached property, so the value is the trackball's offset inside
        /// its parent canvas, not a screen position.
        /// </summary>
        public double CanvasLeft
        {
            get { return GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
        }

        public double CanvasTop
        {
            get { return GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
        }


        /// <summary>
        /// Wraps every text block inside the trackball info control, including nested ones, in
        /// visual-tree order.
        /// </summary>
        public IList<ChartViewTrackBallLabel> Labels
        {
            get { return Find.AllByType<TextBlock>().Select(label => new ChartViewTrackBallLabel(label)).ToList(); }
        }

        public int LabelsCount
        {
            get { return Labels.Count; }
        }

        /// <summary>
        /// Declare the XAML tag of the UI control type to find in the web page.
        /// See the "XamlTag" property of the AutomationObject for more details.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                // Must match the element's tag in the visual tree, lower case, for lookups by type
                // to work.
                return "trackballinfocontrol";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
