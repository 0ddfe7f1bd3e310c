/*
 * Wraps a timeline item so tests can inspect and drive it. Size and colors come from the first
 * Rectangle in its subtree, which is searched again on each read. Selection is read and written
 * through the IsSelected automation property of the live element.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper for TimeLineItemControl
    /// </summary>
    public class TimeLineItemControl: ContentControl
    {
        /// <summary>
        /// Default Ctor
        /// </summary>
        public TimeLineItemControl()
        {
        }

        /// <summary>
        /// ItemWidth
        /// </summary>
        public double ItemWidth
        {
            get
            {
                // Not cached: each read finds the first Rectangle again and returns its current
                // ActualWidth.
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
                // A stroke that is a LinearGradientBrush takes precedence over the fill. Otherwise
                // the fill is cast directly, which throws InvalidCastException unless it is also a
                // linear gradient. Each check and cast repeats the Rectangle search, so a single
                // read may search up to three times.
                if (Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle>().Stroke != null && Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle>().Stroke is LinearGradientBrush)
                {
                    return ((LinearGradientBrush)Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle>().Stroke).GradientStops;
                }
                else
                {
                    return ((LinearGradientBrush)Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle>().Fill).GradientStops;
                }
                
            }
           
        }

        /// <summary>
        /// Static and shared by every instance; identifies the element property that the IsSelected
        /// getter and setter address.
        /// </summary>
        private static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));
        /// <summary>
        /// Gets the IsSelected state of the item
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)GetProperty(isSelectedProperty);
            }

            set
            {
                // Writes the value to the element in the automated application through
                // SetProperty, not to a field of this wrapper.
                SetProperty(isSelectedProperty, value);
            }
        }

        /// <summary>
        /// Fill color
        /// </summary>
        public Color FillColor
        {
            get
            {
                // Returns a color only when the fill is a SolidColorBrush; any other fill makes
                // the as-cast null, and the Color read throws.
                return (Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle>().Fill as SolidColorBrush).Color;
            }
        }


        /// <summary>
        /// Returns the xaml tag for the element
        /// </summary>
        public override string XamlTag
        {
            get { return "timelineitemcontrol"; }
        }
    }
}
