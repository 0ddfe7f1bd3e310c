/*
 * Lays transparent pooled Path rectangles over visible revised text, so hovering shows a tooltip
 * describing the revision. UpdateUIViewPortOverride walks the visible inline layout boxes in
 * order. It gathers the boxes of a revision range on one line into a buffer and turns each
 * gathered group into one rectangle from its first box to its last. An inline with formatting
 * revisions outside such a group gets its own rectangle. GetToolTipText builds the text. For range
 * starts it caches the text in toolTips, which is emptied at each update.
 * ResetPooledElementProperties strips each Path when it returns to the pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.UI.UIProviders;

namespace Telerik.Windows.Documents.UI.Layers.Revisions
{
    public class RevisionsToolTipLayer : PooledDecorationUILayerBase
    {
        /// <summary>
        /// Caches range tooltip text per start marker within one update, so several line rectangles
        /// of the same range select its text only once.
        /// </summary>
        private readonly Dictionary<RevisionRangeStart, string> toolTips;

        public RevisionsToolTipLayer(ObjectPool objectPool)
            : base(objectPool)
        {
            this.toolTips = new Dictionary<RevisionRangeStart, string>();
        }

        public override string Name
        {
            get
            {
                return DefaultUILayers.ToolTipLayer;
            }
        }

        /// <summary>
        /// Adds one rectangle for a single box. A null box or a box without an inline is ignored.
        /// </summary>
        private void AddToolTipElementForInlineLayoutBox(InlineLayoutBox layoutBox)
        {
            if (layoutBox == null || layoutBox.AssociatedInline == null)
            {
                return;
            }

            Path toolTipHolderElement = this.CreatePathFromInlineLayoutBox(layoutBox);

            this.SetToolTipForInline(toolTipHolderElement, layoutBox.AssociatedInline);

            this.AddPooledDecorationElement(toolTipHolderElement);
        }

        private void AddToolTipElementForRevisionRange(RevisionRangeStart start, IEnumerable<InlineLayoutBox> changesInRange)
        {
            // The guard is needed because First and Last below throw on an empty sequence.
            if (changesInRange.Count() == 0)
            {
                return;
            }

            Path toolTipHolderElement = this.CreatePathFromInlineLayoutBoxes(changesInRange.First(), changesInRange.Last());

            this.SetToolTipForInline(toolTipHolderElement, start);

            this.AddPooledDecorationElement(toolTipHolderElement);
        }

        /// <summary>
        /// Spans from the leftmost to the rightmost edge of the two boxes. For example, a box at
        /// 40–90 and a box at 120–160 give a left of 40 and a width of 120. The top and height come
        /// only from the start box's line.
        /// </summary>
        private Path CreatePathFromInlineLayoutBoxes(InlineLayoutBox start, InlineLayoutBox end)
        {
            Path toolTipHolderElement = this.GetElementFromPool<Path>();
            // A transparent fill, unlike a null fill, still hit-tests in WPF, so the invisible
            // rectangle receives the mouse and shows its tooltip.
            toolTipHolderElement.Fill = new SolidColorBrush(Colors.Transparent);

            double left = Math.Min(start.BoundingRectangle.Left, end.BoundingRectangle.Left);
            double right = Math.Max(start.BoundingRectangle.Right, end.BoundingRectangle.Right);
            double width = right - left;

            toolTipHolderElement.Data = new RectangleGeometry()
            {
                Rect = new Rect(left, DocumentPositionLocationHelper.GetLineY(start.LineInfo.FirstInlineBox), width, start.LineInfo.Height)
            };

            return toolTipHolderElement;
        }

        private Path CreatePathFromInlineLayoutBox(InlineLayoutBox layoutBox)
        {
            Path toolTipHolderElement = this.GetElementFromPool<Path>();
            toolTipHolderElement.Fill = new SolidColorBrush(Colors.Transparent);

            toolTipHolderElement.Data = new RectangleGeometry()
            {
                Rect = new Rect(layoutBox.BoundingRectangle.Left, DocumentPositionLocationHelper.GetLineY(layoutBox.LineInfo.FirstInlineBox), layoutBox.BoundingRectangle.Width, layoutBox.LineInfo.Height)
            };

            return toolTipHolderElement;
        }

        /// <summary>
        /// For a revision range start, the text is an "author, date inserted:" or "deleted:" header
        /// plus the range's wrapped text, and it is cached. For any other inline, the text is a
        /// "formatted:" header plus the revealed formatting of its properties, and it is not
        /// cached.
        /// </summary>
        private string GetToolTipText(Inline inline)
        {
            string text;
            if (inline is RevisionRangeStart)
            {
                if (!this.toolTips.TryGetValue((RevisionRangeStart)inline, out text))
                {
                    string start;
                    if (inline is InsertRangeStart)
                    {
                        start = string.Format("{0}, {1} inserted:", ((InsertRangeStart)inline).RevisionInfo.Author, ((InsertRangeStart)inline).RevisionInfo.Date);
                    }
                    else if (inline is DeleteRangeStart)
                    {
                        start = string.Format("{0}, {1} deleted:", ((DeleteRangeStart)inline).RevisionInfo.Author, ((DeleteRangeStart)inline).RevisionInfo.Date);
                    }
                    else
                    {
                        // Range starts that are neither insert nor delete get an empty header,
                        // followed by the text.
                        start = "";
                    }

                    RadDocument document = inline.GetRootDocument();
                    // The range text is read through a separate DocumentSelection over the
                    // inline's root document.
                    DocumentSelection selection = new DocumentSelection(document);
                    selection.SelectAnnotationRange((AnnotationRangeStart)inline);

                    text = selection.GetSelectedText();

                    text = start + Environment.NewLine + UIHelper.WrapToolTipMessage(text);
                    this.toolTips[(RevisionRangeStart)inline] = text;
                }

                return text;
            }
            else
            {
                string start = string.Format("{0}, {1} formatted:", inline.RevisionInfo.Author, inline.RevisionInfo.Date);
                text = inline.Properties.RevealRevisionFormatting();
                return start + Environment.NewLine + text;
            }
        }

        private void SetToolTipForInline(Path toolTipHolder, Inline inline)
        {
            ToolTipService.SetToolTip(toolTipHolder, this.GetToolTipText(inline));
        }

        /// <summary>
        /// Finds the revision range around the inline within its block container. The caller treats
        /// null as "not inside a range".
        /// </summary>
        private RevisionRangeStart GetRevisionRangeStart(UILayerUpdateContext context, Inline inline)
        {
            return context.Presenter.Owner.Document.GetCurrentRevisionRangeInBlockContainer<RevisionRangeStart>(inline, true);
        }

        /// <summary>
        /// Accepts only span layout boxes and excludes those that are both a formatting symbol and
        /// a paragraph symbol. Other formatting-symbol spans still count.
        /// </summary>
        private bool IsValidInlineLayoutBox(InlineLayoutBox box)
        {
            return box is SpanLayoutBox && (!box.IsFormattingSymbol || !((SpanLayoutBox)box).IsParagraphSymbol);
        }

        /// <summary>
        /// Works as a small state machine. buildingRangeStart is the range being collected,
        /// previousBoxInfo is the line of the last box seen, and buffer holds that range's boxes on
        /// the current line.
        /// </summary>
        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            this.toolTips.Clear();
            InlineLayoutBox[] boxes = context.GetVisibleLayoutBoxes<InlineLayoutBox>().ToArray();
            if (boxes.Length == 0)
            {
                return;
            }

            List<InlineLayoutBox> buffer = new List<InlineLayoutBox>();
            RevisionRangeStart buildingRangeStart = null;
            ParagraphLineInfo previousBoxInfo = null;
            for (int i = 0; i < boxes.Length; i++)
            {
                InlineLayoutBox box = boxes[i];
                Inline inline = box.AssociatedInline;
                // This box continues the current range on the same line.
                if (buildingRangeStart != null && this.IsValidInlineLayoutBox(box) && box.LineInfo == previousBoxInfo)
                {
                    buffer.Add(box);
                }
                else if (box.LineInfo != previousBoxInfo)
                {
                    // On a new line, the previous line's part of the range is flushed, so a range
                    // covering several lines gets one rectangle per line. The range is then looked
                    // up again for the new line's first inline.
                    if (buildingRangeStart != null && buffer.Count > 0)
                    {
                        this.AddToolTipElementForRevisionRange(buildingRangeStart, buffer);
                    }

                    previousBoxInfo = box.LineInfo;
                    buildingRangeStart = this.GetRevisionRangeStart(context, inline);

                    buffer.Clear();
                    if (buildingRangeStart != null && this.IsValidInlineLayoutBox(box))
                    {
                        buffer.Add(box);
                    }
                }
                else if (inline is RevisionRangeStart)
                {
                    // A start marker on the same line begins collecting. Boxes after it are
                    // buffered.
                    buildingRangeStart = (RevisionRangeStart)inline;
                }
                else if (inline is RevisionRangeEnd)
                {
                    // An end marker with no open range means the range began earlier. The start is
                    // taken from the end marker, and every valid box from index 0 to this one is
                    // buffered. For example, at i = 3 boxes 0–2 are checked.
                    if (buildingRangeStart == null)
                    {
                        buildingRangeStart = (RevisionRangeStart)((RevisionRangeEnd)inline).Start;
                        for (int j = 0; j < i; j++)
                        {
                            if (this.IsValidInlineLayoutBox(boxes[j]))
                            {
                                buffer.Add(boxes[j]);
                            }
                        }
                    }

                    // The end marker closes the group, and the collecting state is reset.
                    this.AddToolTipElementForRevisionRange(buildingRangeStart, buffer);
                    buildingRangeStart = null;
                    buffer.Clear();
                }
                else if (inline.Properties.HasRevisions)
                {
                    // Reached only when no range is being collected. A formatting revision gets a
                    // rectangle over its own box.
                    this.AddToolTipElementForInlineLayoutBox(box);
                }
            }

            // A range still open after the last visible box is flushed, so its last line gets a
            // rectangle.
            if (buildingRangeStart != null)
            {
                this.AddToolTipElementForRevisionRange(buildingRangeStart, buffer);
            }
        }

        /// <summary>
        /// Clears geometry, fill and tooltip, so a reused Path shows nothing from its last use
        /// until it is set up again.
        /// </summary>
        protected override void ResetPooledElementProperties(object element)
        {
            if (element is Path)
            {
                Path path = (Path)element;
                path.Data = null;
                path.Fill = null;
                ToolTipService.SetToolTip(path, null);
            }
        }
    }
}
