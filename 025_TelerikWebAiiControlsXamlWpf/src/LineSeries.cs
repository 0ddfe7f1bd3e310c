using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{    
    /// <summary>
    /// Wraps a line series. Its point marks are reported as the ellipse or rectangle shapes found
    /// under it.
    /// </summary>
    public class LineSeries : ContinuousSeriesBase
    {
        #region Public Properties
        
        /// <summary>
        /// Gets a zIndex value of instance of this class.
		/// </summary>
		public int ZIndex
		{
			get 
			{
			    // Reads the Panel.ZIndex attached property, which gives stacking order among
			    // siblings.
			    return GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex");
			}
		}
        
        /// <summary>
        /// Gets a ChartViewEllipsePointMarks of instance of this class.
        /// </summary>
        public IList<ChartViewEllipsePointMark> EllipsePointMarks
        {
            // Each read runs a new search and wraps every Ellipse found, so the list is a
            // snapshot.
            get { return (from ellipse in Find.AllByType<Ellipse>() select new ChartViewEllipsePointMark(ellipse)).ToList(); }
        }
        
        /// <summary>
        /// Gets a ChartViewRectanglePointMarks of instance of this class.
        /// </summary>
        public IList<ChartViewRectanglePointMark> RectanglePointMarks
        {
            get { return (from rectangle in Find.AllByType<Rectangle>() select new ChartViewRectanglePointMark(rectangle)).ToList(); }
        }
        
        /// <summary>
        /// Gets a ellipse system count of instance of this class.
        /// </summary>
        public int EllipsePointMarksCount
		{
			// One less than the ellipses found: four ellipses give 3, and none gives -1.
			get { return EllipsePointMarks.Count - 1;  }
		}
        
        /// <summary>
        /// Gets a rectangle system count of instance of this class.
        /// </summary>
        public int RectanglePointMarksCount
		{
			// Same rule as for ellipses: the rectangle count minus one.
			get { return RectanglePointMarks.Count - 1;  }
		}

        /// <summary>
        /// Gets the xaml tag of instance of this class.
        /// </summary>
        public override string XamlTag
        {
            get { return "lineseries"; }
        }
        
        #endregion

        #region Public Methods

        /// <summary>
        /// Assigns the automation reference of instance of this class.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        #endregion
    }
}
