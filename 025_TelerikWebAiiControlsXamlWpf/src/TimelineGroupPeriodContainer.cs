using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Silverlight TimelineGroupPeriodContainer control.
    /// </summary>
    public class TimelineGroupPeriodContainer : ContentControl
    {
        #region Fields

        /// <summary>
        /// Built once on first read and kept; later group changes are not seen.
        /// </summary>
        private IList<TimelineGroupPeriodControl> cacheGroupControlList;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the TimelineGroupPeriodContainer class.
        /// </summary>
        public TimelineGroupPeriodContainer()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a list of all <see cref="TimelineGroupPeriodControl"></see> controls in the current RadTimeLine.
        /// </summary>
        public IList<TimelineGroupPeriodControl> GroupControlList
        {
            get
            {
                if (this.cacheGroupControlList == null)
                {
                    // Only the first LabelMeasurementPanel is used and each child is cast to a
                    // group period control.
                    IList<FrameworkElement> labelMeasurementPanelElements = this.Find.AllByType("LabelMeasurementPanel");
                    if (labelMeasurementPanelElements.Count == 0)
                    {
                        // Null is returned uncached, so GroupControlsNumber fails until a panel
                        // appears.
                        return null;
                    }
                    IList<FrameworkElement> groupControls = labelMeasurementPanelElements[0].Children;
                    List<TimelineGroupPeriodControl> ResultList = new List<TimelineGroupPeriodControl>();
                    foreach (FrameworkElement f in groupControls)
                    {
                        ResultList.Add(f.CastAs<TimelineGroupPeriodControl>());
                    }
                    this.cacheGroupControlList = ResultList;
                }
                return this.cacheGroupControlList;
            }
        }

        /// <summary>
        /// Gets the number of all <see cref="TimelineGroupPeriodControl"/> controls in the current RadTimeLine.
        /// </summary>
        public double GroupControlsNumber
        {
            get
            {
                // Count of the cached list, so it stays fixed after the first read.
                return this.GroupControlList.Count;
            }
        }

        /// <summary>
        /// Gets the root XAML tag of the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "timelinegroupperiodcontainer";
            }
        }
        #endregion

        /// <summary>
        /// Assigns reference of the actual element in the web page to the current TimelineGroupPeriodContainer.
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
