/*
 * Holds one cell of the Gantt grid as RadGanttView collects it: the cell's visual element, plus
 * flags for a tree cell, a highlighted (selected) cell and a cell in a frozen column. Left and Top
 * measure the element once and cache the result. RadGanttView uses these values to group cells
 * into rows and order them. ToggleExpandCollapse moves the real desktop mouse to the cell's
 * expand/collapse hit area and clicks it.
 */
using System.Drawing;
using System.Threading;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class GanttCell
    {
        #region Fields

        private FrameworkElement content;

        private bool isTreeCell;
        /// <summary>
        /// Cached bounds of Content. It keeps its default value until Left or Top first reads it.
        /// </summary>
        private RectangleF rectangle;

        private bool isSelected;

        private bool isInFrozenColumn;

        #endregion

        #region Properties

        /// <summary>
        /// Setting Content does not clear the cached rectangle, so Left and Top keep the position
        /// of whichever element was measured first.
        /// </summary>
        public FrameworkElement Content
        {
            get { return this.content; }
            set { this.content = value; }
        }

        public bool IsInFrozenColumn
        {
            get { return isInFrozenColumn; }
            set { isInFrozenColumn = value; }
        }

        public bool IsTreeCell
        {
            get { return this.isTreeCell; }
            set { this.isTreeCell = value; }
        }

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                this.isSelected = value;
            }
        }

        public double Left
        {
            get
            {
                // A rectangle equal to default(RectangleF) counts as not yet measured, so an
                // element whose bounds really are all zero is measured again on every read.
                if (this.rectangle == default(RectangleF))
                    this.rectangle = Content.GetRectangle();

                return this.rectangle.Left;
            }
        }

        public double Top
        {
            get
            {
                if (this.rectangle == default(RectangleF))
                    this.rectangle = Content.GetRectangle();

                return this.rectangle.Top;
            }
        }
        #endregion


        #region Constructors

        public GanttCell(FrameworkElement content, bool isTreeCell, bool isSelected)
        {
            this.Content = content;
            this.IsTreeCell = isTreeCell;
            this.IsSelected = isSelected;
        }

        #endregion

        #region Methods

        public void ToggleExpandCollapse()
        {
            // The hit area is found by name inside the cell and its screen rectangle is rounded to
            // whole pixels for the desktop mouse.
            var pointHit = Rectangle.Round(this.content.Find.ByName("PART_ExpandCollapseHitArea").GetScreenRectangle());
            Manager.Current.Desktop.Mouse.HoverOver(pointHit);
            // A short pause between hovering and clicking gives the element time to react to the
            // hover before the click arrives.
            Thread.Sleep(200);
            Manager.Current.Desktop.Mouse.Click(MouseClickType.LeftClick, pointHit);
        }
        #endregion
    }
}
