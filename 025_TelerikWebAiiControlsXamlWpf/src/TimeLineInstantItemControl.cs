/*
 * Wraps a timeline instant item so tests can read its size and colors. Each of these comes from
 * the first Rectangle in the item's visual subtree.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper for TimeLineInstantItemControl
    /// </summary>
    public class TimeLineInstantItemControl : ContentControl
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public TimeLineInstantItemControl()
        {

        }

        /// <summary>
        /// ItemWidth
        /// </summary>
        public double ItemWidth
        {
            get
            {
                // Every property repeats the Rectangle search on each read, so values follow the
                // live element rather than a stored snapshot.
                return Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle>().ActualWidth;
            }
        }

        /// <summary>
        /// ItemHeight
        /// </summary>
        public double ItemHeight
        {
            get
            {
                return Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle>().ActualHeight;
            }
        }

        /// <summary>
        /// Item color
        /// </summary>
        public List<GradientStop> ItemColorGradientStops
        {
            get
            {
                // Expects a LinearGradientBrush fill; the direct cast throws InvalidCastException
                // for any other brush.
                return ((LinearGradientBrush)Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle>().Fill).GradientStops;
            }
           
        }

        /// <summary>
        /// Fill color
        /// </summary>
        public Color FillColor
        {
            get
            {
               // The as-cast gives null for a fill that is not a SolidColorBrush, so reading Color
               // then throws NullReferenceException; for gradient fills, use
               // ItemColorGradientStops instead.
               return (Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle>().Fill as SolidColorBrush).Color;
            }
        }


        /// <summary>
        /// Returns the xaml tag for the element
        /// </summary>
        public override string XamlTag
        {
            get { return "timelineinstantitemcontrol"; }
        }

    }
}
