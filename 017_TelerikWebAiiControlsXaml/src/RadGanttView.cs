/*
 * Automation wrapper for the Gantt view. It finds the column headers and collects the visible cell
 * containers from the frozen and normal cell panels. It rebuilds those containers into an ordered
 * grid of GanttRow objects, which the select and check methods index by row and column. Rows are
 * cached and rebuilt only when the cache is empty or ShouldRefreshRows is set, and AssignReference
 * drops that cache. Tasks, summaries and milestones are read once from the timeline panel and then
 * kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadGanttView : ArtOfTest.WebAii.Silverlight.UI.Control, IRadGanttView
    {
        /// <summary>
        /// Grid built by FindRows. Null means it has not been built yet, or AssignReference has
        /// cleared it.
        /// </summary>
        private List<GanttRow> rows;
        /// <summary>
        /// Timeline items are cached on first access. Neither AssignReference nor ShouldRefreshRows
        /// resets these lists, so they keep what the first search found.
        /// </summary>
        private IList<Task> tasks;
        private IList<Summary> summaries;
        private IList<Milestone> milestones;

        private static AutomationProperty frozenColumns = new AutomationProperty("FrozenColumns", typeof(int));
        private static AutomationProperty simpleColumns = new AutomationProperty("SimpleColumns", typeof(int));

        public RadGanttView() : base()
        {
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
            // Clearing the cached grid makes the next Rows read rebuild it against the newly
            // assigned element.
            this.rows = null;
        }

        #region Properties
         
        /// <summary>
        /// Returns the header containers in the frozen header panel, or null rather than an empty
        /// list when that panel is not found. FindRows reads Count from this value.
        /// </summary>
        public IList<FrameworkElement> FrozenColumns
        {
            get
            {
                var frozenColumnsPanel = XamlControlHelper.FindElementByName(this, GanttViewElementNames.FrozenColumsHeadersPanel);

                if (frozenColumnsPanel != null)
                    return frozenColumnsPanel.Find.AllByType("ColumnHeaderContainer");


                return null;
            }
        }

        /// <summary>
        /// Same lookup as FrozenColumns, but in the normal header panel.
        /// </summary>
        public IList<FrameworkElement> SimpleColumns
        {
            get
            {
                var simpleColumnsPanel = XamlControlHelper.FindElementByName(this, GanttViewElementNames.ColumsHeadersPanel);

                if (simpleColumnsPanel != null)
                    return simpleColumnsPanel.Find.AllByType("ColumnHeaderContainer");

                return null;
            }
        }

        /// <summary>
        /// Rebuilds when nothing is cached or ShouldRefreshRows is true. FindRows clears the flag,
        /// so one request causes exactly one rebuild.
        /// </summary>
        public List<GanttRow> Rows
        {
            get
            {
                if (rows == null || ShouldRefreshRows)
                {
                    this.Refresh();
                    rows = FindRows(this);
                }

                return rows;
            }
        }

        /// <summary>
        /// The first access searches the timeline panel for Task elements. Later calls return that
        /// same list even if the timeline has changed since.
        /// </summary>
        public IList<Task> Tasks
        {
            get
            {
                if (tasks == null)
                {
                    tasks = TimeLinePanel.Find.AllByType<Task>();
                }

                return tasks;
            }
        }

        public IList<Summary> Summaries
        {
            get
            {
                if (summaries == null)
                {
                    summaries = TimeLinePanel.Find.AllByType<Summary>();
                }

                return summaries;
            }
        }

        public IList<Milestone> Milestones
        {
            get
            {
                if(milestones == null)
                {
                    milestones = TimeLinePanel.Find.AllByType<Milestone>();
                }

                return milestones;
            }
        }

        /// <summary>
        /// IsCellSelected sets this flag and FindRows clears it. Callers can also set it to force
        /// the next Rows read to rebuild.
        /// </summary>
        public bool ShouldRefreshRows { get; set; }

        /// <summary>
        /// Each access searches by name again and casts the result. Nothing is cached.
        /// </summary>
        public GanttVirtulizedPanel CellsPanel
        {
            get { return Find.ByName(GanttViewElementNames.SimpleCellsPanel).CastAs<GanttVirtulizedPanel>(); }
        }

        public GanttVirtulizedPanel FrozeCellsPanel
        {
            get { return Find.ByName(GanttViewElementNames.FrozenCellsPanel).CastAs<GanttVirtulizedPanel>(); }
        }

        public GanttVirtulizedPanel TimeLinePanel
        {
            get { return Find.ByName(GanttViewElementNames.TimeLine).CastAs<GanttVirtulizedPanel>(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the grid. Frozen cells are collected first and flagged, then normal cells are
        /// appended. The sum of both header counts fixes how many cells make one row. The view is
        /// refreshed first so the search sees the current visual tree.
        /// </summary>
        List<GanttRow> FindRows(IRadGanttView gantt)
        {
            this.Refresh();
            var myRows = new List<GanttRow>();

            var frozenColumnsCount = gantt.FrozenColumns.Count;
            var simpleColumnsCount = gantt.SimpleColumns.Count;

            List<GanttCell> allCells = new List<GanttCell>();

            // At this point allCells holds only cells from the frozen panel, so flagging every
            // entry marks exactly the frozen cells.
            if (frozenColumnsCount > 0)
            {
                var containersInFrozenPanel = FrozeCellsPanel.GetChildren();
                allCells = AddProperContainers(allCells, containersInFrozenPanel);
                foreach (var gc in allCells)
                {
                    gc.IsInFrozenColumn = true;
                }
            }

            if (simpleColumnsCount > 0)
            {
                var simpleContainers = CellsPanel.GetChildren();
                // Normal cells are appended to the same list, which still holds the frozen cells.
                allCells = AddProperContainers(allCells, simpleContainers);
            }

            // create the rows
            myRows = FillCellsInRows(frozenColumnsCount + simpleColumnsCount, allCells, myRows);

            // sort rows by their top edge
            myRows = myRows.OrderBy(a => a.Top).ToList();

            // sort cells by their left edge
            myRows = SortCellsInRows(myRows);
            // Clearing the flag ends the refresh that was requested through ShouldRefreshRows.
            ShouldRefreshRows = false;

            return myRows;
        }

        /// <summary>
        /// Replaces each row's Cells with a copy ordered by Left. After this, a column index in
        /// SelectCell or IsCellSelected counts from the leftmost cell, across frozen and normal
        /// cells together.
        /// </summary>
        private static List<GanttRow> SortCellsInRows(List<GanttRow> myRows)
        {
            for (int i = 0; i < myRows.Count; i++)
            {
                myRows[i].Cells = myRows[i].Cells.OrderBy(a => a.Left).ToList();
            }

            return myRows;
        }

        /// <summary>
        /// Sorts all cells by Top and cuts the sequence into consecutive runs of allColumnsCount
        /// cells, one GanttRow per run. Example: 3 columns and 9 cells give rows made of cells 1-3,
        /// 4-6 and 7-9, while 8 cells throw because 8 % 3 is 2. With zero columns, the modulo
        /// throws DivideByZeroException.
        /// </summary>
        private List<GanttRow> FillCellsInRows(int allColumnsCount, List<GanttCell> allCells, List<GanttRow> myRows)
        {
            allCells = allCells.OrderBy(a => a.Top).ToList();

            List<GanttCell> cells = new List<GanttCell>();

            if (allCells.Count % allColumnsCount == 0)
            {
                for (int i = 1; i <= allCells.Count; i++)
                {
                    cells.Add(allCells[i - 1]);

                    if (i % allColumnsCount == 0)
                    {
                        // After the Top sort, cells[0] is the topmost cell of the run, and its Top
                        // becomes the row's Top.
                        myRows.Add(new GanttRow(cells, cells[0].Top));
                        cells = new List<GanttCell>();
                    }
                }
            }
            else
            {
                throw new ArgumentException("Wrong column number -> allCells.Count % allColumnsCount is not 0");
            }

            return myRows;
        }

        /// <summary>
        /// Appends a GanttCell for each Visible child whose tag matches a tree cell or plain cell
        /// container, ignoring case. A Highlight tag marks the new cell as selected. Tree tags are
        /// tested first and end that iteration through continue. Children with any other tag, or
        /// not Visible, are skipped. The same list that was passed in is returned.
        /// </summary>
        private List<GanttCell> AddProperContainers(List<GanttCell> allCells, ITargetElement[] allElements)
        {
            foreach (var element in allElements)
            {
                // The cast assumes every child is a FrameworkElement.
                var visibility = (element as FrameworkElement).Visibility;
                var tag = element.ParsedElement.TagName;
                 
                if (IsNotRecycled(visibility))
                    if (IsContainerOfType(tag, "SimpleTreeCellContainer") || IsContainerOfType(tag, "TreeCellHighlightContainer"))
                    {
                        allCells.Add(new GanttCell(element as FrameworkElement, true, IsContainerOfType(tag, "TreeCellHighlightContainer")));
                        continue;
                    }
                
                if (IsNotRecycled(visibility))
                    if (IsContainerOfType(tag, "SimpleCellContainer") || IsContainerOfType(tag, "CellHighlighContainer"))
                        allCells.Add(new GanttCell(element as FrameworkElement, false, IsContainerOfType(tag, "CellHighlighContainer")));
            }

            return allCells;
        }

        private static bool IsContainerOfType(string currentContainerType, string containerType)
        {
            // Tags are compared with the current culture, ignoring case.
            return string.Equals(currentContainerType, containerType, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Only Visibility.Visible counts as a container in use. Any other value is treated as a
        /// recycled container and skipped.
        /// </summary>
        private bool IsNotRecycled(Visibility containerVisibility)
        {
            if (containerVisibility == Visibility.Visible)
                return true;

            return false;
        }

        // Select methods
        public bool SelectRow(int index)
        {
            // Clicks the first (leftmost) cell of the row at index and returns true. An empty grid
            // or an index outside 0 to Count-1 returns false without clicking. The first Rows read
            // here may rebuild the grid; the later reads use the cache.
            if (Rows.Count != 0 && index < Rows.Count && index >= 0)
            {
                Rows[index].Cells.FirstOrDefault().Content.User.Click();

                return true;
            }

            return false;
        }
        public void SelectCell(int row, int col)
        {
            // There is no range check, so an out-of-range row or col throws
            // ArgumentOutOfRangeException from the List indexer.
            Rows[row].Cells[col].Content.User.Click();
        }

        // Check methods
        public bool AreOnTheSameRow(FrameworkElement firstElement, FrameworkElement secondElement)
        {
            // Returns true when either element's vertical span lies within the other's. Horizontal
            // position is ignored. Example: spans 10-30 and 12-28 match, while 10-30 and 25-45 do
            // not.
            var firstRect = firstElement.GetRectangle();
            var top1 = firstRect.Top;
            var bottom1 = firstRect.Bottom;

            var secondRect = secondElement.GetRectangle();
            var top2 = secondRect.Top;
            var bottom2 = secondRect.Bottom;

            if (top1 >= top2 && bottom1 <= bottom2)
                return true;
            else if (top2 >= top1 && bottom2 <= bottom1)
                return true;

            return false;
        }
        public bool IsRowSelected(int index)
        {
            // Refreshes the view, then keeps only the Visible row selection containers.
            this.Refresh();
            var selectRows = this.Find.AllByType("rowselectioncontainer");

            var availableRows = new List<FrameworkElement>();
            foreach (FrameworkElement row in selectRows)
            {
                if (IsNotRecycled(row.Visibility))
                {
                    availableRows.Add(row);
                }
            }

            if (availableRows != null)
            {
                // Rows is indexed only inside this loop, so with no visible selection container
                // the method returns false for any index, even an invalid one.
                foreach (var element in availableRows)
                {
                    if (this.Rows != null )
                    {
                        // The row's first cell stands for the whole row when comparing vertical
                        // spans.
                        var gridViewRow = this.Rows[index].Cells.FirstOrDefault().Content;

                        if (AreOnTheSameRow(element, gridViewRow))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        public bool IsCellSelected(int row, int col)
        {
            // IsSelected is fixed when a GanttCell is built, so a rebuild is forced to reflect the
            // current highlight containers.
            this.ShouldRefreshRows = true;
            return Rows[row].Cells[col].IsSelected;
        }

        /// <summary>
        /// Scans rows top to bottom and cells left to right. It returns the first cell whose
        /// element Text equals text exactly, or null if none does.
        /// </summary>
        public GanttCell GetCellByText(string text)
        {
            foreach (var row in Rows)
            {
                foreach (var cell in row.Cells)
                {
                    if (cell.Content.Text == text)
                    {
                        return cell;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first task in the cached Tasks list whose Title equals title exactly, or
        /// null if none does.
        /// </summary>
        public Task GetTaskByTitle(string title)
        {
            return Tasks.Where(t => t.Title== title).FirstOrDefault();
        }
        #endregion
    }
}
