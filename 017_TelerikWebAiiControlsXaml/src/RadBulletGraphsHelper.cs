using System;
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using Color = ArtOfTest.WebAii.Silverlight.UI.Color;
using Control = ArtOfTest.WebAii.Silverlight.UI.Control;
using Image = ArtOfTest.WebAii.Silverlight.UI.Image;
using Line = ArtOfTest.WebAii.Silverlight.UI.Line;
using Point = ArtOfTest.WebAii.Silverlight.UI.Point;
using Rectangle = ArtOfTest.WebAii.Silverlight.UI.Rectangle;
using ContentPresenter = ArtOfTest.WebAii.Silverlight.UI.ContentPresenter;
using MatrixTransform = ArtOfTest.WebAii.Silverlight.UI.MatrixTransform;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a comparative measure object.
    /// </summary>
    public class ComparativeMeasure : Control
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ComparativeMeasure()
        {

        }

        /// <summary>
        /// Gets all rectangles of the comparative measure
        /// </summary>
        public IList<Rectangle> Rectangles
        {
            get
            {
                return Find.AllByType<Rectangle>();
            }
        }

        /// <summary>
        /// Gets the color of the comparative measure
        /// </summary>
        public Color ComparativeMeasureColor
        {
            get
            {
                // Indexes the first rectangle without a count check, so a measure with no
                // rectangles throws here; a fill that is not a solid brush yields null instead.
                var solidColorBrush = Rectangles[0].Fill as SolidColorBrush;
                if (solidColorBrush != null) return solidColorBrush.Color;
                return null;
            }
        }

        /// <summary>
        /// Gets the color of the comparative measure
        /// </summary>
        public string ComparativeMeasureColorValue
        {
            get
            {
                // The colour may be null when the fill is not a solid brush; what the helper
                // returns for null is decided by the helper.
                return Helper.GetColorRGBPatternValue(ComparativeMeasureColor);
            }
        }
        /// <summary>
        /// Gets the width of the comparative measure
        /// </summary>
        public double Width
        {
            get
            {
                // Width, Height and StrokeThickness all read only the first rectangle, so extra
                // rectangles never affect these values.
                return Rectangles[0].ActualWidth;
            }
        }

        /// <summary>
        /// Gets the height of the comparative measure
        /// </summary>
        public double Height
        {
            get
            {
                return Rectangles[0].ActualHeight;
            }
        }

        /// <summary>
        /// Gets the stroke thickness of the comparative measure
        /// </summary>
        public double StrokeThickness
        {
            get
            {
                return Rectangles[0].StrokeThickness;
            }
        }

        public override string XamlTag
        {
            get { return "comparativemeasure"; }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }

    /// <summary>
    /// Represents the label and the tick of a vertical BulletGraph element
    /// </summary>
    public class VerticalLabelTick : Control
    {
        private Color labelColor;
        private Color tickColor;
        private double tickWidth;
        private double tickHeight;
        public VerticalLabelTick()
        {

        }

        /// <summary>
        /// Gets the value of the text that is displayed in the <see cref="Label"/>
        /// </summary>
        [Obsolete("Use .Text instead.")]
        public string LabelText
        {
            get
            {
                return Text;
            }
        }

        /// <summary>
        /// Gets the color of the label text
        /// </summary>
        public Color LabelColor
        {
            get { return labelColor; }
        }

        /// <summary>
        /// Gets the color of the label text in RGB pattern value
        /// </summary>
        public string LabelColorValue
        {
            get { return Helper.GetColorRGBPatternValue(labelColor); }
        }

        /// <summary>
        /// Gets the color of the tick
        /// </summary>
        public Color TickColor
        {
            get { return tickColor; }
        }

        /// <summary>
        /// Gets the color of the tick in RGB pattern value
        /// </summary>
        public string TickColorValue
        {
            get { return Helper.GetColorRGBPatternValue(tickColor); }
        }

        /// <summary>
        /// Gets the width of the tick
        /// </summary>
        public double TickWidth
        {
            get { return tickWidth; }
        }

        /// <summary>
        /// Gets the height of the tick
        /// </summary>
        public double TickHeight
        {
            get { return tickHeight; }
        }

        public override string XamlTag
        {
            get { return "verticallabeltick"; }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);

            var labelForeground = Foreground as SolidColorBrush;
            // Non-solid foregrounds give a null colour rather than an exception.
            labelColor = labelForeground == null ? null : labelForeground.Color;

            // Assumes a rectangle exists below this element as the tick; its fill, height and
            // width are all read from this one search.
            Rectangle tick = Find.ByType<Rectangle>();

            var tickFill = tick.Fill as SolidColorBrush;
            // As with the label, a tick filled by anything other than a solid brush reports a null
            // colour.
            tickColor = tickFill == null ? null : tickFill.Color;

            tickHeight = tick.ActualHeight;
            tickWidth = tick.ActualWidth;

        }
    }
}
