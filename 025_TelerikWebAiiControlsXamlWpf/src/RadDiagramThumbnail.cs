// RadDiagramThumbnail is declared in no file of the first commit: written from its interface (IRadDiagramThumbnail, 017) and the 095 translators
// that cast to it, after the toolbox wrapper beside it.
using System.Drawing;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Provides access to a/an RadDiagramThumbnail control in your WPF applications. Automation 
    /// support is provided at all levels including: navigation, events, actions, verifications, and 
    /// design-time designers. <seealso cref="IRadDiagramThumbnail"/>
    /// </summary>
    public class RadDiagramThumbnail : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadDiagramThumbnail
    {
        /// <summary>
        /// The bounds of the viewport rectangle relative to the thumbnail.
        /// </summary>
        private RectangleF ViewportRectangle
        {
            get
            {
                return this.Find.ByName(@"ViewportRectangle").GetRectangle(this);
            }
        }

        /// <summary>
        /// Gets the left edge of the viewport rectangle relative to the thumbnail.
        /// </summary>
        public double ViewportRectangleRelativeLeft
        {
            get
            {
                return ViewportRectangle.Left;
            }
        }

        /// <summary>
        /// Gets the top edge of the viewport rectangle relative to the thumbnail.
        /// </summary>
        public double ViewportRectangleRelativeTop
        {
            get
            {
                return ViewportRectangle.Top;
            }
        }

        /// <summary>
        /// Gets the right edge of the viewport rectangle relative to the thumbnail.
        /// </summary>
        public double ViewportRectangleRelativeRight
        {
            get
            {
                return ViewportRectangle.Right;
            }
        }

        /// <summary>
        /// Gets the bottom edge of the viewport rectangle relative to the thumbnail.
        /// </summary>
        public double ViewportRectangleRelativeBottom
        {
            get
            {
                return ViewportRectangle.Bottom;
            }
        }
    }
}
