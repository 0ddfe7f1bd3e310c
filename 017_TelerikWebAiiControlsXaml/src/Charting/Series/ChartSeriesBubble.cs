/*
 * Wraps one bubble of a RadChart bubble series. Radius and CenterPoint read and write the
 * element's automation properties on every access, through the static AutomationProperty
 * descriptors. BubbleRadius, Center and Color instead return values captured in AssignReference.
 * After the base call, AssignReference takes the PART_BubbleElement path's solid fill color and
 * snapshots CenterPoint and Radius. The setters on BubbleRadius and Center change only that
 * snapshot, not the element.
 */
using System;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    /// <summary>
    /// Extended Silverlight wrapper class to manage automation for RadChart Series Bubble.
    /// </summary>
    public class ChartSeriesBubble : ContentControl
    {

        /// <summary>
        /// These descriptors are shared by all instances. Each pairs the element property name used
        /// by GetProperty and SetProperty with its expected value type.
        /// </summary>
        private static AutomationProperty centerProperty = new AutomationProperty("CenterPoint", typeof(Point));

        private static AutomationProperty radiusProperty = new AutomationProperty("Radius", typeof(Double));

        private Color color;

        private double bubbleRadius;

        private Point center;

        public ChartSeriesBubble()
        {

        }

        public ChartTypes ChartType
        {
            get
            {
                return (ChartTypes)(Enum.Parse(typeof(ChartTypes), this.XamlTag));
            }
        }

        public Color Color
        {
            get
            {
                return color;
            }
        }

        public string BubbleSeriesColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.Color);
            }
        }

        /// <summary>
        /// The buble series Radius property
        /// </summary>
        public double Radius
        {
            get
            {
                // The unboxing cast throws InvalidCastException if GetProperty returns something
                // other than a boxed double.
                return (double)GetProperty(radiusProperty);
            }

            set
            {
                SetProperty(radiusProperty, value);
            }
        }

        /// <summary>
        /// The buble series CenterPoint property
        /// </summary>
        public Point CenterPoint
        {
            get
            {
                return (Point)GetProperty(centerProperty);
            }

            set
            {
                SetProperty(centerProperty, value);
            }
        }

        public double BubbleRadius
        {
            get
            {
                return bubbleRadius;
            }
            set
            {
                bubbleRadius = value;
            }
        }

        public Point Center
        {
            get
            {
                return center;
            }
            set
            {
                center = value;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "bubble";
            }
        }
    
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);


            Path buggleElementPath = this.Find.ByName<Path>("PART_BubbleElement");
            // Color is null when the bubble's Fill is not a SolidColorBrush.
            this.color = (buggleElementPath.Fill as SolidColorBrush) == null ? null : (buggleElementPath.Fill as SolidColorBrush).Color;
            this.center = new Point();
            // Each coordinate reads CenterPoint separately, so the center costs two GetProperty
            // calls. The two calls could see different values if the element moves in between.
            this.center.X = this.CenterPoint.X;
            this.center.Y = this.CenterPoint.Y;

            this.bubbleRadius = 0;
            // This is one more GetProperty call; the value is cached so BubbleRadius needs no
            // further round trip.
            this.bubbleRadius = this.Radius;
        }
    }
}
