using System.Collections.Generic;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// What a block container (a section or a table cell) keeps while it measures its blocks: the sizes it
    /// measures in, the position of each block and floating block, and the state of the passes that place
    /// floating blocks (repeated until they settle).
    /// </summary>
    internal class BlockContainerLayoutBoxMeasureContext
    {
        public BlockContainerLayoutBoxMeasureContext()
        {
            this.BlocksPositions = new Dictionary<LayoutBox, PointF>();
            this.FloatingBoxesPositions = new Dictionary<FloatingBlockLayoutBox, PointF>();
            this.LastBoxes = new List<FloatingBlockLayoutBox>();
        }

        public SizeF AvailableSize { get; set; }

        public SizeF ContainerSize { get; set; }

        public Dictionary<LayoutBox, PointF> BlocksPositions { get; private set; }

        public Dictionary<FloatingBlockLayoutBox, PointF> FloatingBoxesPositions { get; private set; }

        /// <summary>
        /// The floating blocks of the last block whose floating blocks asked for a new pass.
        /// </summary>
        public List<FloatingBlockLayoutBox> LastBoxes { get; set; }

        public bool HasFloatingBlocks
        {
            get
            {
                return this.FloatingBoxesPositions.Count > 0;
            }
        }

        public int LastBlockWithFloatingBoxesIndex { get; set; }

        public bool IsChildrenCountFixed { get; set; }

        public bool MeasureCompleted { get; set; }

        public bool AreFloatingBlocksFixed { get; set; }

        public bool IsFragmentationSuspended { get; set; }

        /// <summary>
        /// Starts a new measure: no positions and no pass state.
        /// </summary>
        public virtual void Clear()
        {
            this.BlocksPositions.Clear();
            this.FloatingBoxesPositions.Clear();
            this.LastBoxes = new List<FloatingBlockLayoutBox>();
            this.LastBlockWithFloatingBoxesIndex = 0;
            this.IsChildrenCountFixed = false;
            this.MeasureCompleted = false;
            this.AreFloatingBlocksFixed = false;
            this.IsFragmentationSuspended = false;
        }

        public void CopyFrom(BlockContainerLayoutBoxMeasureContext other)
        {
            this.AvailableSize = other.AvailableSize;
            this.ContainerSize = other.ContainerSize;
            this.BlocksPositions = new Dictionary<LayoutBox, PointF>(other.BlocksPositions);
            this.FloatingBoxesPositions = new Dictionary<FloatingBlockLayoutBox, PointF>(other.FloatingBoxesPositions);
            this.LastBoxes = new List<FloatingBlockLayoutBox>(other.LastBoxes);
            this.LastBlockWithFloatingBoxesIndex = other.LastBlockWithFloatingBoxesIndex;
            this.IsChildrenCountFixed = other.IsChildrenCountFixed;
            this.MeasureCompleted = other.MeasureCompleted;
            this.AreFloatingBlocksFixed = other.AreFloatingBlocksFixed;
            this.IsFragmentationSuspended = other.IsFragmentationSuspended;
        }
    }
}
