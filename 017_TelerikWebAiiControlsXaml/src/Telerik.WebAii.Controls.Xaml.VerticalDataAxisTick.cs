/*
 * Wraps a vertical axis tick with the "verticaldataaxistick" tag. AssignReference copies the fill
 * color, width and height of the first Rectangle inside the tick, and the getters return only
 * those stored copies.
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
    public class VerticalDataAxisTick : Control
    {
        /// <summary>
        /// These fields stay at 0 and null until AssignReference runs.
        /// </summary>
        private double tickWidth;
        private double tickHeight;
        private Color tickColor;

        public VerticalDataAxisTick()
            : base()
        {
        }

        public Color TickColor
        {
            get
            {
                return this.tickColor;
            }
        }
        public double TickWidth
        {
            get
            {
                return this.tickWidth;
            }
        }
        public double TickHeight
        {
            get
            {
                return this.tickHeight;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "verticaldataaxistick";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            // Find searches within the assigned element, so the base must run first.
            base.AssignReference(reference);
            var rectangle = this.Find.ByType<Rectangle>();

            SolidColorBrush tickColor = rectangle.Fill as SolidColorBrush;

            // Null when the rectangle's fill is not a SolidColorBrush.
            this.tickColor = tickColor == null ? null : tickColor.Color;
            this.tickWidth = rectangle.Width;
            this.tickHeight = rectangle.Height;
        }
    }
}
