using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Silverlight TimelineAnnotation control.
    /// </summary>
    public class TimelineAnnotation : ContentControl
    {
		#region Fields
        /// <summary>
        /// Start date and duration are read as strings; callers parse them.
        /// </summary>
        private static AutomationProperty startDate = new AutomationProperty("StartDate", typeof(string));
        private static AutomationProperty duration = new AutomationProperty("Duration", typeof(string));
		#endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the TimelineAnnotation class.
        /// </summary>
        public TimelineAnnotation()
        {
        }
        #endregion

        #region Properties          
        /// <summary>
        /// Gets the start date from the TimelineAnnotation instance.
        /// </summary>
        public string StartDate
        {
            get
            {
                return (string)this.GetProperty(startDate);
            }
        }

        /// <summary>
        /// Gets the duration from the TimelineAnnotation instance.
        /// </summary>
        public string Duration
        {
            get
            {
                return (string)this.GetProperty(duration);
            }
        }

        /// <summary>
        /// Gets the text from the TimelineAnnotation instance.
        /// </summary>
        public string Text
        {
            get
            {
                // Text and color come from the first TextBlock inside the annotation.
                return this.Find.ByType<TextBlock>().Text;
            }
        }

        /// <summary>
        /// Gets the text color from the TimelineAnnotation instance.
        /// </summary>
        public Color TextColor
        {
            get
            {
                // Unlike the other color getters, a non-solid foreground throws here instead of
                // giving null.
                return (this.Find.ByType<TextBlock>().Foreground as SolidColorBrush).Color;
            }
        }

        /// <summary>
        /// Gets the fill color from the TimelineAnnotation instance.
        /// </summary>
        public Color FillColor
        {
            get
            {
                // The fill is the first Border's background and throws if that is not a solid
                // color brush.
                return (this.Find.ByType<Border>().Background as SolidColorBrush).Color;
            }
        }

        /// <summary>
        /// Gets the root XAML tag of the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "timelineannotation";
            }
        }
        #endregion            
    }
}
