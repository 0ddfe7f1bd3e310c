using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Class that represends a TimeRulerMonthViewItem control.
    /// </summary>
    public class TimeRulerMonthViewItem : Control, ITimeRulerMonthViewItem
    {
        /// <summary>
        /// Empty is the "not yet measured" marker for the lazy Rectangle below.
        /// </summary>
        private System.Drawing.Rectangle rectangle = System.Drawing.Rectangle.Empty;

        public TimeRulerMonthViewItem()
        {
        }

        /// <summary>
        /// Reassigns any properties that need to be re-evaluated when a Reference has been changed
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            // The cached rectangle is reset here, so after a reference change Rectangle is
            // measured again for the new element.
            base.AssignReference(reference);
            this.rectangle = System.Drawing.Rectangle.Empty;
        }

        #region Properties
        /// <summary>
        /// Gets the HeaderButton attached to the TimeRulerMonthViewItem.
        /// </summary>
        public IRadButton HeaderButton
        {
            get
            {
                // Returns the first RadButton found beneath the item.
                return this.Find.ByType<RadButton>();
            }
        }

        /// <summary>
        /// Gets the ExpandButton attached to the TimeRulerMonthViewItem.
        /// </summary>
        public IRadToggleButton ExpandButton
        {
            get
            {
                return this.Find.ByType<RadToggleButton>();
            }
        }

        /// <summary>
        /// Gets the Rectangle of the item.
        /// </summary>
        public System.Drawing.Rectangle Rectangle
        {
            get
            {
                // Measured once and reused; an item whose true screen rectangle is empty is
                // measured again on every read.
                if (rectangle.IsEmpty)
                {
                    this.rectangle = this.GetScreenRectangle();
                }
                return rectangle;
            }
        }
        #endregion

        /// <summary>
        /// This method expands a TimeRullerMonthViewItem if an ExpandButton is present.
        /// </summary>
        /// <returns>Returns true if the operation was succesful.</returns>
        public bool ExpandTimeRulerMonthViewItem()
        {
            if (ExpandButton != null)
            {
                // Only sets IsChecked when it differs, so calling this on an expanded item changes
                // nothing and still returns true. .Value throws if IsChecked is null.
                if (ExpandButton.IsChecked.Value != true)
                {
                    ExpandButton.IsChecked = true;
                }
                // True means the item ends expanded, not that a change was made.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// This method collapses a TimeRullerMonthViewItem if an ExpandButton is present.
        /// </summary>
        /// <returns>Returns true if the operation was succesful.</returns>
        public bool CollapseTimeRulerMonthViewItem()
        {
            if (ExpandButton != null)
            {
                // Mirrors the expand case: an already collapsed item is left alone and still
                // reports true.
                if (ExpandButton.IsChecked.Value != false)
                {
                    ExpandButton.IsChecked = false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
