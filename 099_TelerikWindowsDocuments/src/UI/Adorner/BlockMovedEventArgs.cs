using System;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Adorner
{
    /// <summary>
    /// The floating block an adorner dragged and the new top-left corner of its box, in layout units.
    /// </summary>
    public class BlockMovedEventArgs : EventArgs
    {
        public BlockMovedEventArgs(FloatingBlock targetFloatingBlock, PointF newLocation)
        {
            this.TargetFloatingBlock = targetFloatingBlock;
            this.NewLocation = newLocation;
        }

        public FloatingBlock TargetFloatingBlock { get; private set; }

        public PointF NewLocation { get; private set; }
    }
}
