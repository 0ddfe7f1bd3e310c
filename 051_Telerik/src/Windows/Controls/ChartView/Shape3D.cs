/*
 * Places and scales a 3D model by a layout slot. The slot's size becomes the scale on each axis
 * and its location becomes the translation, both written into one MatrixTransform3D that the
 * visual owns. A model spanning 0 to 1 on each axis therefore fills the slot exactly. Setting
 * LayoutSlot to a new value calls OnLayoutSlotChanged, which subclasses extend.
 */
using System.Windows;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls.ChartView
{
    internal class Shape3D : ModelVisual3D
    {
        private Rect3D layoutSlot;
        private MatrixTransform3D transform;

        public Shape3D()
        {
            this.transform = new MatrixTransform3D();
            this.Transform = this.transform;
        }

        internal Rect3D LayoutSlot
        {
            get { return this.layoutSlot; }
            set
            {
                if (this.layoutSlot != value)
                {
                    this.layoutSlot = value;
                    this.OnLayoutSlotChanged();
                }
            }
        }

        internal virtual void OnLayoutSlotChanged()
        {
            // Only the diagonal scale and the offsets are overwritten; the other entries keep
            // their values. For example, a slot at (1, 2, 3) with size (4, 5, 6) maps point (1, 1,
            // 1) to (5, 7, 9).
            var matrix = this.transform.Matrix;

            var newSize = this.layoutSlot.Size;
            matrix.M11 = newSize.X;
            matrix.M22 = newSize.Y;
            matrix.M33 = newSize.Z;

            var newLocation = this.layoutSlot.Location;
            matrix.OffsetX = newLocation.X;
            matrix.OffsetY = newLocation.Y;
            matrix.OffsetZ = newLocation.Z;

            // Matrix3D is a struct, so the edited copy has to be assigned back for the transform
            // to change.
            this.transform.Matrix = matrix;
        }
    }
}
