/*
 * Draws the short horizontal rule above footnote and endnote areas. In paged layout,
 * UpdateUIViewPortOverride uses the current section box and draws a footnote separator above the
 * layout area of that box's first footnote. In every layout mode it draws an endnote separator
 * above the first endnote's area. In paged layout that area is found in the current section box,
 * and in other modes in the last section's last layout box. Each separator is a new 1-unit-high
 * Rectangle added with AddPooledDecorationElement, so Clear releases it into the pool.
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
    public class NotesSeparatorLayer : PooledDecorationUILayerBase
    {
        /// <summary>
        /// Upper limit for the separator width.
        /// </summary>
        private static readonly int MAX_SEPARATOR_WIDTH = 200;
        /// <summary>
        /// The separator is drawn this many units above the top of the note area.
        /// </summary>
        private static readonly int SEPARATOR_OFFSET = 6;

        public override bool ShouldClip
        {
            get
            {
                return false;
            }
        }

        public override string Name
        {
            get
            {
                return DefaultUILayers.NotesSeparatorLayer;
            }
        }
        
        /// <summary>
        /// One black brush shared by every separator this layer draws.
        /// </summary>
        private readonly Brush fillBrush = new SolidColorBrush(Colors.Black);

        public NotesSeparatorLayer(ObjectPool pool)
            : base(pool)
        {
        }

        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            RadDocument document = context.Presenter.Owner.Document;

            SectionLayoutBox containingLayoutBox;
            if (document.LayoutMode == DocumentLayoutMode.Paged)
            {
                containingLayoutBox = context.CurrentSectionBox;
                FootnoteRangeStart footnote = containingLayoutBox.GetFootnotes().FirstOrDefault();
                if (footnote != null)
                {
                    NoteLayoutInfo footnoteLayoutInfo = containingLayoutBox.GetFootnoteLayoutInfo(footnote);
                    if (footnoteLayoutInfo != null)
                    {
                        this.DrawSeparatorLine(footnoteLayoutInfo, containingLayoutBox, true);
                    }
                }
            }
            else
            {
                // Outside paged layout, endnotes are looked up on the layout box of the document's
                // last section.
                containingLayoutBox = (SectionLayoutBox)document.Sections.Last.LastLayoutBox;
            }

            //Endnotes will always be on the last section so they are valid for both page Paged and Continuous layout modes
            EndnoteRangeStart endnote = containingLayoutBox.GetEndnotes().FirstOrDefault();
            if (endnote != null)
            {
                NoteLayoutInfo endnoteLayoutInfo = containingLayoutBox.GetEndnoteLayoutInfo(endnote);
                if (endnoteLayoutInfo != null)
                {
                    this.DrawSeparatorLine(endnoteLayoutInfo, containingLayoutBox, false);
                }
            }
        }

        private void DrawSeparatorLine(NoteLayoutInfo info, SectionLayoutBox sectionBox, bool isFootnote)
        {
            // No footnote separator is drawn for a section box that is a slice. Endnote separators
            // are not affected.
            if (isFootnote && sectionBox.IsSlice)
            {
                return;
            }

            Rectangle line = new Rectangle();
            line.Fill = this.fillBrush;
            Section section = sectionBox.AssociatedSection;
            line.Height = 1;
            // The width is the smaller of 200 and the page width minus its horizontal margins. For
            // example, a page of 816 with margins of 96 + 96 gives 624, so the width is 200. A
            // page of 300 with margins of 60 + 60 gives 180.
            line.Width = System.Math.Min(MAX_SEPARATOR_WIDTH, section.ActualPageSize.Width - section.ActualPageMargin.Horizontal);

            // A footnote area is measured from the top of its own containing section box, and an
            // endnote area from the top of the given section box. For example, an offset of 1000
            // and a note top of 850 place the rule at 1844.
            float offset = isFootnote ? info.ContainingSectionBox.BoundingRectangle.Top : sectionBox.BoundingRectangle.Top;
            Canvas.SetTop(line, offset + info.BoundingRectangle.Top - SEPARATOR_OFFSET);
            Canvas.SetLeft(line, info.BoundingRectangle.Left);
            this.AddPooledDecorationElement(line);
        }

        /// <summary>
        /// Nothing needs resetting, because DrawSeparatorLine sets fill, size and position on every
        /// rectangle it creates.
        /// </summary>
        protected override void ResetPooledElementProperties(object element)
        {
        }
    }
}
