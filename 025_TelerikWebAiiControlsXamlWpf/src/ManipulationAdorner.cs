using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a manipulation adorner with a rotation part and resize handles.
    /// </summary>
    public class ManipulationAdorner : Control
    {
        /// <summary>
        /// Gets the rotation path.
        /// </summary>
        public Path RotationPart
        {
            get
            {
                // Each part is looked up by its element name on every read, so these names must
                // match the names used in the adorner template.
                return Find.ByName<Path>("RotationPart");
            }
        }

        /// <summary>
        /// Gets the top left resize handle.
        /// </summary>
        public Rectangle TopLeftResizeHandle
        {
            get
            {
                // The four resize handles are found the same way, each under its own corner name.
                return Find.ByName<Rectangle>("TopLeftResizeHandle");
            }
        }

        /// <summary>
        /// Gets the top right resize handle.
        /// </summary>
        public Rectangle TopRightResizeHandle
        {
            get
            {
                return Find.ByName<Rectangle>("TopRightResizeHandle");
            }
        }

        /// <summary>
        /// Gets the bottom left resize handle.
        /// </summary>
        public Rectangle BottomLeftResizeHandle
        {
            get
            {
                return Find.ByName<Rectangle>("BottomLeftResizeHandle");
            }
        }

        /// <summary>
        /// Gets the bottom right resize handle.
        /// </summary>
        public Rectangle BottomRightResizeHandle
        {
            get
            {
                return Find.ByName<Rectangle>("BottomRightResizeHandle");
            }
        }
    }
}
