/*
 * Contract for a Gantt row; its Cells list holds the concrete GanttCell type, not an interface.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IGanttRow : IControl
    {
        IList<GanttCell> Cells { get; }
    }
}
