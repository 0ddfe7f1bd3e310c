using System.Collections.Generic;
using Color = ArtOfTest.WebAii.Silverlight.UI.Color;
using Point = ArtOfTest.WebAii.Silverlight.UI.Point;
using PathFigure = ArtOfTest.WebAii.Silverlight.UI.PathFigure;
using System.Linq;
using PathGeometry = ArtOfTest.WebAii.Silverlight.UI.PathGeometry;
using SolidColorBrush = ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Adds accessors for the second entry of Paths, so the rendered Stochastic Slow series must
    /// have at least two paths.
    /// </summary>
    public class StochasticSlowIndicator : ContinuousSeriesBase
    {
        #region Fields

        private Color secondIndicatorColor;
        private List<Point> secondIndicatorPointsCollection;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the color of the second Stochastic Slow indicator 
        /// </summary>
        public Color SecondIndicatorColor
        {
            get
            {
                var absColor = this.Paths[1].Stroke as SolidColorBrush;
                // The colour is read fresh on each call. A stroke that is not a solid colour brush
                // gives null, and the field only keeps the last result.
                this.secondIndicatorColor = absColor != null ? absColor.Color : null;

                return this.secondIndicatorColor;
            }
        }

        /// <summary>
        /// Gets a string with descriptive value of the Stochastic Slow indicator's  color
        /// </summary>
        public string SecondIndicatorColorValue
        {
            get { return Helper.GetColorRGBPatternValue(this.SecondIndicatorColor); }
        }

        /// <summary>
        /// Gets the second Stochastic Slow indicator path figures
        /// </summary>
        public List<PathFigure> SecondIndicatorFigures
        {
            get
            {
                // The data must be a PathGeometry. Otherwise the cast gives null, and reading
                // Figures throws.
                return (this.Paths[1].Data as PathGeometry).Figures;
            }
        }

        /// <summary>
        /// Gets a list of Points consisting of the x and y coordinates of the second Stochastic Slow indicator path's vertices
        /// </summary>
        public List<Point> SecondIndicatorPointsCollection
        {
            get
            {
                if (this.secondIndicatorPointsCollection == null)
                {
                    // Only the first figure is read, and it is cached on first access. Later
                    // changes to the second path are not reflected until a new reference is assigned.
                    this.secondIndicatorPointsCollection = GetPoints(SecondIndicatorFigures[0]).ToList();
                }

                return this.secondIndicatorPointsCollection;
            }
        }

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Returns the XAML tag for this control. You will need this when finding 
        /// an element using Find.ByXPath.
        /// </summary>
        public override string XamlTag
        {
            // Lower-case tag that Find.ByXPath needs in order to locate this indicator.
            get { return "stochasticslowindicator"; }
        }

        /// <summary>
        /// Associates a new reference object with this control proxy object
        /// </summary>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            this.secondIndicatorPointsCollection = null;
            // ALWAYS call base.
            base.AssignReference(reference);
        }

        #endregion
    }
}
