/*
 * Draws a black vertical rectangle, one unit wide, in the spacing between adjacent columns of each
 * visible section box, but only in paged layout and only for sections whose columns ask for a
 * separator. For each column after the first, it takes the column's x offset from the section's
 * columns calculator and centres the line in the preceding spacing. The line's height comes from
 * the page margins and from whether the box is a slice, is followed by a continuous section, or
 * holds endnotes.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Notes;

namespace Telerik.Windows.Documents.UI.Layers.SectionDecorationLayers
{
    /// <summary>
    /// This UI layer draws column separators between the columns of every <see cref="SectionLayoutBox"/>.
    /// </summary>
    public class SectionColumnsSeparatorLayer : DecorationUILayerBase
    {
        private const double SeparatorWidth = 1;
        /// <summary>
        /// Tolerance for the float comparison, so a column that starts exactly at the last child's
        /// x still gets its separator.
        /// </summary>
        private const float ColumnOffsetDelta = 0.001f;
        /// <summary>
        /// One shared brush is used for every separator.
        /// </summary>
        private static readonly SolidColorBrush fill = new SolidColorBrush(Colors.Black);

        public override string Name
        {
            get
            {
                return DefaultUILayers.SectionColumnsSeparatorLayer;
            }
        }

        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            // Nothing is drawn in any other layout mode.
            if (this.Document.LayoutMode == DocumentLayoutMode.Paged)
            {
                var sectionBoxesToDrawLinesIn = context.GetVisibleLayoutBoxes<SectionLayoutBox>()
                    .Where(s => s.AssociatedSection.Columns.HasColumnsSeparator && s.ShouldRenderColumnsLayout());

                foreach (SectionLayoutBox sectionBox in sectionBoxesToDrawLinesIn)
                {
                    this.DrawSeparatorLine(sectionBox);
                }
            }
        }

        private void DrawSeparatorLine(SectionLayoutBox sectionBox)
        {
            // A box without child boxes has no content to compare columns against.
            if (sectionBox.ChildLayoutBoxes.Count == 0)
            {
                return;
            }

            SectionColumnsCalculator calculator = sectionBox.ColumnsCalculator;

            var columnSpacingWidths = calculator.CalculateColumnSpacingWidths();

            // The x of the last child box marks how far the content reaches; the loop stops at the
            // first column that starts beyond it.
            float sectionContentRight = sectionBox.ChildLayoutBoxes.Last.BoundingRectangle.X;

            Section section = sectionBox.AssociatedSection;

            // Starting at 1 gives one separator before each column after the first, so 3 columns
            // give at most 2 lines.
            for (int i = 1; i < section.Columns.ActualCount; i++)
            {
                float columnOffsetX = calculator.GetColumnOffsetX(i, true);

                if (columnOffsetX - sectionContentRight > ColumnOffsetDelta)
                {
                    return;
                }

                // Centres the line in the spacing before column i; for example, an offset of 300
                // with a spacing of 36 puts it at 282.
                float left = columnOffsetX - columnSpacingWidths[i - 1] / 2;
                float height = this.CalculateRectangleHeight(sectionBox);

                Rectangle separator = CreateRectangle(height);

                // A slice starts at the top of its box; a full box starts below the top page
                // margin.
                float top = sectionBox.IsSlice ? 0 : section.ActualPageMargin.Top;

                Canvas.SetLeft(separator, left);
                Canvas.SetTop(separator, top + sectionBox.BoundingRectangle.Y);

                this.AddDecorationElement(separator);
            }
        }

        private float CalculateRectangleHeight(SectionLayoutBox sectionBox)
        {
            Section section = sectionBox.AssociatedSection;
            Padding margin = section.ActualPageMargin;

            float height;

            if (sectionBox.IsSlice)
            {
                // A slice uses its own height, less the top margin unless the next section is
                // continuous.
                height = sectionBox.BoundingRectangle.Height;

                if (!sectionBox.IsNextContinuousSection)
                {
                    height -= margin.Top;
                }
            }
            else if (sectionBox.IsNextContinuousSection)
            {
                height = sectionBox.BoundingRectangle.Height - margin.Top;
            }
            else
            {
                // A full page box spans the page height minus the top and bottom margins.
                height = section.ActualPageSize.Height - margin.Vertical;
            }

            if (sectionBox.IsLastBox)
            {
                EndnoteRangeStart endnote = sectionBox.GetEndnotes().FirstOrDefault();
                if (endnote != null)
                {
                    NoteLayoutInfo endnoteLayoutInfo = sectionBox.GetEndnoteLayoutInfo(endnote);
                    if (endnoteLayoutInfo != null)
                    {
                        // In the last box with endnotes, the line stops above the first endnote:
                        // for an endnote top of 600 and a top margin of 96, the height is 504
                        // minus NotesOffset.
                        height = endnoteLayoutInfo.BoundingRectangle.Top
                            - section.ActualPageMargin.Top
                            - SectionLayoutBox.NotesOffset;
                    }
                }
            }

            return height;
        }

        private static Rectangle CreateRectangle(float height)
        {
            return new Rectangle
            {
                Fill = fill,
                Height = height,
                Width = SeparatorWidth
            };
        }
    }
}
