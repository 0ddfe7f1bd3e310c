/*
 * Holds the shared state of a table drag-move interaction: the active table movement layers,
 * whether a drag is under way, the table layout box being moved, the mouse event and the grid
 * holding mouse capture. CurrentSectionLayoutBox and DropPosition raise their own change events,
 * and a drop-position notification resets IsTableMoveCompleted to false before listeners run.
 * LostMouseCapture ends the drag by detaching itself, releasing capture, clearing the active
 * layers and clearing IsDragging.
 */
namespace Telerik.Windows.Documents.UI
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableMovement;

    internal class TableAdornerInfo
    {
        /// <summary>
        /// Set semantics mean adding the same layer twice keeps one entry; the set is emptied when
        /// mouse capture is lost.
        /// </summary>
        public HashSet<TableMovementUILayer> ActiveLayers;

        private Grid captureGrid;
        public bool WaitngForActiveLayer { get; set; }
        public bool IsDragging { get; set; }
        public TableLayoutBox CurrentTableBox { get; set; }
        public MouseButtonEventArgs EventArgs { get; set; }
        public Grid CaptureGrid
        {
            get
            {
                return this.captureGrid;
            }

            set
            {
                this.captureGrid = value;
            }
        }

        public TableAdornerInfo()
        {
            this.ActiveLayers = new HashSet<TableMovementUILayer>();
            this.WaitngForActiveLayer = false;
        }

        public event PropertyChangedEventHandler CurrentSectionLayoutBoxChanged;

        private void NotifyCurrentSectionLayoutBoxChanged(object sender, PropertyChangedEventArgs args)
        {
            if (this.CurrentSectionLayoutBoxChanged != null)
            {
                this.CurrentSectionLayoutBoxChanged(sender, args);
            }
        }
        private SectionLayoutBox currentSectionLayoutBox;
        public SectionLayoutBox CurrentSectionLayoutBox
        {
            get
            {
                return this.currentSectionLayoutBox;
            }
            set
            {
                // Assigning the current value raises no event.
                if (this.currentSectionLayoutBox != value)
                {
                    this.currentSectionLayoutBox = value;
                    this.NotifyCurrentSectionLayoutBoxChanged(this, new PropertyChangedEventArgs("CurrentSectionLayoutBox"));
                }
            }
        }

        public event PropertyChangedEventHandler DropPositionChanged;

        private void NotifyDropPositionChanged(object sender, PropertyChangedEventArgs args)
        {
            if (this.DropPositionChanged != null)
            {
                // The completed flag is reset only when there is a subscriber; with none, a new
                // drop position leaves IsTableMoveCompleted unchanged.
                this.IsTableMoveCompleted = false;
                this.DropPositionChanged(sender, args);
            }
        }

        private DocumentPosition dropPosition;
        public DocumentPosition DropPosition
        {
            get
            {
                return this.dropPosition;
            }
            set
            {
                // While no position is stored, any assignment, even null, raises
                // DropPositionChanged; after that it fires only when the != comparison reports a
                // different value.
                if (this.dropPosition == null || this.dropPosition != value)
                {
                    this.dropPosition = value;
                    this.NotifyDropPositionChanged(this, new PropertyChangedEventArgs("DropPosition"));
                }
            }
        }
        public bool IsTableMoveCompleted { get; set; }

        /// <summary>
        /// The handler detaches itself first, so it runs once per subscription; CaptureGrid must
        /// still refer to the grid it was attached to.
        /// </summary>
        public void LostMouseCapture(object sender, MouseEventArgs e)
        {
            this.CaptureGrid.LostMouseCapture -= this.LostMouseCapture;
            this.CaptureGrid.ReleaseMouseCapture();
            this.ActiveLayers.Clear();
            this.IsDragging = false;
        }
    }
}
