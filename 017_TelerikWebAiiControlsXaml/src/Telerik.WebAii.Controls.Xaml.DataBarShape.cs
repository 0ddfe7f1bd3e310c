/*
 * Wraps a bar-shaped Path with the "databarshape" tag and reports its geometry and its colors.
 * Position and size come from the bounding box of the Data geometry. Fill and stroke colors come
 * from solid brushes only, and each also has a string form built by
 * Helper.GetColorRGBPatternValue.
 */
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;

using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class DataBarShape : Path
    {
        public DataBarShape()
            : base()
        {
        }

        public double XValue
        {
            get
            {
                // The corner of the geometry's bounding box, not the element's Canvas position, so
                // two bars drawn at different places can differ only here.
                return this.Data.Bounds.X;
            }
        }
        public double YValue
        {
            get
            {
                return this.Data.Bounds.Y;
            }
        }
        public double Height
        {
            get
            {
                return this.Data.Bounds.Height;
            }
        }
        public double Width
        {
            get
            {
                return this.Data.Bounds.Width;
            }
        }
        public Color FillColor
        {
            get
            {
                SolidColorBrush fillColor = this.Fill as SolidColorBrush;
                
                // Null when Fill is unset or is not a SolidColorBrush, and SliceColorValue then
                // passes that null to Helper.
                return fillColor == null ? null : fillColor.Color;
            }
        }
        public string SliceColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.FillColor);
            }
        }
        public Color StrokeColor
        {
            get
            {
                SolidColorBrush borderColor = this.Stroke as SolidColorBrush;

                // Same null rule as FillColor, applied to the Stroke brush.
                return borderColor == null ? null : borderColor.Color;
            }
        }
        public string SliceStrokeValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.StrokeColor);
            }
        }

        public override string XamlTag
        {
            get
            {
                return "databarshape";
            }
        }
        public override void AssignReference(AutomationReference reference)
        {
            // Adds nothing beyond the base, and no values are cached, unlike the tick wrappers.
            base.AssignReference(reference);
        }
    }
}
