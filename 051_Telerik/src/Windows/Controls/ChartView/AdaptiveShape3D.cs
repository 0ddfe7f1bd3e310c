/*
 * Chooses one of several prebuilt 3D models for the shape according to how large its layout slot
 * is. Sizes and Contents are parallel lists passed in together through SetSizesAndContents. Each
 * change of layout slot first updates the base transform and then picks the model again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls.ChartView
{
    internal class AdaptiveShape3D : Shape3D
    {
        internal List<int> Sizes { get; private set; }

        internal List<Model3D> Contents { get; private set; }

        internal override void OnLayoutSlotChanged()
        {
            base.OnLayoutSlotChanged();

            this.UpdateContent();
        }

        internal void SetSizesAndContents(List<int> sizes, List<Model3D> contents)
        {
            if (this.Sizes == sizes && this.Contents == contents)
            {
                return;
            }

            this.Sizes = sizes;
            this.Contents = contents;

            this.UpdateContent();
        }

        internal void UpdateContent()
        {
            var slot = this.LayoutSlot;
            double value = Math.Max(Math.Max(slot.Size.X, slot.Size.Y), slot.Size.Z);

            int size;
            int index;
            // The loop stops at the first threshold greater than the largest slot dimension. For
            // example, sizes {10, 50} with a value of 30 give index 1. A value of 60 runs past the
            // end and gives index 2, so Contents needs Sizes.Count + 1 entries.
            for (index = 0; index < this.Sizes.Count; index++)
            {
                size = this.Sizes[index];

                if (value < size)
                {
                    break;
                }
            }

            this.Content = this.Contents[index];
        }
    }
}
