/*
 * Base class for timeline items: tasks, summaries and milestones. It exposes the left and top
 * edges of the element's rectangle, measured on the first read and then cached.
 */
using System.Drawing;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class TimeLineContainer : ArtOfTest.WebAii.Silverlight.UI.Control
    {
        #region Fields

        /// <summary>
        /// Cached element bounds. The default value means not yet measured. AssignReference does
        /// not clear it, so Left and Top keep the values from their first read.
        /// </summary>
        private RectangleF rectangle;

        #endregion

        #region Constructor

        public TimeLineContainer() : base()
        {
        }

        #endregion

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        #region Properties

        public double Left
        {
            get
            {
                // An element whose bounds really are all zero matches the default value and is
                // measured again on every read.
                if (this.rectangle == default(RectangleF))
                    this.rectangle = base.GetRectangle();

                return this.rectangle.Left;
            }
        }

        public double Top
        {
            get
            {
                if (this.rectangle == default(RectangleF))
                    this.rectangle = base.GetRectangle();

                return this.rectangle.Top;
            }
        }
        #endregion
    }
}
