/*
 * Automates a Gantt view by rebuilding its cell grid into ordered rows and by exposing the task,
 * summary and milestone containers of its timeline. Rows reads the frozen and ordinary column
 * header counts and collects the visible cell containers from the frozen and ordinary cell panels.
 * It then groups those cells by vertical position into rows of one cell per column and sorts each
 * row left to right. The row list stays cached until the reference is reassigned or
 * ShouldRefreshRows is set, which IsCellSelected does before each read. The row selection and cell
 * lookup methods go through Rows, so they work on that cached grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Control = ArtOfTest.WebAii.Controls.Xaml.Wpf.Control;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using Point = System.Drawing.Point;
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadGanttView : Control, IRadGanttView
    {
        private static AutomationProperty frozenColumns = new AutomationProperty("FrozenColumns", typeof(Int32));
        private static AutomationProperty simpleColumns = new AutomationProperty("SimpleColumns", typeof(Int32));
        /// <summary>
        /// Cached lookups, where null means not built yet. AssignReference clears all four so that
        /// a new element reference is read afresh.
        /// </summary>
        private List<GanttRow> rows;
        private IList<Task> tasks;
        private IList<Summary> summaries;
        private IList<Milestone> milestones;

        public RadGanttView()
        {

        }
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            rows = null;
            tasks = null;
            summaries = null;
            milestones = null;
        }
        #region Properties

        public IList<FrameworkElement> FrozenColumns
        {
            get
            {
                // Looks the panel up by name on each call and returns null rather than an empty
                // list when it is absent; FindRows reads Count on this result directly.
                FrameworkElement frozenColumnsPanel = XamlControlHelper.FindElementByName(this, "FrozenColumnsPanel");
                if (frozenColumnsPanel != null)
                    return frozenColumnsPanel.Find.AllByType("ColumnHeaderContainer");
                return null;

            }

        }
        public IList<FrameworkElement> SimpleColumns
        {
            get
            {
                // Same lookup as FrozenColumns, against the panel named ColumnsPanel. Together
                // with the frozen count, the header count here fixes how many cells FindRows puts
                // in each row.
                FrameworkElement simpleColumnsPanel = XamlControlHelper.FindElementByName(this, "ColumnsPanel");
                if (simpleColumnsPanel != null)
                    return simpleColumnsPanel.Find.AllByType("ColumnHeaderContainer");
                return null;
            }
        }
        public List<GanttRow> Rows
        {
            get
            {
                // Rebuilds on first use or when a caller has set ShouldRefreshRows. Refresh
                // re-reads the visual tree before FindRows walks it, and FindRows clears the flag
                // afterwards.
                if (rows == null || ShouldRefreshRows)
                {
                    Refresh();
                    rows = FindRows(this);
                }
                return rows;
            }
        }

        /// <summary>
        /// Tasks, summaries and milestones are cached and reset only when the reference is
        /// reassigned, so other later timeline changes are not seen.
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
                if (milestones == null)
                {
                    milestones = TimeLinePanel.Find.AllByType<Milestone>();
                }
                return milestones;

            }
        }


        /// <summary>
        /// Setting this to true makes the next Rows read rebuild the grid; FindRows resets it to
        /// false after each rebuild.
        /// </summary>
        public bool ShouldRefreshRows { get; set; }

        public GanttVirtulizedPanel CellsPanel
        {
            get
            {
                // Each of these panel properties looks up its named element again on every call
                // instead of caching it.
                return Find.ByName("CellsPanel").CastAs<GanttVirtulizedPanel>();
            }
        }

        public GanttVirtulizedPanel FrozeCellsPanel
        {
            get
            {
                return Find.ByName("FrozenCellsPanel").CastAs<GanttVirtulizedPanel>();
            }
        }

        public GanttVirtulizedPanel TimeLinePanel
        {
            get
            {
                return Find.ByName("EventsPanel").CastAs<GanttVirtulizedPanel>();
            }
        }

        #endregion

        #region Methods
        private List<GanttRow> FindRows(IRadGanttView gantt)
        {

            Refresh();
            var rows = new List<GanttRow>();
            // The two header counts together give the number of cells per row; for example, two
            // frozen and three ordinary headers make rows of five.
            int frozenColumnscount = gantt.FrozenColumns.Count;
            int simpleColumnsCount = gantt.SimpleColumns.Count;

            List<GanttCell> allContainers = new List<GanttCell>();

            // Frozen cells are gathered first, while allContainers holds only them, so the loop
            // marks exactly those. Adding the ordinary cells before this point would mark them as
            // frozen too.
            if (frozenColumnscount > 0)
            {
                var rawCellsFromFrozenColumn = FrozeCellsPanel.GetChildren();
                allContainers = AddProperContainers(allContainers, rawCellsFromFrozenColumn);

                foreach (var item in allContainers)
                {
                    item.IsInFrozenColumn = true;
                }
            }
            if (simpleColumnsCount > 0)
            {
                var rawCellsFromSimpleColumns = CellsPanel.GetChildren();
                allContainers = AddProperContainers(allContainers, rawCellsFromSimpleColumns);
            }

            // Groups the collected cells into rows and throws ArgumentException when the cell
            // count is not a whole multiple of the column count.
            rows = FillCellsInRows(frozenColumnscount + simpleColumnsCount, allContainers, rows);

            // Rows are ordered top to bottom and then each row's cells left to right, so
            // Rows[r].Cells[c] follows the on-screen grid.
            rows = rows.OrderBy(a => a.Top).ToList();
            rows = SortCellsInRows(rows);

            ShouldRefreshRows = false;
            return rows;
        }

        private static List<GanttRow> SortCellsInRows(List<GanttRow> myRows)
        {
            for (int i = 0; i < myRows.Count; i++)
            {
                // OrderBy is stable, so cells with equal Left keep their earlier relative order.
                myRows[i].Cells = myRows[i].Cells.OrderBy(a => a.Left).ToList();
            }
            return myRows;
        }

        private List<GanttRow> FillCellsInRows(int allColumnsCount, List<GanttCell> allCells, List<GanttRow> myRows)
        {
            // After sorting by Top, the cells of one visual row are expected to sit next to each
            // other, so the list is cut into consecutive runs of allColumnsCount. Example: with 5
            // columns and 15 cells, items 1–5, 6–10 and 11–15 become three rows, each tagged with
            // its first cell's Top.
            allCells = allCells.OrderBy(a => a.Top).ToList();
            var rowsCellsList = new List<GanttCell>();

            // A count that is not a multiple, such as 14 cells for 5 columns, throws instead of
            // building a short row. With zero columns the modulo itself throws
            // DivideByZeroException.
            if (allCells.Count % allColumnsCount == 0)
            {
                for (int i = 1; i <= allCells.Count; i++)
                {
                    rowsCellsList.Add(allCells[i - 1]);

                    if (i % allColumnsCount == 0)
                    {
                        myRows.Add(new GanttRow(rowsCellsList, rowsCellsList[0].Top));
                        rowsCellsList = new List<GanttCell>();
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
        /// Appends to allCells and returns the same list. It keeps only visible elements whose tag
        /// matches one of the four cell container names, compared ignoring case.
        /// </summary>
        private List<GanttCell> AddProperContainers(List<GanttCell> allCells, ITargetElement[] allElements)
        {
            Visibility visibility;
            string tagName;

            foreach (var item in allElements)
            {
                visibility = (item as FrameworkElement).Visibility;
                tagName = item.ParsedElement.TagName;
                // The second GanttCell argument is true for the tree containers; the third is true
                // only for the highlight variant of either kind.
                if (IsNotRecycled(visibility) && (IsContainerOfType(tagName, "SimpleTreeCellContainer") ||
                                                  IsContainerOfType(tagName, "TreeCellHighlightContainer")))
                    allCells.Add(new GanttCell(item as FrameworkElement, true, IsContainerOfType(tagName, "TreeCellHighlightContainer")));

                else if (IsNotRecycled(visibility) && (IsContainerOfType(tagName, "SimpleCellContainer") ||
                                                       IsContainerOfType(tagName, "CellHighlighContainer")))
                    allCells.Add(new GanttCell(item as FrameworkElement, false, IsContainerOfType(tagName, "CellHighlighContainer")));
            }

            return allCells;
        }

        private static bool IsContainerOfType(string currentContainerType, string containerType)
        {
            return String.Equals(currentContainerType, containerType, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Only Visible counts as live; any other visibility value is treated as a recycled
        /// container and skipped.
        /// </summary>
        private bool IsNotRecycled(Visibility containerVisibility)
        {
            if (containerVisibility == Visibility.Visible)
            {
                return true;
            }
            return false;
        }

        public bool SelectRow(int index)
        {
            // Returns false instead of throwing for an empty grid or an index outside 0..Count-1.
            // A valid row is selected by clicking its first cell's content.
            if (Rows.Count != 0 && index < Rows.Count && index >= 0)
            {
                Rows[index].Cells.FirstOrDefault().Content.User.Click();
                return true;
            }
            return false;

        }

        public void SelectCell(int row, int col)
        {
            // No bounds checks are made here; an out-of-range row or col throws from the list
            // indexer.
            Rows[row].Cells[col].Content.User.Click();
        }

        /// <summary>
        /// Returns true when one element's vertical span lies entirely inside the other's;
        /// horizontal position is ignored. Example: a container spanning 100–130 and a cell
        /// spanning 105–125 fail the first test (100 &lt; 105) but pass the second.
        /// </summary>
        public bool AreOnTheSameRow(FrameworkElement firstElement, FrameworkElement secondElement)
        {
            var firstElementBounds = firstElement.GetRectangle();
            float firstElementTop = firstElementBounds.Top;
            float firstElementBottom = firstElementBounds.Bottom;

            var secondElementBounds = secondElement.GetRectangle();
            float secondElementTop = secondElementBounds.Top;
            float secondElementBottom = secondElementBounds.Bottom;


            if (firstElementTop >= secondElementTop && firstElementBottom <= secondElementBottom)
            {
                return true;
            }
            if (secondElementTop >= firstElementTop && secondElementBottom <= firstElementBottom)
            {
                return true;
            }

            return false;
        }

        public bool IsRowSelected(int index)
        {
            Refresh();

            // Several row selection containers may exist, and only the visible ones are kept,
            // using the same rule as the cell collection.
            IList<FrameworkElement> rowSelectionContainersRaw = Find.AllByType("rowselectioncontainer");
            List<FrameworkElement> rowSelectionContainers = new List<FrameworkElement>();

            foreach (FrameworkElement container in rowSelectionContainersRaw)
            {
                if (IsNotRecycled(container.Visibility))
                {
                    rowSelectionContainers.Add(container);

                }
            }



            if (rowSelectionContainers != null)
            {
                foreach (var row in rowSelectionContainers)
                {
                    // Compares each visible selection container against the first cell of the
                    // requested row. index is not range checked, so an out-of-range value throws
                    // from the indexer.
                    if (Rows != null)
                    {
                        FrameworkElement selectedCellByIndex = Rows[index].Cells.FirstOrDefault().Content;
                        if (AreOnTheSameRow(row, selectedCellByIndex))
                            return true;
                    }
                }
            }
            return false;
        }

        public bool IsCellSelected(int row, int col)
        {
           
            // Forces Rows to rebuild, so IsSelected comes from freshly collected cells rather than
            // from the cached grid.
            ShouldRefreshRows = true;

           return Rows[row].Cells[col].IsSelected;
            
        }

        public GanttCell GetCellByText(string text)
        {
            // Scans rows top to bottom and cells left to right, returning the first exact,
            // case-sensitive text match or null.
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

        public Task GetTaskByTitle(string title)
        {
            // Uses the cached Tasks list, so tasks that appear after it was filled are not found;
            // returns null when no title matches exactly.
            return Tasks.Where(t => t.Title == title).FirstOrDefault();
        }


        #endregion
    }


}
