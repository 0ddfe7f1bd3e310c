/*
 * Holds one screen's primary flag and original bounds, fixed at construction, plus rectangles and
 * scale factors that callers assign afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Core
{
    internal class ScaledScreen
    {
        public ScaledScreen(bool IsPrimary, Rectangle originalScreenBounds)
        {
            this.IsPrimary = IsPrimary;
            this.OriginalScreenBounds = originalScreenBounds;
        }

        /// <summary>
        /// Copies the Screen's Primary and Bounds at this moment, so later display changes do not
        /// reach this object.
        /// </summary>
        public ScaledScreen(Screen originalScreen)
        {
            IsPrimary = originalScreen.Primary;
            OriginalScreenBounds = originalScreen.Bounds;
        }

        public Boolean IsPrimary { get; private set; }
        public Rectangle OriginalScreenBounds { get; private set; }
        public Rectangle VirtualScreenRectangle { get; set; }
        public Rectangle ScreenshotRectangle { get; set; }

        /// <summary>
        /// These scales start at 0 and the rectangles start empty until a caller sets them.
        /// </summary>
        public float OriginalScale { get; set; }
        public float XYScale { get; set; }
        public float WHScale { get; set; }
    }
}
