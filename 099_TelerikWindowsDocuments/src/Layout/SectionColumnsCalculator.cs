using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// Manages the columns layout for a specific section box.
    /// </summary>
    class SectionColumnsCalculator
    {
        /// <summary>
        /// At least one column needs to be rendered.
        /// </summary>
        private const int MinimumColumnsRenderingCount = 1;

        /// <summary>
        /// The minimum width of a column.
        /// </summary>
        private const float ColumnMinWidth = 48;

        private readonly SectionLayoutBox associatedSectionBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionColumnsCalculator"/> class.
        /// </summary>
        /// <param name="associatedSectionBox">The section layout box the measure manager is associated to.</param>
        public SectionColumnsCalculator(SectionLayoutBox associatedSectionBox)
        {
            this.associatedSectionBox = associatedSectionBox;
        }

        private Section AssociatedSection
        {
            get
            {
                return this.associatedSectionBox.AssociatedSection;
            }
        }

        private SectionColumnCollection Columns
        {
            get
            {
                return this.AssociatedSection.Columns;
            }
        }

        /// <summary>
        /// Gets the column index of the content column which the provided layout box is layout relative to.
        /// </summary>
        /// <param name="box">The box.</param>
        /// <returns>The column index of the layout box, or null if the box is not layout relative to a specific column.</returns>
        public static int? GetColumnIndexOfLayoutBox(LayoutBox box)
        {
            // Walks up the parent chain and returns the first column index found, so the nearest
            // ancestor that is laid out against a column wins. A clone is resolved through its
            // source box first, because the clone may not carry the index itself.
            int? columnIndex = null;
            LayoutBox currentLayoutBox = box.IsClone ? box.SourceLayoutBox : box;
            while (currentLayoutBox != null && !columnIndex.HasValue)
            {
                columnIndex = currentLayoutBox.SectionColumnIndex;
                currentLayoutBox = currentLayoutBox.Parent;
            }

            return columnIndex;
        }

        /// <summary>
        /// Determines whether columns rendering is required.
        /// </summary>
        /// <returns><c>True</c> if columns rendering is required, <c>false</c> otherwise.</returns>
        public bool ShouldRenderColumnsLayout()
        {
            RadDocument document = this.associatedSectionBox.GetRootDocument();
            if (document != null &&
                document.LayoutMode == DocumentLayoutMode.Paged &&
                this.Columns.ActualCount > MinimumColumnsRenderingCount)
            {
                if (this.HasEqualColumnSpacing())
                {
                    float totalColumnSpacingWidth = 0;
                    if (this.Columns.SpacingBetweenEqualColumns.HasValue && this.HasEqualColumnSpacing())
                    {
                        // With N equal columns there are N - 1 gaps. For example, 3 columns with
                        // 36 spacing reserve 72 of the page width for spacing.
                        totalColumnSpacingWidth = (float)this.Columns.SpacingBetweenEqualColumns.Value * (this.Columns.ActualCount - 1);
                    }

                    // Columns render only if each equal column stays at least ColumnMinWidth wide.
                    // For example, page width 500 with 3 columns and 36 spacing gives (500 - 72) /
                    // 3, about 142.7, so the columns render.
                    return (this.GetActualPageWidth() - totalColumnSpacingWidth) / this.Columns.ActualCount >= ColumnMinWidth;
                }
                else if (this.Columns.AreColumnsWithEqualWidth == false)
                {
                    float totalColumnsWidth = (float)this.Columns.Sum(c => c.ActualWidth);
                    // Spacing is summed only over the first Count - 2 columns, so two columns
                    // contribute no spacing and fewer than two makes Take return nothing.
                    float totalSpacing = (float)this.Columns.Take(this.Columns.Count - 2).Sum(c => c.SpacingAfter);
                    return totalColumnsWidth + totalSpacing <= this.GetActualPageWidth();
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the column with specified index.
        /// </summary>
        /// <param name="index">The column index.</param>
        /// <returns>The column with specified index.</returns>
        public SectionColumn GetColumn(int index)
        {
            // The valid range is 0 to ActualCount - 1 inclusive, and any other index throws.
            Guard.ThrowExceptionIfOutOfRange(0, this.Columns.ActualCount - 1, index, "index");

            if (this.HasEqualColumnSpacing())
            {
                float columnsWidth = this.GetActualPageWidth();
                List<float> spacings = this.CalculateColumnSpacingWidths();
                // Every column gets the same width: whatever page width remains after all gaps,
                // divided by the column count.
                float normalizedColumnWidth = (columnsWidth - spacings.Sum()) / this.Columns.ActualCount;
                // The first column has no gap before it, so index 0 reuses the first spacing entry
                // instead of reading index -1.
                return new SectionColumn(normalizedColumnWidth, spacings[Math.Max(0, index - 1)]);
            }
            else
            {
                return this.Columns[index];
            }
        }

        /// <summary>
        /// Calculates the column spacing widths.
        /// </summary>
        /// <returns>The list with the widths of the column spacing.</returns>
        public List<float> CalculateColumnSpacingWidths()
        {
            if (this.HasEqualColumnSpacing())
            {
                // In equal mode, every one of the N - 1 gaps gets the same computed spacing.
                return Enumerable.Repeat(this.CalculateEqualColumnSpacing(), this.Columns.ActualCount - 1).ToList();
            }
            else
            {
                List<float> spacing = new List<float>();
                for (int i = 0; i < this.Columns.ActualCount - 1; i++)
                {
                    // In this branch GetColumn returns the stored column directly, so there is no
                    // recursion back into this method.
                    spacing.Add((float)this.GetColumn(i).SpacingAfter);
                }

                return spacing;
            }
        }

        /// <summary>
        /// Calculates the X coordinate position of the provided column index - uses the column spacing and widths .
        /// </summary>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="includePageMargins">True if the offset should account for page margins, false if not. False by default.</param>
        /// <returns>The position of the column on the page.</returns>
        public float GetColumnOffsetX(int columnIndex, bool includePageMargins = false)
        {
            List<float> spacing = this.CalculateColumnSpacingWidths();

            float position = includePageMargins ? this.AssociatedSection.ActualPageMargin.Left : 0;
            // Each preceding column adds its width plus the gap after it. The offset of column 2
            // is therefore width0 + gap0 + width1 + gap1.
            for (int i = 0; i < columnIndex; i++)
            {
                SectionColumn column = this.GetColumn(i);
                float columnWidth = (float)column.ActualWidth + spacing[i];

                position += columnWidth;
            }

            return position;
        }

        /// <summary>
        /// Gets the X coordinate position of the next column after the provided column index - uses the column spacing and widths .
        /// </summary>
        /// <param name="columnIndex">Index of a column located before the specified column.</param>
        /// <returns>The position of the column on the page.</returns>
        public float GetNextColumnOffsetX(int columnIndex)
        {
            // The last column has no following column, and 0 is returned as its result.
            if (columnIndex == this.Columns.ActualCount - 1)
            {
                return 0;
            }
            else
            {
                return this.GetColumnOffsetX(columnIndex + 1);
            }
        }

        /// <summary>
        /// Determines whether the provided section box has separated columns with equal width.
        /// </summary>
        /// <returns>True if the section has a set value for the count of equal separated columns, false otherwise.</returns>
        public bool HasEqualColumnSpacing()
        {
            // A null equal-width flag counts as equal. This mode still requires an explicit count
            // of equal-width columns.
            return (this.Columns.AreColumnsWithEqualWidth == true || !this.Columns.AreColumnsWithEqualWidth.HasValue) &&
                this.Columns.CountOfEqualWidthColumns.HasValue;
        }

        /// <summary>
        /// Calculates average column width aspect ratio to the whole section width.
        /// E.g. 2.5 would mean that the column width is 2.5 times smaller than the section width. 
        /// </summary>
        public float CalculateAverageColumnWidthAspectRatio()
        {
            float totalColumnWidthAspectRatio = (float)this.CalculateTotalColumnWidthAspectRatios();
            // A total ratio of 1 means a single column the same width as the section, so the ratio
            // 1 is returned unchanged.
            if (totalColumnWidthAspectRatio == 1)
            {
                return 1.0f;
            }

            int columnsCount = this.GetVisualColumnsCount();
            // For example, column widths 100 and 200 give ratios 1 + 2 = 3, and the average over 2
            // columns is 1.5.
            return totalColumnWidthAspectRatio / columnsCount;
        }       

        internal float GetMaxEqualSpacing()
        {
            // This is the spacing left per column once every column is at its minimum width. It
            // can be negative when the page is too narrow.
            return (this.GetActualPageWidth() - (this.Columns.ActualCount * ColumnMinWidth)) / this.Columns.ActualCount;
        }

        internal int GetVisualColumnsCount()
        {
            if (this.Columns.ActualCount == 0)
            {
                // Zero declared columns still lays out as one visual column.
                return 1;
            }

            return this.Columns.ActualCount;
        }

        private double CalculateTotalColumnWidthAspectRatios()
        {
            if (this.Columns.Count == 0)
            {
                return this.GetVisualColumnsCount();
            }

            double totalAspectRatio = 0.0;
            // Ratios are taken relative to the narrowest column, so that column counts as 1.
            double minWidth = Columns.Min(c => c.ActualWidth);
            foreach (SectionColumn column in this.Columns)
            {
                totalAspectRatio += column.ActualWidth / minWidth;
            }

            return totalAspectRatio;
        }

        private float CalculateEqualColumnSpacing()
        {
            if (this.Columns.SpacingBetweenEqualColumns.HasValue && this.HasEqualColumnSpacing())
            {
                return (float)this.Columns.SpacingBetweenEqualColumns.Value;
            }

            float columnSectionWidth = this.GetActualPageWidth();
            double totalColumnsWidth = this.Columns.ActualCount * ColumnMinWidth;
            // With no explicit spacing, the width left over after minimum-width columns is split
            // across the N - 1 gaps.
            float spacing = (float)(columnSectionWidth - totalColumnsWidth) / (this.Columns.ActualCount - 1);

            // The result is clamped to the range 0 to ColumnMinWidth, so narrow pages give no
            // spacing and wide pages give at most 48.
            return Math.Max(0, Math.Min(ColumnMinWidth, spacing));
        }

        private float GetActualPageWidth()
        {
            Padding margin = this.associatedSectionBox.GetPageMarginForLayoutMode();
            // Usable width is the page size minus the left and right margins for the current
            // layout mode.
            float columnSectionWidth = this.AssociatedSection.ActualPageSize.Width - margin.Left - margin.Right;

            return columnSectionWidth;
        }
    }
}
