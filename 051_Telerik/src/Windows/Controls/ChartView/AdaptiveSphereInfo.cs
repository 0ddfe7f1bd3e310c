/*
 * Holds matching lists of threshold sizes and 3D models, in the form SetSizesAndContents takes
 * them; the lists are stored by reference.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls.ChartView
{
    internal class AdaptiveSphereInfo
    {
        internal AdaptiveSphereInfo(List<int> sizes, List<Model3D> contents)
        {
            this.Sizes = sizes;
            this.Contents = contents;
        }

        internal List<int> Sizes { get; private set; }

        internal List<Model3D> Contents { get; private set; }
    }
}
