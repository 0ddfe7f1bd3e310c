/*
 * Holds the virtual desktop rectangle and a list of scaled screens. From these it derives offsets
 * that shift virtual-desktop coordinates to start at zero, and it locates the primary screen.
 */
using System.Linq;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Core
{
    internal class DesktopBounds
    {
        private readonly System.Collections.Generic.IList<ScaledScreen> scaledScreens;

        public DesktopBounds()
        {
            this.scaledScreens = new System.Collections.Generic.List<ScaledScreen>();
        }

        public int XOffset
        {
            get
            {
                // Negating the left edge makes coordinates zero-based; a monitor placed left of
                // the primary can put X at -1920, giving an offset of 1920.
                return 0 - this.VirtualDesktopRectangle.X;
            }
        }

        public int YOffset
        {
            get
            {
                return 0 - this.VirtualDesktopRectangle.Y;
            }
        }

        public ScaledScreen PrimaryScreen
        {
            get
            {
                // Returns null when no listed screen is flagged primary, including while the list
                // is empty.
                return this.ScaledScreens.Where(s => s.IsPrimary).FirstOrDefault();
            }
        }

        public System.Drawing.Rectangle VirtualDesktopRectangle { get; set; }
        
        public System.Collections.Generic.IList<ScaledScreen> ScaledScreens
        {
            get
            {
                return this.scaledScreens;
            }
        }
    }
}
