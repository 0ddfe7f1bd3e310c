/*
 * Adds a polar area series' fill color and its Canvas.ZIndex to the path data inherited from
 * ContinuousSeriesBase.
 */
using System;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class PolarAreaSeries : ContinuousSeriesBase
    {
        private Color polarAreaColor;
        public PolarAreaSeries() { }

        public Color PolarAreaColor
        {
            get
            {
                // Read anew on every get from the first entry in Paths; the field only keeps the
                // latest result. A fill that is not a SolidColorBrush gives null.
                var brush = Paths[0].Fill as SolidColorBrush;
                this.polarAreaColor = brush == null ? null : brush.Color;
                return polarAreaColor;
            }
        }

        public String PolarAreaSeriesColorValue
        {
            get { return Helper.GetColorRGBPatternValue(this.PolarAreaColor); }
        }

        public Int32 ZIndex
        {
            // Read as the Canvas.ZIndex attached property of the series element.
            get { return GetAttachedProperty<Int32>("System.Windows.Controls.Canvas", "ZIndex"); }
        }

        public override string XamlTag
        {
            get { return "polarareaseries"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
