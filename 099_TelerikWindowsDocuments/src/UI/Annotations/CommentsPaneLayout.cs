/*
 * Computes the vertical position and size of every comment balloon shown beside a section. Measure
 * walks the layout boxes in order, measures each comment range end's body through a
 * CommentLayoutElement, and stacks the elements downward from each comment's line without overlap.
 * If the stack runs past the available height, elements are pushed up from the bottom, and if that
 * still leaves them above the section's top margin, tall elements are shrunk. Results are cached
 * until InvalidateMeasure is called or the margin or available size changes, and are read back by
 * marker box through CommentLayoutElements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Annotations
{
    /// <summary>
    /// Layout slot for one comment: its size comes from measuring the comment body, and DesiredY is
    /// set by CommentsPaneLayout.
    /// </summary>
    public class CommentLayoutElement
    {
        private bool measured;
        private SizeF desiredSize = new SizeF();
        private float desiredY = 0;
        private Comment myComment;
        private Thickness editorMargin;

        public CommentLayoutElement(Comment comment, Thickness margin)
        {
            this.myComment = comment;
            this.editorMargin = margin;
        }

        public float DesiredY
        {
            get { return this.desiredY; }
            set { this.desiredY = value; }
        }

        public SizeF DesiredSize
        {
            get { return this.desiredSize; }
        }

        public void SetHeight(float newHeight)
        {
            this.desiredSize.Height = newHeight;
        }

        /// <summary>
        /// Only the first call measures; later calls return the stored size whatever size they
        /// pass, including a height changed by SetHeight.
        /// </summary>
        public SizeF Measure(SizeF size)
        {
            if (this.measured)
            {
                return this.desiredSize;
            }

            this.MeasureCore(size);

            this.measured = true;

            return this.desiredSize;
        }

        private void MeasureCore(SizeF size)
        {
            // Width minus the editor margin's left and right, with unbounded height; e.g. width
            // 200 and margins of 5 measure the body at 190 wide, and a body 60 high yields a
            // desired height of 70.
            SizeF commentSize = new SizeF(size.Width - (float)(this.editorMargin.Left + this.editorMargin.Right), RadDocument.MAX_DOCUMENT_SIZE.Height);
            this.myComment.Body.Measure(commentSize);
            SizeF bodySize = this.myComment.Body.DesiredSize;

            SizeF layoutSize = new SizeF(size.Width, bodySize.Height + (float)(this.editorMargin.Top + this.editorMargin.Bottom));
            this.desiredSize = layoutSize;
        }
    }

    public class CommentsPaneLayout
    {
        private const int CommentBalloonsGap = 1;

        /// <summary>
        /// The horizontal distance from the element to the boundary of the control.
        /// </summary>
        internal const int COMMENT_BALLOON_LEFT_MARGIN = 30;

        /// <summary>
        /// Together with the two fields below, lets Measure skip work when called again with the
        /// same margin and available size.
        /// </summary>
        bool measured = false;

        Thickness lastCommentTemplateMargin;
        SizeF lastAvailableSize;

        private DictionaryHashtable<AnnotationMarkerLayoutBox, CommentLayoutElement> commentLayoutElements = new DictionaryHashtable<AnnotationMarkerLayoutBox, CommentLayoutElement>();
        internal DictionaryHashtable<AnnotationMarkerLayoutBox, CommentLayoutElement> CommentLayoutElements
        {
            get { return this.commentLayoutElements; }
        }

        public void InvalidateMeasure()
        {
            this.measured = false;
        }

        public void Measure(IEnumerable<LayoutBox> layoutBoxes, SizeF availableSize, PointF sectionViewOffset, Padding sectionMargin, Thickness commentTemplateEditorMargin)
        {
            // Returns early only when nothing invalidated the layout and neither input changed;
            // the view offset, margin and boxes passed are not part of this check.
            if (this.measured &&
                this.lastCommentTemplateMargin == commentTemplateEditorMargin &&
                this.lastAvailableSize == availableSize)
            {
                return;
            }

            this.measured = true;
            this.lastCommentTemplateMargin = commentTemplateEditorMargin;
            this.lastAvailableSize = availableSize;

            // Clearing first means each full pass creates new elements, so every comment is
            // measured at the current width; the null check below only reuses an element if the
            // same marker appears twice.
            commentLayoutElements.Clear();

            float desiredBoxY = sectionMargin.Top;

            // Subtracts the left gap that GetBoxRectangle adds before the balloon column.
            availableSize = new SizeF(availableSize.Width - COMMENT_BALLOON_LEFT_MARGIN, availableSize.Height);

            List<AnnotationMarkerLayoutBox> commentedBoxes = new List<AnnotationMarkerLayoutBox>();

            foreach (LayoutBox layoutBox in layoutBoxes)
            {
                AnnotationMarkerLayoutBox annotationMarker = layoutBox as AnnotationMarkerLayoutBox;
                if (annotationMarker != null)
                {
                    CommentRangeEnd rangeEnd = annotationMarker.AssociatedAnnotationMarker as CommentRangeEnd;
                    if (rangeEnd!= null)
                    {
                        commentedBoxes.Add(annotationMarker);

                        CommentLayoutElement element = commentLayoutElements[annotationMarker];
                        if (element == null)
                        {
                            element = new CommentLayoutElement(rangeEnd.Comment, commentTemplateEditorMargin);
                            commentLayoutElements[annotationMarker] = element;
                        }
                        element.Measure(availableSize);

                        // Each balloon starts at its line's Y but never above the previous
                        // balloon's bottom plus the gap; e.g. heights 50, lines at 100 and 120,
                        // give Y 100 and 151.
                        float y = DocumentPositionLocationHelper.GetLineY(annotationMarker);
                        element.DesiredY = Math.Max(y - sectionViewOffset.Y, desiredBoxY);
                        desiredBoxY = element.DesiredY;
                        desiredBoxY += element.DesiredSize.Height + CommentBalloonsGap;
                    }
                }
            }

            // Check for overlapping.
            float overlappedHeight = desiredBoxY + sectionMargin.Top - availableSize.Height;
            // The last placed balloon ends below the available height, so the tail of the stack
            // must move.
            if (overlappedHeight > 0)
            {
                // Try to draw overlapped balloons above the page if there is enough space.
                desiredBoxY = sectionMargin.Top + availableSize.Height;
                // Walks from the last balloon back, aligning each one's bottom to the running
                // limit, and stops at the first that already fits above it, leaving earlier
                // balloons untouched.
                for (int i = commentedBoxes.Count - 1; i >= 0; i--)
                {
                    AnnotationMarkerLayoutBox box = commentedBoxes[i];
                    CommentLayoutElement commentLayout = commentLayoutElements[box];

                    if (commentLayout.DesiredY + commentLayout.DesiredSize.Height <= desiredBoxY)
                    {
                        break;
                    }

                    commentLayout.DesiredY = desiredBoxY - commentLayout.DesiredSize.Height;
                    desiredBoxY = commentLayout.DesiredY - CommentBalloonsGap;
                }

                overlappedHeight = sectionMargin.Top - desiredBoxY;
                // The topmost moved balloon still starts at or below the section's top margin, so
                // no shrinking is needed.
                if (overlappedHeight <= 0)
                {
                    return;
                }

                // There is not enough space to draw all overlapped balloons above the page,
                // so their height is decreased.
                desiredBoxY = availableSize.Height;
                float fullOffset = 0;
                // Average share of the height per balloon; only balloons taller than this are
                // shrunk, each by at most its excess and never by more than the overflow still
                // left.
                float approximatedHeight = availableSize.Height / commentedBoxes.Count;
                for (int i = commentedBoxes.Count - 1; i >= 0; i--)
                {
                    AnnotationMarkerLayoutBox box = commentedBoxes[i];
                    CommentLayoutElement commentLayout = commentLayoutElements[box];

                    if (overlappedHeight > 0)
                    {
                        float dif = Math.Min(overlappedHeight, commentLayout.DesiredSize.Height - approximatedHeight);
                        if (dif > 0)
                        {
                            commentLayout.SetHeight(commentLayout.DesiredSize.Height - dif);
                            overlappedHeight -= dif;
                            fullOffset += dif;
                        }
                    }

                    // Shifting each balloon down by the total shrinkage so far keeps a shrunk
                    // balloon's bottom where it was and moves earlier balloons down into the freed
                    // space.
                    commentLayout.DesiredY += fullOffset;
                }
            }
        }
    }
}
