/*
 * Template part names that RadGanttView looks up by name: the frozen and normal cell panels, the
 * frozen and normal column header panels, and the timeline panel.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public class GanttViewElementNames
    {
        public const string SimpleCellsPanel = "CellsPanel";
        public const string FrozenCellsPanel = "FrozenCellsPanel";
        public const string ColumsHeadersPanel = "ColumnsPanel";
        public const string FrozenColumsHeadersPanel = "FrozenColumnsPanel";
        public const string TimeLine = "EventsPanel";
        public const string TimeRuller = "TimeRulerPanel";
    }
}
