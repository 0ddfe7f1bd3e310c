/*
 * Draws vertical bars beside document lines that carry tracked changes. On each viewport update,
 * UpdateUIViewPortOverride picks the bar colour from the RadRichTextBox's TrackChangesOptions. It
 * uses black when the owner is not a RadRichTextBox, and draws nothing when the colour is null. It
 * then computes the bar's X position and collects the ParagraphLineInfo of every affected line
 * into a set. Finally it converts those lines into vertical ranges, merges ranges that touch, and
 * draws one Line per merged range. The fields currentContext, currentBrush and lineX are shared by
 * these steps, so they must be set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;

namespace Telerik.Windows.Documents.UI.Layers.Revisions
{
    public class RevisionChangedLinesDecoration : DecorationUILayerBase
    {
        /// <summary>
        /// Subtracted from the page's left margin, so in paged layout the bar sits 6.5 units to the
        /// left of where the margin ends.
        /// </summary>
        private static readonly float OFFSET = 6.5f;

        /// <summary>
        /// Set at the start of each update and read by every helper method.
        /// </summary>
        private UILayerUpdateContext currentContext;
        /// <summary>
        /// Kept across updates and replaced only when the configured colour changes.
        /// </summary>
        private SolidColorBrush currentBrush;
        private float lineX;

        public override string Name
        {
            get
            {
                return DefaultUILayers.RevisionChangedLinesDecoration;
            }
        }

        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            this.currentContext = context;

            Color? changedLinesLineColor;
            RadRichTextBox richTextBox = this.currentContext.Presenter.Owner as RadRichTextBox;
            if (richTextBox != null)
            {
                changedLinesLineColor = richTextBox.TrackChangesOptions.GetChangedLinesColor();
            }
            else
            {
                changedLinesLineColor = Colors.Black;
            }

            // A null colour means changed lines are turned off. The method returns before any line
            // is drawn.
            if (!changedLinesLineColor.HasValue)
            {
                //Do not show changed lines if TrackChangesOptions are for no changes
                return;
            }
            else if (this.currentBrush == null || this.currentBrush.Color != changedLinesLineColor.Value)
            {
                this.currentBrush = new SolidColorBrush(changedLinesLineColor.Value);
            }

            this.GetLineX();

            // A set, because the two passes below and several inlines on one line can report the
            // same line.
            HashSet<ParagraphLineInfo> lineInfos = new HashSet<ParagraphLineInfo>();

            this.GetFormattedParagraphsLines(lineInfos);
            this.GetLinesWithInlineChanges(lineInfos);

            // The guard is needed because CreateLinesForLineInfos calls First() on the range list,
            // which throws when the list is empty.
            if (lineInfos.Any())
            {
                this.CreateLinesForLineInfos(lineInfos);
            }
        }

        /// <summary>
        /// In paged layout the X is the section box's left edge plus Max(1, left margin - 6.5). For
        /// example, a box at 100 with a 72 margin gives 165.5. A 5 margin gives 101, because the
        /// max keeps the bar at least 1 unit inside the box. In other layout modes the X is 0.5.
        /// </summary>
        private void GetLineX()
        {
            if (this.currentContext.Presenter.Owner.Document.LayoutMode == DocumentLayoutMode.Paged)
            {
                this.lineX = this.currentContext.CurrentSectionBox.ControlBoundingRectangle.Left;
                this.lineX += Math.Max(1, this.currentContext.CurrentSectionBox.AssociatedSection.ActualPageMargin.Left - OFFSET);
            }
            else
            {
                this.lineX = 0.5f;
            }
        }

        /// <summary>
        /// Walks the visible inline boxes in order and adds a line when one of four things holds.
        /// The inline has revisions, the inline sits inside a revision range, its table row is
        /// inserted or deleted, or its paragraph has revisions. rangeStarts tracks how many
        /// revision ranges enclose the current inline. It is re-read from the document at the first
        /// box and whenever a new valid line begins. Between those points it is adjusted by the
        /// start and end markers that are passed.
        /// </summary>
        private void GetLinesWithInlineChanges(HashSet<ParagraphLineInfo> lineInfos)
        {
            RadDocument document = this.currentContext.Presenter.Owner.Document;

            // Checked once, so documents without revision range markers skip both the range query
            // and the counting.
            bool containsRevisionStarts = document.ContainsAnnotationMarkersOfType<RevisionRangeStart>();
            int rangeStarts = 0;
            bool firstBoxCheck = true;
            ParagraphLineInfo previousBoxInfo = null;

            foreach (InlineLayoutBox box in this.currentContext.GetVisibleLayoutBoxes<InlineLayoutBox>())
            {
                Inline inline = box.AssociatedInline;

                // The first box always triggers the document query, even when its line is not
                // valid.
                if (this.IsValidLineInfo(box.LineInfo) || firstBoxCheck)
                {
                    // Comparing against previousBoxInfo limits the query to once per line.
                    if (containsRevisionStarts && previousBoxInfo != box.LineInfo)
                    {
                        rangeStarts = document.GetContainingAnnotationRanges<RevisionRangeStart>(inline, true).Count();
                        previousBoxInfo = box.LineInfo;
                    }
                }

                if (inline.Properties.HasRevisions || rangeStarts > 0)
                {
                    if (this.IsValidLineInfo(box.LineInfo))
                    {
                        lineInfos.Add(box.LineInfo);
                    }
                }

                // When the inline's paragraph is inside a table, the paragraph's parent is the
                // TableCell.
                TableCell tableCell = inline.Parent.Parent as TableCell;
                if (tableCell != null)
                {
                    if (tableCell.Row.IsDeleted || tableCell.Row.IsInserted)
                    {
                        if (this.IsValidLineInfo(box.LineInfo))
                        {
                            lineInfos.Add(box.LineInfo);
                        }
                    }
                }

                Paragraph paragraph = inline.Parent as Paragraph;
                if (paragraph != null)
                {
                    if (paragraph.HasRevisions)
                    {
                        if (this.IsValidLineInfo(box.LineInfo))
                        {
                            lineInfos.Add(box.LineInfo);
                        }
                    }
                }

                if (containsRevisionStarts)
                {
                    if (inline is RevisionRangeStart)
                    {
                        // At the first box the count was just taken from the document query, so a
                        // start marker there does not increment it.
                        if (!firstBoxCheck)
                        {
                            rangeStarts++;
                        }
                    }
                    else if (inline is RevisionRangeEnd)
                    {
                        rangeStarts--;
                    }
                }

                firstBoxCheck = false;
            }
        }

        /// <summary>
        /// A line with zero height or no first inline box is rejected. Such a line has no extent,
        /// and CreateLinesForLineInfos needs FirstInlineBox to find its Y.
        /// </summary>
        private bool IsValidLineInfo(ParagraphLineInfo info)
        {
            if (info.Height == 0 || info.FirstInlineBox == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// For each visible paragraph whose first layout box is shown and whose properties carry
        /// revisions, marks the line of the paragraph's first inline that is not an annotation
        /// marker. A paragraph formatting change therefore flags only the paragraph's first line.
        /// </summary>
        private void GetFormattedParagraphsLines(HashSet<ParagraphLineInfo> lineInfos)
        {
            foreach (ParagraphLayoutBox box in this.currentContext.GetVisibleLayoutBoxes<ParagraphLayoutBox>(p => p.IsFirstBox && p.AssociatedParagraph.Properties.HasRevisions))
            {
                Inline inline = box.AssociatedParagraph.EnumerateChildrenOfType<Inline>().FirstOrDefault(i => !(i is AnnotationMarkerBase));
                if (inline != null)
                {
                    // Assumes the inline's first layout box is an InlineLayoutBox.
                    ParagraphLineInfo info = ((InlineLayoutBox)inline.FirstLayoutBox).LineInfo;
                    if (this.IsValidLineInfo(info))
                    {
                        lineInfos.Add(info);
                    }
                }
            }
        }

        /// <summary>
        /// Turns each line into a [top, top + height] range, sorts the ranges by start and merges
        /// ranges separated by 0.1 or less. For example, [10,25], [25,40] and [60,75] give a gap of
        /// 0, so [10,40] forms. The gap of 20 then draws [10,40] and starts [60,75], which is drawn
        /// after the loop.
        /// </summary>
        private void CreateLinesForLineInfos(IEnumerable<ParagraphLineInfo> lineInfos)
        {
            List<LineRange> ranges = lineInfos.Select(info =>
            {
                float lineY = DocumentPositionLocationHelper.GetLineY(info.FirstInlineBox);
                LineRange range = new LineRange(lineY, lineY + info.Height);
                return range;
            }).ToList();

            ranges.Sort((t1, t2) =>
            {
                return t1.Start.CompareTo(t2.Start);
            });

            // The loop compares the first range with itself. Its start minus its own end is not
            // above 0.1, so it just merges into itself.
            LineRange lastRange = ranges.First();
            foreach (LineRange range in ranges)
            {
                if (range.Start - lastRange.End > 0.1)
                {
                    this.CreateLineForRange(lastRange);
                    lastRange = range;
                }
                else
                {
                    // Max keeps the larger end when a shorter range lies inside the current one.
                    lastRange.End = Math.Max(range.End, lastRange.End);
                }
            }

            // The final accumulated range is never drawn inside the loop, so it is drawn here.
            this.CreateLineForRange(lastRange);
        }

        /// <summary>
        /// Draws a vertical line at lineX from the range's start to its end with the shared brush.
        /// </summary>
        private void CreateLineForRange(LineRange lastRange)
        {
            Line line = new Line();
            line.Stroke = this.currentBrush;
            line.StrokeThickness = 1;
            line.X1 = this.lineX;
            line.X2 = this.lineX;
            line.Y1 = lastRange.Start;
            line.Y2 = lastRange.End;
            AddDecorationElement(line);
        }

        /// <summary>
        /// A mutable class, so CreateLinesForLineInfos can extend End in place while merging.
        /// </summary>
        private class LineRange
        {
            public float Start;
            public float End;

            public LineRange(float start, float end)
            {
                this.Start = start;
                this.End = end;
            }
        }
    }
}
