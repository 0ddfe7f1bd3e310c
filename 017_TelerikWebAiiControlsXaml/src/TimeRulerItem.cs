using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Class that represends a TimeRulerItem control.
    /// </summary>
    public class TimeRulerItem : Control, ITimeRulerItem
    {
        /// <summary>
        /// Filled from outside by TimeRulerPanel.TimeRulerItems; this class never adds to it
        /// itself.
        /// </summary>
        private IList<ITimeRulerItem> innerTimeRulerItems = new List<ITimeRulerItem>();
        private System.Drawing.Rectangle rectangle = System.Drawing.Rectangle.Empty;

        public TimeRulerItem()
        {
        }

        /// <summary>
        /// Reassigns any properties that need to be re-evaluated when a Reference has been changed
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Resetting to Empty forces the next Rectangle read to measure the new element.
            this.rectangle = System.Drawing.Rectangle.Empty;
        }

        #region Properties
        /// <summary>
        /// Gets the InnerTimeRulerItems of the parent TimeRulerItem.
        /// </summary>
        public IList<ITimeRulerItem> InnerTimeRulerItems
        {
            get
            {
                return innerTimeRulerItems;
            }
        }

        /// <summary>
        /// Gets the Rectangle of the item.
        /// </summary>
        public System.Drawing.Rectangle Rectangle
        {
            get
            {
                // Lazy measurement: the first read captures the screen position and later reads
                // reuse it until AssignReference.
                if (rectangle.IsEmpty)
                {
                    this.rectangle = this.GetScreenRectangle();
                }
                return rectangle;
            }
        }
        #endregion
    }
}
