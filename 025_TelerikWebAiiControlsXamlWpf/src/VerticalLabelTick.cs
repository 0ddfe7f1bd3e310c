/*
 * Wraps a vertical label tick and takes a snapshot of its look when a reference is assigned. The
 * label color comes from the control's Foreground, and the tick color and size come from the first
 * Rectangle under it. The getters return those stored fields, and the Value getters pass them to
 * Helper.GetColorRGBPatternValue. Results therefore show the state at AssignReference time, not
 * later changes.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System;
    using System.Runtime.CompilerServices;

    public class VerticalLabelTick : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        /// <summary>
        /// Null before AssignReference runs, or when Foreground is not a SolidColorBrush.
        /// </summary>
        private ArtOfTest.WebAii.Controls.Xaml.Wpf.Color labelColor;
        private ArtOfTest.WebAii.Controls.Xaml.Wpf.Color tickColor;
        private double tickHeight;
        private double tickWidth;

        public VerticalLabelTick()
        {
        }

        /// <summary>
        /// Returns the base Text unchanged; the attribute steers callers to Text.
        /// </summary>
        [Obsolete("Use .Text instead.")]
        public string LabelText
        {
            get
            {
                return this.Text;
            }
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Color LabelColor
        {
            get
            {
                return this.labelColor;
            }
        }

        public string LabelColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.labelColor);
            }
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Color TickColor
        {
            get
            {
                return this.tickColor;
            }
        }

        public string TickColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.tickColor);
            }
        }

        public double TickHeight
        {
            get
            {
                return this.tickHeight;
            }
        }

        public double TickWidth
        {
            get
            {
                return this.tickWidth;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "verticallabeltick";
            }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
            // Foreground is tested with 'as', so a brush that is not solid gives a null color
            // rather than an exception.
            ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush brush = base.Foreground as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;
            this.labelColor = (brush == null) ? null : brush.Color;
            // Only the first Rectangle found is read. Tick height and width are its ActualHeight
            // and ActualWidth, the rendered sizes.
            ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle rectangle = base.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle>();
            ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush fill = rectangle.Fill as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;
            this.tickColor = (fill == null) ? null : fill.Color;
            this.tickHeight = rectangle.ActualHeight;
            this.tickWidth = rectangle.ActualWidth;
        }
    }
}
