using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// The part of a dragged slot that falls in one group.
    /// </summary>
    public class DragDropDecorationBlock : DecorationBlock
    {
        internal DragDropDecorationBlock(IGroupItemInfo groupItemInfo)
            : base(groupItemInfo)
        {
        }
    }
}
