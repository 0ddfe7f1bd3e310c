using System.Collections.Generic;
using Color = ArtOfTest.WebAii.Silverlight.UI.Color;
using Point = ArtOfTest.WebAii.Silverlight.UI.Point;
using PathFigure = ArtOfTest.WebAii.Silverlight.UI.PathFigure;
using PathGeometry = ArtOfTest.WebAii.Silverlight.UI.PathGeometry;
using System.Linq;
using SolidColorBrush = ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Adds accessors for the second entry of Paths, so the rendered MACD series must have at least
    /// two paths.
    /// </summary>
    public class MacdIndicator : ContinuousSeriesBase
    {
        #region Fields

        private Color secondIndicatorColor;
        private List<Point> secondIndicatorPointsCollection;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the color of the second MACD indicator 
        /// </summary>
        public Color SecondIndicatorColor
        {
            get
            {
                var absColor = this.Paths[1].Stroke as SolidColorBrush;
                // The colour is read fresh each time. A stroke that is not a solid colour brush
                // gives null, and the field only keeps the last result.
                this.secondIndicatorColor = absColor != null ? absColor.Color : null;

                return this.secondIndicatorColor;
            }
        }

        /// <summary>
        /// Gets a string with descriptive value of the MACD indicator's  color
        /// </summary>
        public string SecondIndicatorColorValue
        {
            get { return Helper.GetColorRGBPatternValue(this.SecondIndicatorColor); }
        }

        /// <summary>
        /// Gets the second MACD indicator path figures
        /// </summary>
        public List<PathFigure> SecondIndicatorFigures
        {
            get
            {
                // A PathGeometry is required here. Any other data type makes the cast null, and
                // Figures then throws.
                return (this.Paths[1].Data as PathGeometry).Figures;
            }
        }

        /// <summary>
        /// Gets a list of Points consisting of the x and y coordinates of the second MACD indicator path's vertices
        /// </summary>
        public List<Point> SecondIndicatorPointsCollection
        {
            get
            {
                if (this.secondIndicatorPointsCollection == null)
                {
                    // Built from the first figure only, and cached on first access. Later changes
                    // to the second path are not seen until a new reference is assigned.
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
            // Lower-case tag that Find.ByXPath needs in order to find this indicator.
            get { return "macdindicator"; }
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
