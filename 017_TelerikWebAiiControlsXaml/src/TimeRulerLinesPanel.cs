using System.Linq;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Class which represents a TimeRulerLinesPanel control.
    /// </summary>
    public class TimeRulerLinesPanel : Control, ITimeRulerLinesPanel
    {
        public TimeRulerLinesPanel()
        {
        }

        #region Properties

        /// <summary>
        /// Gets the CurrentTimeIndicator element of the TimeRulerLinesPanel.
        /// </summary>
        public FrameworkElement CurrentTimeIndicator
        {
            get
            {
                // Searches by type name and returns null when no indicator is present, for example
                // when the current time is outside the shown range.
                return this.Find.AllByType("CurrentTimeIndicator").FirstOrDefault<FrameworkElement>();
            }
        }
        #endregion
    }
}
