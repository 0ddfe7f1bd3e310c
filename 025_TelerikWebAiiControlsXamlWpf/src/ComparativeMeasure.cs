/*
 * Reads a comparative measure's color, size and stroke from the first Rectangle under it. Nothing
 * is cached: each property calls Rectangles, which searches the tree again, so the values follow
 * the live control. Every property needs at least one rectangle to be present.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class ComparativeMeasure : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        public ComparativeMeasure()
        {
        }

        /// <summary>
        /// Returns null when the first rectangle's fill is not a SolidColorBrush, for example when
        /// it is a gradient.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Color ComparativeMeasureColor
        {
            get
            {
                ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush fill = this.Rectangles[0].Fill as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;
                if (fill != null)
                {
                    return fill.Color;
                }
                return null;
            }
        }

        public string ComparativeMeasureColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.ComparativeMeasureColor);
            }
        }

        public double Height
        {
            get
            {
                return this.Rectangles[0].ActualHeight;
            }
        }

        /// <summary>
        /// Searched anew on each read. Height, Width, StrokeThickness and the color each take
        /// element 0 from a separate search.
        /// </summary>
        public IList<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle> Rectangles
        {
            get
            {
                return base.Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle>();
            }
        }

        public double StrokeThickness
        {
            get
            {
                return this.Rectangles[0].StrokeThickness;
            }
        }

        public double Width
        {
            get
            {
                return this.Rectangles[0].ActualWidth;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "comparativemeasure";
            }
        }

        /// <summary>
        /// Only forwards to the base class; unlike BarItem, no values are captured here.
        /// </summary>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
