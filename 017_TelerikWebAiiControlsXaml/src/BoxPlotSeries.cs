using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    ///<summary>
    /// Represents a Silverlight BoxPlotSeries control.
    ///</summary>
    public class BoxPlotSeries : ContentControl
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        /// Creates a new instance of the WebAii BoxPlotSeries control object.        
        public BoxPlotSeries()
            : base()
        {

        }

        /// <summary>
        /// Gets a list of all box plot shapes.
        /// </summary>
        public IList<BoxPlotShape> BoxPlotShapes
        {
            get
            {
                // Searched again on every access, so the list reflects the tree at call time.
                return this.Find.AllByType<BoxPlotShape>().ToList();
            }
        }

        /// <summary>
        /// Gets the number of box plot shapes.
        /// </summary>
        public int BoxPlotShapesCount
        {
            get
            {
                // Counts hidden and collapsed shapes too.
                return this.BoxPlotShapes.Count;
            }
        }

        /// <summary>
        /// Gets the number of visible box plot shapes.
        /// </summary>
        public int VisibleBoxPlotShapesCount
        {
            get
            {
                // Compares the Visibility enum exactly, unlike the text suffix check used by the
                // axes. Each read searches the tree again.
                return this.BoxPlotShapes.ToList().Where
                   (
                       shape => shape.Visibility == Visibility.Visible
                   ).ToList().Count;
            }
        }

        /// <summary>
        /// Gets the xaml tag that represents the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "boxplotseries";
            }
        }
    }
}
