/*
 * Wraps one cover flow item. It reads two status flags through GetProperty and finds the Image
 * inside the child ContentPresenter named "contentPresenter". It reports its sibling tag index and
 * clicks the item, then blocks until the control stops moving.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadCoverFlowItem used in the <see cref="RadCoverFlow"/> control.
    /// </summary>
    public class RadCoverFlowItem : ListBoxItem
    {
        #region Ctor

        public RadCoverFlowItem()
        {
        }

        #endregion Ctor

        #region Properties

        public bool IsLoading
        {
            get
            {
                return (bool)GetProperty(isLoadingProperty);
            }
        }

        public bool IsContentValid
        {
            get
            {
                return (bool)GetProperty(isContentValidProperty);
            }
        }

        public Image ContentImage
        {
            get
            {
                // The presenter and image are searched again on every read and nothing is cached,
                // so the result follows the current visual tree.
                return ContentPresenter.Find.ByType<Image>();
            }
        }

        public int Index
        {
            get
            {
                // The value comes from AbsoluteSiblingTagIndex on this element itself, not from
                // its position in RadCoverFlow.CoverItems.
                return this.AbsoluteSiblingTagIndex;
            }
        }

        private ContentPresenter ContentPresenter
        {
            get
            {
                return this.Find.ByName<ContentPresenter>("contentPresenter");
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Callers can rely on the item having settled once this returns, because the call blocks
        /// until the motion wait completes.
        /// </summary>
        public void Click()
        {
            User.Click();

            // After user.click(), the items continues to move, so we need wait till the motion stops.
            Wait.ForNoMotion(200);
        }

        #endregion

        private static AutomationProperty isLoadingProperty = new AutomationProperty("IsLoading", typeof(bool));
        private static AutomationProperty isContentValidProperty = new AutomationProperty("IsContentValid", typeof(bool));
    }
}
