/*
 * Describes the slices of pie-style chart series for automation. ChartViewPieSlice wraps one Path
 * and reads its geometry bounds, fill and stroke colours, and visibility. DoughnutSeries finds
 * every Path under the series and wraps each in a ChartViewPieSlice, the same wrapper PieSeries
 * uses. Slice lists are rebuilt on every access, so each count reads the tree anew.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Linq;
    using System.Collections.Generic;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
    using Path = ArtOfTest.WebAii.Controls.Xaml.Wpf.Path;
    using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
    using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

	public class ChartViewPieSlice
    {
        public ChartViewPieSlice(Path slice)
        {
            this.Slice = slice;
        }
		
		public Path Slice
        {
            get;
            private set;
        }
		
        public double SliceStrokeThickness
        {
            get
            {
                return this.Slice.StrokeThickness;
            }
        }

        public double XValue
        {
            get
            {
                // Position and size come from the bounds of the path's geometry data, not from
                // layout properties of the element. For a slice whose geometry spans x from 50 to
                // 150, XValue is 50 and Width is 100.
                return this.Slice.Data.Bounds.X;
            }
        }

        public double YValue
        {
            get
            {
                return this.Slice.Data.Bounds.Y;
            }
        }

        public double Height
        {
            get
            {
                return this.Slice.Data.Bounds.Height;
            }
        }

        public double Width
        {
            get
            {
                return this.Slice.Data.Bounds.Width;
            }
        }
		
		public Color Color
        {
            get
            {
                // Only a solid brush has a single colour, so a gradient or other brush, or no fill
                // at all, yields null here.
                var sliceColor = this.Slice.Fill as SolidColorBrush;

                if (sliceColor != null)
                {
                    return sliceColor.Color;
                }

                return null;
            }
        }

        public string SliceColorValue
        {
            get
            {
                // The Helper turns the colour into its RGB pattern text. Its input is whatever
                // Color returns, including null for a non-solid fill.
                return Helper.GetColorRGBPatternValue(this.Color);
            }
        }
		
		public Color Stroke
        {
            get
            {
                // Same rule as Color, applied to the stroke brush instead of the fill.
                var sliceColor = this.Slice.Stroke as SolidColorBrush;

                if (sliceColor != null)
                {
                    return sliceColor.Color;
                }

                return null;
            }
        }

        public string SliceStrokeValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.Stroke);
            }
        }

        public Visibility Visibility
        {
            get
            {
                return this.Slice.Visibility;
            }
        }
    }
	
    public class DoughnutSeries : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        public DoughnutSeries() : base() { }
		
		public IList<ChartViewPieSlice> DoughnutSlices
        {
            get
            {
               // Every Path under the series counts as a slice, one wrapper each, in the order the
               // search returns them.
               return this.Find.AllByType<Path>().Select(slice =>
               {
                   return new ChartViewPieSlice(slice);
               }).ToList();
            }
        }

        public int DoughnutSlicesCount
        {
            get
            {
                // Runs the full search again rather than reusing an earlier list.
                return this.DoughnutSlices.Count;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "doughnutseries";
            }
        }
		
		public override void AssignReference(AutomationReference reference)
        {
             base.AssignReference(reference);
        }
    }
}
