using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Silverlight TimelineAnnotationsPanel control.
    /// </summary>
    public class TimelineAnnotationsPanel : ContentControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the TimelineAnnotationsPanel class.
        /// </summary>
        public TimelineAnnotationsPanel()
        {
        }
        #endregion

        #region Properties          
        /// <summary>
        /// Gets a list of all <see cref="TimelineAnnotation"></see> controls in the current TimelineAnnotationsPanel.
        /// </summary>
        public IList<TimelineAnnotation> TimelineAnnotations
        {
            get
            {
                // Searched on every read.
                return this.Find.AllByType<TimelineAnnotation>();
            }
        }
        #endregion
    }
}
