using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using XamlCast = ArtOfTest.WebAii.Silverlight.FrameworkElement;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Chart's pointmark for a series.
    /// </summary>
    public class ChartPointMark : ContentControl
    {
        #region Fields

        /// <summary>
        /// Stroke and fill are cached separately; each is null when its brush is not solid.
        /// </summary>
        Color pointMarkStrokeColor = null;
        Color pointMarkFillColor = null;

        #endregion

        #region Public

        /// <summary>
        ///Gets the pointMark's stroke color.
        /// </summary> 
        public Color PointMarkStrokeColor
        {
            get { return this.pointMarkStrokeColor; }
        }

          /// <summary>
        ///Gets the value of the selected color.
        /// </summary> 
        public string SelectedPointMarkStrokeColorValue
        {
            get
            {
            // May pass null when the stroke was not a solid brush.
            return Helper.GetColorRGBPatternValue(this.PointMarkStrokeColor);
            }
        }

        /// <summary>
        ///Gets the pointMark's fill color.
        /// </summary>  
        public Color PointMarkFillColor
        {
            get { return this.pointMarkFillColor; }
        }

           /// <summary>
        ///Gets the value of the selected color.
        /// </summary> 
        public string SelectedPointMarkFillColorValue
        {
            get
            {
            // May pass null when the fill was not a solid brush.
            return Helper.GetColorRGBPatternValue(this.PointMarkFillColor);
            }
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            get { return "pointmark"; }
        }

        /// <summary>
        /// Assigns the given reference to the current instance.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // The mark's colours come only from the path named PART_PointMarkPath; a template
            // without it leaves nothing to read.
            Path path = Find.ByName<Path>("PART_PointMarkPath");

           // Stroke and Fill are read through Shape, the common base of the path.
           Shape shape = path;

            SolidColorBrush brush = shape.Stroke as SolidColorBrush;
            this.pointMarkStrokeColor = brush == null ? null : brush.Color;
            // The same local is reused for the fill; the stroke result was already stored on the
            // line above.
            brush = shape.Fill as SolidColorBrush;
            this.pointMarkFillColor = brush == null ? null : brush.Color;
        }
        #endregion
    }
}
