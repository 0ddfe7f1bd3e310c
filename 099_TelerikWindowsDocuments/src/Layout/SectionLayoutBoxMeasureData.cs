/*
 * Holds a section box's per-measure state, chiefly the footnotes and endnotes registered in it and
 * the rectangles where their bodies go on the page. Registering or unregistering a note marks the
 * matching layout infos stale, and the getters rebuild them on the next access. Footnotes are
 * stacked upward from the bottom page margin with the last footnote lowest, while endnotes are
 * stacked downward from EndnotesStartY in registration order. Clear and ClearNoteInfos empty both
 * note lists, so notes must be registered again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Notes;

namespace Telerik.Windows.Documents.Layout
{
    internal class SectionLayoutBoxMeasureContext : BlockContainerLayoutBoxMeasureContext
    {
        private readonly SectionLayoutBox sectionLayoutBox;

        private bool footnoteLayoutInfosValid;
        private readonly List<FootnoteRangeStart> footnotes;
        private readonly Dictionary<FootnoteRangeStart, NoteLayoutInfo> footnoteLayoutInfos;

        private bool endnoteLayoutInfosValid;
        private readonly Dictionary<EndnoteRangeStart, NoteLayoutInfo> endnoteLayoutInfos;
        private readonly List<EndnoteRangeStart> endnotes;

        public float FootnotesStartY { get; set; }

        public float EndnotesStartY { get; set; }

        public int FootnoteRegistrationSuspendedCount { get; set; }

        public SizeF PageFaceSize { get; set; }

        public float LastMeasuredChildrenTotalHeight { get; set; }

        public float CurrentColumnAccumulatedChildrenHeight { get; set; }

        public bool EndsWithPageBreak { get; set; }

        public bool ShouldSplit { get; set; }

        public bool RecalculatingSectionLayout { get; set; }

        public float? LastBottomPageMarginOnMeasure { get; set; }

        public SectionLayoutBoxMeasureContext(SectionLayoutBox sectionLayoutBox)
        {
            this.footnoteLayoutInfos = new Dictionary<FootnoteRangeStart, NoteLayoutInfo>();
            this.endnoteLayoutInfos = new Dictionary<EndnoteRangeStart, NoteLayoutInfo>();

            this.footnotes = new List<FootnoteRangeStart>();
            this.endnotes = new List<EndnoteRangeStart>();
            this.sectionLayoutBox = sectionLayoutBox;
        }

        public override void Clear()
        {
            base.Clear();
            this.ClearNoteInfos();
            this.EndsWithPageBreak = false;
            this.RecalculatingSectionLayout = false;
            this.LastBottomPageMarginOnMeasure = null;
        }

        public void ClearNoteInfos()
        {
            this.footnoteLayoutInfosValid = false;
            this.footnotes.Clear();
            this.footnoteLayoutInfos.Clear();

            this.endnoteLayoutInfosValid = false;
            this.endnotes.Clear();
            this.endnoteLayoutInfos.Clear();

            this.EndnotesStartY = 0;
            this.FootnotesStartY = 0;
        }

        /// <summary>
        /// Adds the desired heights of the registered footnotes that have a Note, plus NotesOffset
        /// once when the list is not empty. E.g. two notes of height 30 and 45 give NotesOffset +
        /// 75.
        /// </summary>
        public float GetFootnotesHeight()
        {
            float result = this.footnotes.Count > 0 ? SectionLayoutBox.NotesOffset : 0;
            this.footnotes.ForEach(n =>
            {
                if (n.Note != null)
                {
                    result += n.Note.Body.DesiredSize.Height;
                }
            });
            return result;
        }

        /// <summary>
        /// Rebuilds stale infos first, and returns null for a note that is not registered in this
        /// section.
        /// </summary>
        public NoteLayoutInfo GetFootnoteLayoutInfo(FootnoteRangeStart note)
        {
            this.EnsureFootnoteLayoutInfosValid();
            NoteLayoutInfo layoutInfo = null;

            this.footnoteLayoutInfos.TryGetValue(note, out layoutInfo);
            return layoutInfo;
        }

        /// <summary>
        /// Removes footnotes that now belong to another section box, recomputes FootnotesStartY,
        /// then walks the footnotes from last to first. Each rectangle is page-face wide and sits
        /// at the left margin. The bottom offset grows by the note's height before the top is
        /// computed, so the top is the page height minus the accumulated offset. E.g. page height
        /// 1056, bottom margin 96 and a last note 40 high give offset 136 and top 920; a previous
        /// note 30 high gets offset 166 and top 890.
        /// </summary>
        private void EnsureFootnoteLayoutInfosValid()
        {
            if (!this.footnoteLayoutInfosValid)
            {
                this.RemoveFootnotesNotOnPage();
                this.EnsureFootnotesStartY();

                Section section = this.sectionLayoutBox.AssociatedSection;
                Padding pageMargin = this.sectionLayoutBox.GetPageMarginForLayoutMode();
                SizeF pageFaceSize = this.PageFaceSize;
                float availableWidth = pageFaceSize.Width;
                float additionalBottomStartOffset = this.sectionLayoutBox.IsNextContinuousSection ? this.FootnotesStartY : 0;
                float totalBottomOffset = this.sectionLayoutBox.CalculateFinalBottomPageMargin() + additionalBottomStartOffset;

                foreach (FootnoteRangeStart footnote in this.footnotes.AsEnumerable().Reverse())
                {
                    NoteLayoutInfo lastLayoutInfo = new NoteLayoutInfo(this.sectionLayoutBox);

                    RectangleF boundingRect = new RectangleF();
                    boundingRect.Width = availableWidth;
                    boundingRect.Height = footnote.Note.Body.DesiredSize.Height;
                    totalBottomOffset += boundingRect.Height;
                    boundingRect.X = pageMargin.Left;

                    boundingRect.Y = this.GetFootnoteBoundingRectangleTop(totalBottomOffset);

                    lastLayoutInfo.BoundingRectangle = boundingRect;

                    this.footnoteLayoutInfos[footnote] = lastLayoutInfo;
                }

                this.footnoteLayoutInfosValid = true;
            }
        }

        /// <summary>
        /// Applies only to a non-slice section that is next-continuous. It walks the section boxes
        /// on the current page from last to first. Each box gets a FootnotesStartBottomOffset made
        /// of the footnote heights of the boxes after it, plus the final bottom margin if it is
        /// next-continuous itself, plus its own footnote heights. FootnotesStartY ends as the total
        /// footnote height of all those boxes.
        /// </summary>
        private void EnsureFootnotesStartY()
        {
            if (!this.sectionLayoutBox.IsSlice && this.sectionLayoutBox.IsNextContinuousSection)
            {
                this.FootnotesStartY = 0;
                float finalBottomMargin = this.sectionLayoutBox.CalculateFinalBottomPageMargin();
                foreach (SectionLayoutBox current in this.sectionLayoutBox.GetSectionBoxesOnCurrentPage(false).Reverse())
                {
                    current.FootnotesStartBottomOffset = this.FootnotesStartY;
                    if (current.IsNextContinuousSection)
                    {
                        current.FootnotesStartBottomOffset += finalBottomMargin;
                    }

                    float height = 0f;

                    foreach (FootnoteRangeStart footnote in current.GetFootnotesInternal())
                    {
                        height += footnote.Note.Body.DesiredSize.Height;
                    }

                    current.FootnotesStartBottomOffset += height;
                    this.FootnotesStartY += height;
                }
            }
        }

        /// <summary>
        /// For a slice, the top is raised by the slice's distance below the head slice, so it
        /// becomes relative to this slice. E.g. a top of 900 with the slice 400 below the head
        /// gives 500.
        /// </summary>
        private float GetFootnoteBoundingRectangleTop(float bottomOffset)
        {
            float top = this.sectionLayoutBox.AssociatedSection.ActualPageSize.Height - bottomOffset;
            if (!this.sectionLayoutBox.IsSlice)
            {
                return top;
            }

            SectionLayoutBox sectionLayoutBoxSliceHead = this.sectionLayoutBox.GetSectionSlicesHeadBox();
            return top - (this.sectionLayoutBox.BoundingRectangle.Top - sectionLayoutBoxSliceHead.BoundingRectangle.Top);
        }

        /// <summary>
        /// Iterates over a copy because UnregisterFootnote removes items from the list being
        /// walked.
        /// </summary>
        private void RemoveFootnotesNotOnPage()
        {
            foreach (FootnoteRangeStart footnote in this.footnotes.ToList())
            {
                if (footnote.GetCurrentSectionBox() != this.sectionLayoutBox)
                {
                    this.UnregisterFootnote(footnote);
                }
            }
        }

        /// <summary>
        /// Does nothing while registration is suspended (count above zero), and a note already in
        /// the list is not added again.
        /// </summary>
        public void RegisterFootnote(FootnoteRangeStart note)
        {
            if (this.FootnoteRegistrationSuspendedCount > 0)
            {
                return;
            }

            if (!this.footnotes.Contains(note))
            {
                this.footnotes.Add(note);
                this.footnoteLayoutInfosValid = false;
            }
        }

        public void UnregisterFootnote(FootnoteRangeStart note)
        {
            if (this.footnotes.Contains(note))
            {
                this.footnotes.Remove(note);
                this.footnoteLayoutInfosValid = false;
            }
        }

        public IEnumerable<FootnoteRangeStart> GetFootnotes()
        {
            this.EnsureFootnoteLayoutInfosValid();
            return this.footnotes;
        }

        public IEnumerable<EndnoteRangeStart> GetEndnotes()
        {
            this.EnsureEndnoteLayoutInfosValid();
            return this.endnotes;
        }

        /// <summary>
        /// Places endnotes in registration order, each directly below the previous one, starting at
        /// EndnotesStartY. E.g. a start of 200 and heights 50 and 30 give tops 200 and 250.
        /// </summary>
        private void EnsureEndnoteLayoutInfosValid()
        {
            if (!this.endnoteLayoutInfosValid)
            {
                Padding pageMargin = this.sectionLayoutBox.GetPageMarginForLayoutMode();
                SizeF pageFaceSize = this.PageFaceSize;
                float availableWidth = pageFaceSize.Width;
                float initialBottomOffset = this.EndnotesStartY;

                foreach (EndnoteRangeStart endnote in this.endnotes)
                {
                    NoteLayoutInfo lastLayoutInfo = new NoteLayoutInfo(this.sectionLayoutBox);

                    RectangleF boundingRect = new RectangleF();
                    boundingRect.Width = availableWidth;
                    boundingRect.Height = endnote.Note.Body.DesiredSize.Height;
                    boundingRect.X = pageMargin.Left;
                    boundingRect.Y = initialBottomOffset;
                    initialBottomOffset += boundingRect.Height;

                    lastLayoutInfo.BoundingRectangle = boundingRect;

                    this.endnoteLayoutInfos[endnote] = lastLayoutInfo;
                }

                this.endnoteLayoutInfosValid = true;
            }
        }

        public NoteLayoutInfo GetEndnoteLayoutInfo(EndnoteRangeStart note)
        {
            this.EnsureEndnoteLayoutInfosValid();
            NoteLayoutInfo layoutInfo = null;

            this.endnoteLayoutInfos.TryGetValue(note, out layoutInfo);
            return layoutInfo;
        }

        /// <summary>
        /// A duplicate is ignored. Unlike footnote registration, there is no suspension count
        /// check.
        /// </summary>
        public void RegisterEndnote(EndnoteRangeStart note)
        {
            if (!this.endnotes.Contains(note))
            {
                this.endnotes.Add(note);
                this.endnoteLayoutInfosValid = false;
            }
        }
    }

    /// <summary>
    /// Pairs a note body's rectangle with the section box it was laid out for.
    /// </summary>
    internal class NoteLayoutInfo
    {
        public RectangleF BoundingRectangle { get; set; }

        public SectionLayoutBox ContainingSectionBox { get; set; }

        public NoteLayoutInfo(SectionLayoutBox containingSectionBox)
        {
            this.ContainingSectionBox = containingSectionBox;
        }
    }
}
