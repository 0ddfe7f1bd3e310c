/*
 * Exposes the rotation path and the four corner resize rectangles of a manipulation adorner
 * control as typed elements. Each property looks up its named child again through Find.ByName on
 * every read, so no element is cached between calls.
 */
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class ManipulationAdorner : Control
    {
        public ManipulationAdorner()
        {
        }

        public Path RotationPart
        {
            get { return this.Find.ByName<Path>("RotationPart"); }
        }

        public Rectangle TopLeftResizeHandle
        {
            get { return this.Find.ByName<Rectangle>("TopLeftResizeHandle"); }
        }

        public Rectangle TopRightResizeHandle
        {
            get { return this.Find.ByName<Rectangle>("TopRightResizeHandle"); }
        }

        public Rectangle BottomLeftResizeHandle
        {
            get { return this.Find.ByName<Rectangle>("BottomLeftResizeHandle"); }
        }

        public Rectangle BottomRightResizeHandle
        {
            get { return this.Find.ByName<Rectangle>("BottomRightResizeHandle"); }
        }
    }
}
