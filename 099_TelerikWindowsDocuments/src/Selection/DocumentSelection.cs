/*
 * Tracks which parts of a RadDocument are selected, as a collection of selection ranges, and
 * answers questions about that selection. A range starts at a position (SetSelectionStart or
 * AddSelectionStart) and is finished by AddSelectionEnd or AddSelectionEndInternal. Each edit runs
 * between the collection's MergeSelectionRanges and SplitSelectionRanges calls, and other ranges
 * that overlap the edited one are removed. SelectionChanging and SelectionChanged are raised
 * through a counter that BeginUpdate and EndUpdate can suspend and resume. The read side walks
 * inline layout boxes to produce text, boxes, paragraphs, annotation markers, highlight geometry
 * and copied fragments. Several flags are cached lazily, and every SelectionChanged clears them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Media;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Selection
{
	/// <summary>
	/// Represents the current selection in a <see cref="RadDocument"/> instance.
	/// </summary>
	public partial class DocumentSelection
	{
		/// <summary>
		/// The range collection exposes both Count and InternalCount. IsEmpty uses Count, while the
		/// range-extending methods check InternalCount, and Clear drops entries even when Count is
		/// zero but InternalCount is not.
		/// </summary>
		private readonly SelectionRangeCollection ranges;
		private readonly RadDocument document;
		/// <summary>
		/// Built around OnSelectionChanging and OnSelectionChanged. CallOnSelectionChanging and
		/// CallOnSelectionChanged go through it, and BeginUpdate and EndUpdate call its Suspend and
		/// Resume.
		/// </summary>
		private readonly SuspendChangingAndChangedActionCounter selectionEventsCounter;
		/// <summary>
		/// The four cached flags come in pairs: an is-valid flag and a cached value.
		/// InvalidateCaches resets every is-valid flag, and each query method recomputes its value
		/// on the next call.
		/// </summary>
		private bool isContainsReadOnlyRangesCacheValid;
		private bool containsReadOnlyRangesCache;
		private bool isHasWrappingReadOnlyRangesCacheValid;
		private bool hasWrappingReadOnlyRangesCache;
		private bool isContainsProtectedPermissionRangesCacheValid;

		private bool containsProtectedPermissionRangesCache;
		private bool isContainsNonDeletableRangesCacheValid;
		private bool containsNonDeletableRangesCache;

		/// <summary>
		/// Occurs preceded or followed any change in the selection.
		/// </summary>
		public event EventHandler SelectionChanging;

		/// <summary>
		/// Occurs preceded or followed any change in the selection.
		/// </summary>
		public event EventHandler SelectionChanged;

		/// <summary>
		/// Gets the ranges of the selection.
		/// </summary>
		/// <value>The ranges.</value>
		public SelectionRangeCollection Ranges
		{
			get
			{
				return this.ranges;
			}
		}

		/// <summary>
		/// Gets whether the selection is empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				// Uses Count, not InternalCount, so entries the collection does not count make the
				// selection read as empty.
				return this.Ranges.Count == 0;
			}
		}

		internal bool IsOnlyImageSelected
		{
			get
			{
				// GetSelectedSingleInline returns null unless exactly one inline is covered, so
				// any other selection gives false here.
				return this.GetSelectedSingleInline() is ImageInline;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentSelection"/> class.
		/// </summary>
		/// <param name="document">The document.</param>
		public DocumentSelection(RadDocument document)
		{
			this.document = document;
			this.ranges = new SelectionRangeCollection();
			this.selectionEventsCounter = new SuspendChangingAndChangedActionCounter(this.OnSelectionChanging, this.OnSelectionChanged);
		}

		/// <summary>
		/// Sets the start of the selection.
		/// </summary>
		/// <param name="position">The position.</param>
		public void SetSelectionStart(DocumentPosition position)
		{
			// A position without an inline-box handler is ignored: the selection stays as it was
			// and no events are raised.
			if (!(position.CurrentPositionHandler is InlineBoxPositionHandler))
			{
				return;
			}

			// Events are raised only when existing ranges are actually removed. Adding the new,
			// unfinished range below raises none.
			bool isSelectionNotEmpty = this.ranges.Count > 0;
			if (isSelectionNotEmpty)
			{
				this.CallOnSelectionChanging();
			}

			this.ranges.Clear();
			if (isSelectionNotEmpty)
			{
				this.CallOnSelectionChanged();
			}

			// The new range has only a start. AddSelectionEnd must follow to give it an end.
			SelectionRange newBlock = CreateNewSelectionBlock(position);
			this.ranges.AddSelectionRange(newBlock);
		}

		private static SelectionRange CreateNewSelectionBlock(DocumentPosition position)
		{
			// EndPosition is left unset here. It is filled in when the range is completed through
			// AddSelectionEndInternal or ChangeLastRange.
			SelectionRange newBlock = new SelectionRange()
			{
				StartPosition = new DocumentPosition(position, true),
			};

			return newBlock;
		}

		/// <summary>
		/// Adds a selection start.
		/// </summary>
		/// <param name="position">The position.</param>
		public void AddSelectionStart(DocumentPosition position)
		{
			if (!(position.CurrentPositionHandler is InlineBoxPositionHandler))
			{
				return;
			}

			// Unlike SetSelectionStart, existing ranges are kept, so this adds one more range. A
			// range that already contains the position is dropped before the new one is added. No
			// selection events are raised here.
			this.Ranges.MergeSelectionRanges();
			this.Ranges.ClearInvalidBlocks();
			this.Ranges.RemoveWhere(range => range.ContainsPosition(position));

			SelectionRange newBlock = CreateNewSelectionBlock(position);
			this.ranges.AddSelectionRange(newBlock);
			this.Ranges.SplitSelectionRanges();
		}

		/// <summary>
		/// Adds a selection end.
		/// </summary>
		/// <param name="position">The position.</param>
		public void AddSelectionEnd(DocumentPosition position)
		{
			this.AddSelectionEndInternal(position, false, false);
		}

		/// <summary>
		/// Moves the free end of the last range to the position and returns that end after any
		/// expansion. If the last range is reversed, StartPosition is its moving end. Example:
		/// start 10, end 20, not reversed, new position 5. EndPosition becomes 5, the swap makes
		/// the range start 5, end 10 and sets IsReversed, and StartPosition (5) is returned.
		/// </summary>
		internal DocumentPosition AddSelectionEndInternal(DocumentPosition position, bool shouldExpandRanges, bool isLastParagraphSymbolSelected)
		{
			if (!(position.CurrentPositionHandler is InlineBoxPositionHandler))
			{
				return position;
			}

			// With no range to extend, the input position is returned unchanged and no events are
			// raised.
			if (this.ranges.InternalCount == 0)
			{
				return position;
			}

			// This Changing is paired with the Changed raised at the end of the method, after the
			// merge, edit and split.
			this.CallOnSelectionChanging();

			this.Ranges.MergeSelectionRanges();

			DocumentPosition newPosition = new DocumentPosition(position, true);
			SelectionRange lastSelectionBlock = this.ranges.InternalLast;
			if (lastSelectionBlock.IsReversed)
			{
				lastSelectionBlock.StartPosition = newPosition;
			}
			else
			{
				lastSelectionBlock.EndPosition = newPosition;
			}

			lastSelectionBlock.IsLastParagraphSymbolSelected = isLastParagraphSymbolSelected;
			this.ReverseIfStartIsBeforeEnd(lastSelectionBlock);
			this.Ranges.UpdateBlockIsValid(lastSelectionBlock);

			// Only internal callers can ask for expansion. The public AddSelectionEnd always
			// passes false.
			if (shouldExpandRanges)
			{
				// Only StartPosition can move here, so it runs before the annotation expansion,
				// which reads both ends.
				this.ExpandRangeIfContainsCellEnd(lastSelectionBlock);
				this.ExpandRangeAccordingToAnnotationRanges(lastSelectionBlock);
			}

			// Any other range that overlaps the updated last range is removed, so the last range
			// wins.
			this.Ranges.RemoveWhere(range => range != lastSelectionBlock && AreRangesOverlapping(lastSelectionBlock, range));
			this.Ranges.SplitSelectionRanges();

			this.CallOnSelectionChanged();
			// Returns the end that was just set, taking into account any swap made by
			// ReverseIfStartIsBeforeEnd.
			if (!lastSelectionBlock.IsReversed)
			{
				return lastSelectionBlock.EndPosition;
			}
			else
			{
				return lastSelectionBlock.StartPosition;
			}
		}

		/// <summary>
		/// Widens the range so that field, non-editable and non-deletable annotation ranges are
		/// either fully inside it or not entered. It lists the matching annotation ranges that
		/// contain the start inline and those that contain the end inline, then drops the leading
		/// entries the two lists share.
		/// </summary>
		private void ExpandRangeAccordingToAnnotationRanges(SelectionRange range)
		{
			InlineLayoutBox startBox = range.StartPosition.GetCurrentInlineBox();
			InlineLayoutBox endBox = range.EndPosition.GetCurrentInlineBox();

			List<AnnotationRangeStart> startContainingRangeStarts =
				this.document.GetContainingAnnotationRanges<AnnotationRangeStart>(
					startBox.AssociatedInline, ShouldExpandSelectionArroundAnnotationRange, false).ToList();

			List<AnnotationRangeStart> endContainingRangeStarts =
				this.document.GetContainingAnnotationRanges<AnnotationRangeStart>(
					endBox.AssociatedInline, ShouldExpandSelectionArroundAnnotationRange, false).ToList();

			while (startContainingRangeStarts.Count > 0 && endContainingRangeStarts.Count > 0 && startContainingRangeStarts.First() == endContainingRangeStarts.First())
			{
				startContainingRangeStarts.RemoveAt(0);
				endContainingRangeStarts.RemoveAt(0);
			}

			// Because the shared leading entries were removed, these two can only be equal when
			// both are null, and in that case nothing is expanded.
			AnnotationRangeStart startRangeStart = startContainingRangeStarts.FirstOrDefault();
			AnnotationRangeStart endRangeStart = endContainingRangeStarts.FirstOrDefault();
			if (startRangeStart != endRangeStart ||
				startRangeStart != null && startRangeStart.SkipPositionsInRange)
			{
				AnnotationRangeStart annotationToExpandToStart = null;
				AnnotationRangeEnd annotationToExpandToEnd = null;

				// With both present, the start moves to the start side's annotation. The end moves
				// past whichever of the two end markers comes later in hierarchical order.
				if (startRangeStart != null && endRangeStart != null)
				{
					annotationToExpandToStart = startRangeStart;

					HierarchicalIndex start =
						HierarchicalIndex.GetHierarchicalIndexByBox(startRangeStart.End.FirstLayoutBox, 0);
					HierarchicalIndex end =
						HierarchicalIndex.GetHierarchicalIndexByBox(endRangeStart.End.FirstLayoutBox, 0);

					if (start.CompareTo(end) > 0)
					{
						annotationToExpandToEnd = startRangeStart.End;
					}
					else
					{
						annotationToExpandToEnd = endRangeStart.End;
					}
				}
				else if (startRangeStart != null)
				{
					// Only the start is inside such an annotation, so only StartPosition moves and
					// the end stays where it is.
					annotationToExpandToStart = startRangeStart;
				}
				else
				{
					annotationToExpandToEnd = endRangeStart.End;
				}

				if (annotationToExpandToStart != null)
				{
					range.StartPosition.MoveToStartOfDocumentElement(annotationToExpandToStart);
				}

				if (annotationToExpandToEnd != null)
				{
					range.EndPosition.MoveToStartOfDocumentElement(annotationToExpandToEnd);
					// Stepping one position past the end marker makes the marker itself part of
					// the range.
					range.EndPosition.MoveToNext();
				}
			}
		}

		/// <summary>
		/// Fields, and annotation ranges that cannot be edited or cannot be deleted, are the ones a
		/// selection must not cut through.
		/// </summary>
		private static bool ShouldExpandSelectionArroundAnnotationRange(AnnotationRangeStart rangeStart)
		{
			return rangeStart is FieldRangeStartBase || !rangeStart.IsRangeEditable || !rangeStart.IsRangeDeletable;
		}

		/// <summary>
		/// Changes the last range.
		/// </summary>
		/// <param name="start">The current start.</param>
		/// <param name="end">The current end.</param>
		internal void ChangeLastRange(DocumentPosition start, DocumentPosition end)
		{
			// Replaces both ends of the last range. The two positions are ordered first, so
			// passing them in either order gives the same range.
			if (!(start.CurrentPositionHandler is InlineBoxPositionHandler)
				|| !(end.CurrentPositionHandler is InlineBoxPositionHandler))
			{
				return;
			}

			if (this.ranges.InternalCount == 0)
			{
				return;
			}

			this.CallOnSelectionChanging();

			this.Ranges.MergeSelectionRanges();

			DocumentPosition newStart, newEnd;
			// Equal positions take the else branch, which produces the same start and end.
			if (end > start)
			{
				newStart = new DocumentPosition(start, true);
				newEnd = new DocumentPosition(end, true);
			}
			else
			{
				newStart = new DocumentPosition(end, true);
				newEnd = new DocumentPosition(start, true);
			}

			SelectionRange lastSelectionBlock = this.ranges.InternalLast;
			lastSelectionBlock.StartPosition = newStart;
			lastSelectionBlock.EndPosition = newEnd;

			// After the ordering above, StartPosition is never after EndPosition, so no swap
			// happens here and IsReversed keeps its previous value.
			this.ReverseIfStartIsBeforeEnd(lastSelectionBlock);
			this.Ranges.UpdateBlockIsValid(lastSelectionBlock);

			this.Ranges.RemoveWhere(range => range != lastSelectionBlock && AreRangesOverlapping(lastSelectionBlock, range));
			this.Ranges.SplitSelectionRanges();

			this.CallOnSelectionChanged();
		}

		/// <summary>
		/// Adds a range from the annotation start marker to just past its end marker. Earlier
		/// ranges are kept unless they contain the start position.
		/// </summary>
		public void SelectAnnotationRange(AnnotationRangeStart annotationStart)
		{
			DocumentPosition start = new DocumentPosition(this.document.DocumentLayoutBox, true);
			start.MoveToStartOfDocumentElement(annotationStart);

			DocumentPosition end = new DocumentPosition(this.document.DocumentLayoutBox, true);
			end.MoveToStartOfDocumentElement(annotationStart.End);
			end.MoveToNext();

			this.AddSelectionStart(start);
			this.AddSelectionEnd(end);
		}

		internal bool ContainsPosition(DocumentPosition position)
		{
			if (this.IsEmpty)
			{
				return false;
			}

			foreach (SelectionRange range in this.Ranges)
			{
				if (RangeContainsPosition(range, position))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// A range contains a position when the position lies in the half-open span from start to
		/// end. A range bound to a selected element, such as a table cell, also contains any
		/// position whose layout box ancestors include that element's box.
		/// </summary>
		private static bool RangeContainsPosition(SelectionRange range, DocumentPosition position)
		{
			if (range.StartPosition <= position && range.EndPosition > position)
			{
				return true;
			}

			if (range.SelectedElement != null)
			{
				for (LayoutBox inlineBox = position.GetCurrentInlineBox(); inlineBox != null; inlineBox = inlineBox.Parent)
				{
					if (inlineBox.AssociatedDocumentElement == range.SelectedElement)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// When the start is in a table cell and the end is in a paragraph with a different parent,
		/// only StartPosition moves, to the first position in that cell. The cell is then covered
		/// from its beginning.
		/// </summary>
		private void ExpandRangeIfContainsCellEnd(SelectionRange range)
		{
			Paragraph startParagraph = range.StartPosition.GetCurrentParagraphBox().AssociatedParagraph;
			Paragraph endParagraph = range.EndPosition.GetCurrentParagraphBox().AssociatedParagraph;
			if (startParagraph.Parent is TableCell && startParagraph.Parent != endParagraph.Parent)
			{
				range.StartPosition.MoveToFirstPositionInTableCell();
			}
		}

		/// <summary>
		/// Ranges overlap when the second range starts inside the first, ends inside it, or
		/// encloses it. Ranges that only touch do not overlap. Example: first 10–20 and second
		/// 20–30 fail all three tests.
		/// </summary>
		private bool AreRangesOverlapping(SelectionRange firstRange, SelectionRange secondRange)
		{
			if (secondRange.StartPosition >= firstRange.StartPosition && secondRange.StartPosition < firstRange.EndPosition)
			{
				return true;
			}

			if (secondRange.EndPosition > firstRange.StartPosition && secondRange.EndPosition <= firstRange.EndPosition)
			{
				return true;
			}

			if (secondRange.StartPosition <= firstRange.StartPosition && secondRange.EndPosition >= firstRange.EndPosition)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Swaps the ends when StartPosition is after EndPosition and flips IsReversed.
		/// AddSelectionEndInternal then still writes the user-moved end to the correct property.
		/// </summary>
		private void ReverseIfStartIsBeforeEnd(SelectionRange selectionBlock)
		{
			if (selectionBlock.StartPosition > selectionBlock.EndPosition)
			{
				DocumentPosition temp = selectionBlock.StartPosition;
				selectionBlock.StartPosition = selectionBlock.EndPosition;
				selectionBlock.EndPosition = temp;

				selectionBlock.IsReversed = !selectionBlock.IsReversed;
			}
		}

		/// <summary>
		/// Returns the box's text from startIndex, with length -1 meaning up to the end. Example:
		/// "Hello", startIndex 2, length -1 gives length 3 and "llo". The list item string is
		/// prepended only at offset 0 of the first inline box of the paragraph's first layout box,
		/// so a paragraph split over several boxes gets it once.
		/// </summary>
		private static string GetInlineBoxTextSubstring(InlineLayoutBox inlineBox, bool includeListsText, int startIndex = 0, int length = -1)
		{
			string text = string.Empty;

			if (includeListsText &&
				startIndex == 0 &&
				inlineBox.IsFirstBox &&
				inlineBox.Parent != null)
			{
				ParagraphLayoutBox parentParagraphBox = (ParagraphLayoutBox)inlineBox.Parent;
				Paragraph paragraph = parentParagraphBox.AssociatedParagraph;
				if (paragraph.IsInList &&
					paragraph.GetAssociatedLayoutBoxes().First().ChildLayoutBoxes.First == inlineBox)
				{
					text = paragraph.GetRootDocument().ListManager.GetListItemString(paragraph, false);
				}
			}

			string inlineText = InlineLayoutBox.GetInlineBoxText(inlineBox, true);
			if (length == -1)
			{
				length = inlineText.Length - startIndex;
			}

			return text + inlineText.Substring(startIndex, length);
		}

		/// <summary>
		/// Gets the selected text.
		/// </summary>
		/// <returns>The text.</returns>
		public string GetSelectedText()
		{
			return this.GetSelectedText(true);
		}

		/// <summary>
		/// Ranges are joined with "\r\n". A separator is written only after some text has been
		/// collected, so empty leading ranges add no line breaks.
		/// </summary>
		public string GetSelectedText(bool includeListsText)
		{
			StringBuilder result = new StringBuilder();
			foreach (SelectionRange range in this.Ranges)
			{
				if (result.Length > 0)
				{
					result.Append("\r\n");
				}

				string rangeText = GetTextInRange(range, includeListsText);
				result.Append(rangeText);
			}

			return result.ToString();
		}

		/// <summary>
		/// Wraps the two positions in a temporary range that is never added to a selection.
		/// </summary>
		internal static string GetTextInRange(DocumentPosition fromPosition, DocumentPosition toPosition, bool includeListsText = true)
		{
			SelectionRange selectionRange = new SelectionRange()
			{
				StartPosition = fromPosition,
				EndPosition = toPosition,
			};

			return GetTextInRange(selectionRange, includeListsText);
		}

		/// <summary>
		/// Builds a range's text by walking inline boxes. If both ends are in one box, it takes the
		/// text between the two offsets. Example: offsets 1 and 3 in "abc" give "bc". Otherwise it
		/// takes the tail of the start box, the whole text of each box in between, and the head of
		/// the end box up to the end offset.
		/// </summary>
		private static string GetTextInRange(SelectionRange selectionBlock, bool includeListsText)
		{
			StringBuilder builder = new StringBuilder();

			DocumentPosition currentPosition = new DocumentPosition(selectionBlock.StartPosition);
			DocumentPosition endPosition = selectionBlock.EndPosition;

			if (currentPosition.GetCurrentInlineBox() == endPosition.GetCurrentInlineBox())
			{
				int startIndex = currentPosition.GetCurrentPositionInSpan();
				int length = endPosition.GetCurrentPositionInSpan() - startIndex;
				builder.Append(GetInlineBoxTextSubstring(currentPosition.GetCurrentInlineBox(), includeListsText, startIndex, length));
			}
			else
			{
				string inlineBoxText = GetInlineBoxTextSubstring(currentPosition.GetCurrentInlineBox(), includeListsText, currentPosition.GetCurrentPositionInSpan());
				builder.Append(inlineBoxText);

				currentPosition.MoveToNextInline();

				// PositionsAreEqual compares boxes only, so the loop stops on reaching the end box
				// whatever its offset. It also stops when there is no next inline.
				while (!PositionsAreEqual(currentPosition, endPosition))
				{
					builder.Append(GetInlineBoxTextSubstring(currentPosition.GetCurrentInlineBox(), includeListsText));

					if (!currentPosition.MoveToNextInline())
					{
						break;
					}
				}

				inlineBoxText = GetInlineBoxTextSubstring(endPosition.GetCurrentInlineBox(), includeListsText, 0, endPosition.GetCurrentPositionInSpan());
				builder.Append(inlineBoxText);
			}

			return builder.ToString();
		}

		/// <summary>
		/// Gets whether the selected InlineBoxes can be returned.
		/// </summary>
		public bool CanGetSelectedBoxes
		{
			// This matches GetSelectedBoxesInRange, which yields nothing for a range with an
			// anchored end. In that state, GetSelectedBoxes would silently skip such ranges.
			get
			{
				foreach (SelectionRange range in this.Ranges)
				{
					if (range.StartPosition.IsAnchoredToNextFormattingSymbol ||
						range.EndPosition.IsAnchoredToNextFormattingSymbol)
					{
						return false;
					}
				}

				return true;
			}
		}

		/// <summary>
		/// Gets all selected <see cref="InlineLayoutBox"/>es.
		/// </summary>
		/// <returns>The selected boxes.</returns>
		public IEnumerable<InlineLayoutBox> GetSelectedBoxes()
		{
			return GetSelectedBoxes<InlineLayoutBox>(this.Ranges);
		}

		/// <summary>
		/// Gets all selected <typeparam name="T"/> <see cref="InlineLayoutBox"/>es.
		/// </summary>
		/// <returns>The selected boxes.</returns>
		public IEnumerable<T> GetSelectedBoxes<T>()
			where T : InlineLayoutBox
		{
			return GetSelectedBoxes<T>(this.Ranges);
		}

		/// <summary>
		/// Lazy iterator: the ranges are read when the result is enumerated, not when this method
		/// is called.
		/// </summary>
		internal static IEnumerable<T> GetSelectedBoxes<T>(SelectionRangeCollection rangeCollection)
			where T : InlineLayoutBox
		{
			if (rangeCollection.Count == 0)
			{
				yield break;
			}

			foreach (SelectionRange range in rangeCollection)
			{
				foreach (T layoutBox in GetSelectedBoxesInRange<T>(range))
				{
					yield return layoutBox;
				}
			}
		}

		/// <summary>
		/// Yields inline boxes of type T from the start box up to the end box, optionally filtered.
		/// Any range with an anchored end yields nothing.
		/// </summary>
		internal static IEnumerable<T> GetSelectedBoxesInRange<T>(SelectionRange selectionRange, Func<T, bool> filter = null) where T : InlineLayoutBox
		{
			if (selectionRange.StartPosition.IsAnchoredToNextFormattingSymbol ||
				selectionRange.EndPosition.IsAnchoredToNextFormattingSymbol)
			{
				yield break;
			}

			DocumentPosition currentPosition = new DocumentPosition(selectionRange.StartPosition);

			DocumentPosition endPosition = selectionRange.EndPosition;
			while (!PositionsAreEqual(currentPosition, endPosition))
			{
				T inlineBox = currentPosition.CurrentPositionHandler.Box as T;
				if (inlineBox != null &&
					(filter == null || filter(inlineBox)))
				{
					yield return inlineBox;
				}

				// If the walk runs out of inlines before reaching the end box, the end box is
				// never considered.
				if (!currentPosition.MoveToNextInline())
				{
					yield break;
				}
			}

			// The end box is included if the walk never left the start box, or if the end offset
			// is not 0. An end at offset 0 of a box selects nothing in that box, so the box is
			// left out.
			if ((PositionsAreEqual(currentPosition, selectionRange.StartPosition) ||
				endPosition.GetCurrentPositionInSpan() != 0) &&
				currentPosition.CurrentPositionHandler.Box is T)
			{
				T lastBox = (T)currentPosition.CurrentPositionHandler.Box;
				if (filter == null || filter(lastBox))
				{
					yield return lastBox;
				}
			}
		}

		/// <summary>
		/// Clears the selection.
		/// </summary>
		public void Clear()
		{
			// An already empty selection raises no events. Entries that Count does not see are
			// still removed.
			if (this.IsEmpty)
			{
				if (this.ranges.InternalCount > 0)
				{
					this.ranges.Clear();
				}

				return;
			}

			this.CallOnSelectionChanging();
			this.ranges.Clear();
			this.CallOnSelectionChanged();
		}

		/// <summary>
		/// Compares only the boxes the positions are in; offsets within the box are ignored.
		/// </summary>
		private static bool PositionsAreEqual(DocumentPosition position, DocumentPosition endPos)
		{
			return position.CurrentPositionHandler.Box == endPos.CurrentPositionHandler.Box;
		}

		/// <summary>
		/// Returns null for positions whose handler is not an InlineBoxPositionHandler. Otherwise
		/// it returns the parent that DocumentStructureCollection reports for the handler's box.
		/// </summary>
		private static LayoutBox GetPositionParentBox(DocumentPosition position)
		{
			InlineBoxPositionHandler inlinePositionHandler = position.CurrentPositionHandler as InlineBoxPositionHandler;
			if (inlinePositionHandler == null)
			{
				return null;
			}

			LayoutBox inlineBoxParent = DocumentStructureCollection.GetParent(inlinePositionHandler.Box);
			return inlineBoxParent;
		}

		/// <summary>
		/// Gets the full selection geometry.
		/// </summary>
		public Geometry GetFullSelectionGeometry()
		{
			// Passes a rectangle from the origin with float.MaxValue width and height as the
			// visible area.
			return this.GetVisibleSelectionGeometry(new RectangleF(0, 0, float.MaxValue, float.MaxValue));
		}

		/// <summary>
		/// Gets the geometry the only shows the selection that is part of the visible rectangle.
		/// </summary>
		public Geometry GetVisibleSelectionGeometry(RectangleF visibleRectangle)
		{
			// Ranges bound to an element are drawn box by box, and a selected table row is drawn
			// cell by cell. Text ranges are first split into paragraph and table pieces, and each
			// piece is drawn as an element or as paragraph text. The final close ends the last
			// open figure.
			PathGeometry result = new PathGeometry();
			SelectionUiPathBuilder pathBuilder = new SelectionUiPathBuilder(result);

			foreach (SelectionRange range in this.Ranges)
			{
				if (range.SelectedElement != null)
				{
					if (range.SelectedElement is TableRow)
					{
						foreach (TableCell cell in ((TableRow)range.SelectedElement).Cells)
						{
							this.CreateGeometryForSelectedElement(cell, visibleRectangle, pathBuilder);
						}
					}
					else
					{
						this.CreateGeometryForSelectedElement(range.SelectedElement, visibleRectangle, pathBuilder);
					}
				}
				else
				{
					List<SelectionRange> innerRanges = SelectionRangeCollection.SplitRangeToParagraphsAndTables(range, false);
					foreach (SelectionRange innerRange in innerRanges)
					{
						if (innerRange.SelectedElement != null)
						{
							this.CreateGeometryForSelectedElement(innerRange.SelectedElement, visibleRectangle, pathBuilder);
						}
						else
						{
							this.CreateGeometryForParagraphsInRange(innerRange, visibleRectangle, pathBuilder);
						}
					}
				}
			}

			pathBuilder.CloseCurrentFigureAndStartNew();

			return result;
		}

		/// <summary>
		/// Starts a new figure first so the element's outline does not join earlier geometry. Each
		/// layout box of the element that intersects the visible area becomes its own figure.
		/// </summary>
		private void CreateGeometryForSelectedElement(
			DocumentElement selectedElement,
			RectangleF visibleRectangle,
			SelectionUiPathBuilder pathBuilder)
		{
			pathBuilder.CloseCurrentFigureAndStartNew();

			foreach (LayoutBox layoutBox in selectedElement.GetAssociatedLayoutBoxes())
			{
				if (layoutBox.ClippedControlBoundingRectangle.IntersectsWith(visibleRectangle))
				{
					pathBuilder.AddBoxSelection(layoutBox);
					pathBuilder.CloseCurrentFigureAndStartNew();
				}
			}
		}

		/// <summary>
		/// Draws a text range paragraph by paragraph: the first paragraph from the start position,
		/// the middle paragraphs whole, and the last paragraph up to the end position.
		/// </summary>
		private void CreateGeometryForParagraphsInRange(SelectionRange innerRange, RectangleF visibleRectangle, SelectionUiPathBuilder pathBuilder)
		{
			DocumentPosition fromPosition = new DocumentPosition(innerRange.StartPosition, false);
			DocumentPosition toPosition = new DocumentPosition(innerRange.EndPosition, false);
			// Moving toPosition one step forward makes the highlight include the paragraph mark in
			// these two cases.
			if (innerRange.ContainsParagraphSymbolBeforeTable || innerRange.IsLastParagraphInSectionSelected)
			{
				toPosition.MoveToNext();
			}

			ParagraphLayoutBox firstParagraph = (ParagraphLayoutBox)fromPosition.GetCurrentInlineBox().Parent;
			ParagraphLayoutBox lastParagraph = (ParagraphLayoutBox)toPosition.GetCurrentInlineBox().Parent;

			{
				// draw for the first paragraph the part from the start position
				RectangleF startBounds = firstParagraph.ClippedControlBoundingRectangle;
				if (startBounds.IntersectsWith(visibleRectangle))
				{
					// toPosition is passed as well, so that when the range lies within one
					// paragraph the highlight stops at the end position.
					pathBuilder.AddPositionParagraphSelection(firstParagraph, fromPosition, toPosition, true);
				}
			}

			bool singleParagraphSelected = firstParagraph == lastParagraph;

			bool valid = false;

			LayoutBox parent = firstParagraph.Parent;
			int? sectionIndex = firstParagraph.SectionColumnIndex;

			// Walks paragraph boxes in layout order, starting after the first paragraph and ending
			// at the last. The walk also stops when there is no next paragraph box.
			while (firstParagraph != null && firstParagraph != lastParagraph)
			{
				firstParagraph = (ParagraphLayoutBox)DocumentStructureCollection.GetNextElementOfSameType(firstParagraph);
				if (firstParagraph == null)
				{
					break;
				}

				RectangleF bounds = firstParagraph.ClippedControlBoundingRectangle;
				if (bounds.IntersectsWith(visibleRectangle))
				{
					// A change of parent box or section column starts a new figure, so separate
					// containers are not joined into one outline.
					if (firstParagraph.Parent != parent || firstParagraph.SectionColumnIndex != sectionIndex)
					{
						pathBuilder.CloseCurrentFigureAndStartNew();
						parent = firstParagraph.Parent;
						sectionIndex = firstParagraph.SectionColumnIndex;
					}
				}
				else
				{
					// Paragraphs outside the visible area are skipped. Once something has been
					// drawn, an invisible paragraph outside any section column ends the walk,
					// while invisible paragraphs in a column keep being scanned.
					if (valid && firstParagraph.SectionColumnIndex == null)
					{
						break;
					}

					continue;
				}

				valid = true;

				// The last paragraph is not drawn whole here. It is drawn only up to toPosition
				// after the loop.
				if (firstParagraph != lastParagraph)
				{
					pathBuilder.AddParagraphBoxSelection(firstParagraph);
				}
			}

			if (!singleParagraphSelected)
			{
				RectangleF endBounds = lastParagraph.ClippedControlBoundingRectangle;
				if (endBounds.IntersectsWith(visibleRectangle))
				{
					// draw for the last paragraph the part until the end position
					pathBuilder.AddPositionParagraphSelection(lastParagraph, null, toPosition, false);
				}
			}

			pathBuilder.CloseCurrentFigureAndStartNew();
		}

		/// <summary>
		/// Selects the entire document.
		/// </summary>
		public void SelectAll()
		{
			// Layout must be current because positions are located through layout boxes.
			this.document.EnsureDocumentMeasuredAndArranged();
			using (DocumentPosition start = new DocumentPosition(this.document.DocumentLayoutBox))
			using (DocumentPosition end = new DocumentPosition(this.document.DocumentLayoutBox))
			{
				end.MoveToLastPositionInDocument();

				// Replaces the whole selection. The range stores new DocumentPosition objects
				// built from start and end, not these locals.
				this.SetSelectionStart(start);
				this.AddSelectionEnd(end);
			}
		}

		/// <summary>
		/// Selects the row.
		/// </summary>
		/// <param name="row">The row.</param>
		public void SelectTableRow(TableRow row)
		{
			// The outer Changing and Changed pair brackets the nested Clear and the per-cell
			// additions, each of which raises its own pair.
			this.CallOnSelectionChanging();

			if (row.GetRootDocument() != this.document)
			{
				throw new InvalidOperationException("Row must be from the same document.");
			}

			this.Clear();

			foreach (TableCell cell in row.Cells)
			{
				// Each cell is added with merge, overlap removal and split.
				this.AddTableCellToSelection(cell);
			}

			this.CallOnSelectionChanged();
		}

		/// <summary>
		/// Selects the column by the specified grid column index.
		/// </summary>
		/// <param name="table">The table.</param>
		/// <param name="gridColumnIndex">The index of the grid column.</param>
		public void SelectTableColumn(Table table, int gridColumnIndex)
		{
			this.CallOnSelectionChanging();

			if (table.GetRootDocument() != this.document)
			{
				throw new InvalidOperationException("Cell must be from the same document.");
			}

			this.Clear();

			foreach (TableRow row in table.Rows)
			{
				TableCell cell = null;
				foreach (TableCell currentCell in row.Cells)
				{
					// A cell covers grid columns GridColumnIndex up to GridColumnIndex plus
					// ColumnSpan, exclusive. Example: a cell at 2 with span 3 covers 2, 3 and 4,
					// so index 4 picks it. The first covering cell in a row is used, and rows with
					// none are skipped.
					if (gridColumnIndex >= currentCell.GridColumnIndex && gridColumnIndex < currentCell.GridColumnIndex + currentCell.ColumnSpan)
					{
						cell = currentCell;
						break;
					}
				}

				if (cell != null)
				{
					this.AddTableCellToSelection(cell);
				}
			}

			this.CallOnSelectionChanged();
		}

		/// <summary>
		/// Selects the table column where the specified cell is.
		/// </summary>
		/// <param name="cell">The cell.</param>
		public void SelectTableColumn(TableCell cell)
		{
			// Uses the cell's own GridColumnIndex, so for a spanning cell the column is its first
			// grid column.
			this.SelectTableColumn(cell.Row.Table, cell.GridColumnIndex);
		}

		/// <summary>
		/// Adds a specific <see cref="TableCell"/> to the selection.
		/// </summary>
		/// <param name="cell">The cell.</param>
		public void AddTableCellToSelection(TableCell cell)
		{
			this.AddDocumentElementToSelection(cell);
		}

		/// <summary>
		/// Tables, rows and cells become element ranges. Any other element is selected from its
		/// start to one step past its end. Both paths add to the current selection instead of
		/// replacing it.
		/// </summary>
		internal void AddDocumentElementToSelection(DocumentElement element)
		{
			if (element is TableCell || element is TableRow || element is Table)
			{
				this.CreateRangeForElementAndAddToSelection(element);
			}
			else
			{
				// The same position object is moved and reused for the end. The new range keeps
				// its own DocumentPosition built in CreateNewSelectionBlock.
				DocumentPosition position = new DocumentPosition(this.document);

				position.MoveToStartOfDocumentElement(element);
				this.AddSelectionStart(position);

				position.MoveToEndOfDocumentElement(element);
				position.MoveToNext();
				this.AddSelectionEnd(position);
			}
		}

		private void CreateRangeForElementAndAddToSelection(DocumentElement element)
		{
			SelectionRange range = this.Ranges.CreateSelectionRangeForDocumentElement(element, null, false);
			this.AddSelectionRange(range, true);
		}

		internal void AddSelectionRange(SelectionRange range)
		{
			this.AddSelectionRange(range, false);
		}

		/// <summary>
		/// Without mergeAndSplitRanges the range is appended as it is, and overlapping ranges are
		/// kept. Changing and Changed are raised either way.
		/// </summary>
		internal void AddSelectionRange(SelectionRange newRange, bool mergeAndSplitRanges)
		{
			this.CallOnSelectionChanging();

			if (mergeAndSplitRanges)
			{
				this.Ranges.MergeSelectionRanges();
			}

			this.Ranges.AddSelectionRange(newRange);
			this.Ranges.UpdateBlockIsValid(newRange);

			if (mergeAndSplitRanges)
			{
				this.Ranges.RemoveWhere(range => range != newRange && AreRangesOverlapping(newRange, range));
				this.Ranges.SplitSelectionRanges();
			}

			this.CallOnSelectionChanged();
		}

		/// <summary>
		/// Sets the selection.
		/// </summary>
		/// <param name="start">The start.</param>
		/// <param name="end">The end.</param>
		internal void SetSelection(DocumentPosition start, DocumentPosition end)
		{
			// Replaces the selection with one range, because SetSelectionStart clears the existing
			// ranges.
			this.SetSelectionStart(start);
			this.AddSelectionEnd(end);
		}

		/// <summary>
		/// Anchors all selection range positions to the next formatting symbol.
		/// </summary>
		public void AnchorSelectionPositions()
		{
			// While positions are anchored, CanGetSelectedBoxes is false and the box and
			// annotation enumerations yield nothing for those ranges.
			// RemoveSelectionPositionsAnchor undoes this.
			foreach (SelectionRange range in this.Ranges)
			{
				range.StartPosition.AnchorToNextFormattingSymbol();
				range.EndPosition.AnchorToNextFormattingSymbol();
			}
		}

		/// <summary>
		/// Removes the anchor to formatting symbol of all the selection range positions.
		/// </summary>
		public void RemoveSelectionPositionsAnchor()
		{
			foreach (SelectionRange range in this.Ranges)
			{
				range.StartPosition.RemoveAnchorFromNextFormattingSymbol();
				range.EndPosition.RemoveAnchorFromNextFormattingSymbol();
			}
		}

		/// <summary>
		/// Must be paired with EndUpdate. EndUpdate always passes true to Resume, while the
		/// obsolete overload forwards the caller's flag.
		/// </summary>
		public void BeginUpdate()
		{
			this.selectionEventsCounter.Suspend();
		}

		public void EndUpdate()
		{
			this.selectionEventsCounter.Resume(true);
		}

		/// <summary>
		/// Please use BeginUpdate() instead.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("Use BeginUpdate() method instead.")]
		public void BeginUpdate(bool notifyChanges)
		{
			// Raises Changing before suspending, so that notification is not held back by the
			// counter.
			if (notifyChanges)
			{
				this.CallOnSelectionChanging();
			}

			this.selectionEventsCounter.Suspend();
		}

		/// <summary>
		/// Please use the EndUpdate() method instead.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("Use EndUpdate() method instead.")]
		public void EndUpdate(bool notifyChanged)
		{
			this.selectionEventsCounter.Resume(notifyChanged);
		}

		/// <summary>
		/// The new document is measured and arranged at the maximum size both before the fragment
		/// is inserted and after it. An empty selection returns an empty, laid-out document.
		/// </summary>
		public RadDocument CreateDocumentFromSelection(bool replaceFieldsWithResults = false)
		{
			RadDocument document = new RadDocument();
			document.Measure(RadDocument.MAX_DOCUMENT_SIZE);
			document.Arrange(new RectangleF(PointF.Empty, RadDocument.MAX_DOCUMENT_SIZE));

			if (this.IsEmpty)
			{
				return document;
			}

			DocumentFragment fragment = null;
			// The field-results path calls this method again with the default false, so it does
			// not recurse further.
			if (replaceFieldsWithResults)
			{
				fragment = this.CopySelectedDocumentElementsWithFieldResults();
			}
			else
			{
				fragment = this.CopySelectedDocumentElements();
			}

			document.InsertFragmentPublicSubstitute(fragment);

			document.Measure(RadDocument.MAX_DOCUMENT_SIZE);
			document.Arrange(new RectangleF(PointF.Empty, RadDocument.MAX_DOCUMENT_SIZE));

			return document;
		}

		/// <summary>
		/// Runs from OnSelectionChanged. It only marks the flags invalid, and the next query
		/// recomputes them.
		/// </summary>
		internal void InvalidateCaches()
		{
			this.isContainsReadOnlyRangesCacheValid = false;
			this.isHasWrappingReadOnlyRangesCacheValid = false;
			this.isContainsProtectedPermissionRangesCacheValid = false;
			this.isContainsNonDeletableRangesCacheValid = false;
		}

		/// <summary>
		/// Each of these four query methods computes its flag only when invalid and otherwise
		/// returns the cached value.
		/// </summary>
		internal bool ContainsNonDeletableRanges()
		{
			if (!this.isContainsNonDeletableRangesCacheValid)
			{
				this.UpdateContainsNonDeletableRangesCache();
			}

			return this.containsNonDeletableRangesCache;
		}

		internal bool ContainsProtectedPermissionRanges()
		{
			if (!this.isContainsProtectedPermissionRangesCacheValid)
			{
				this.UpdateContainsProtectedPermissionRangesCache();
			}

			return this.containsProtectedPermissionRangesCache;
		}

		internal bool ContainsReadOnlyRanges()
		{
			if (!this.isContainsReadOnlyRangesCacheValid)
			{
				this.UpdateContainsReadOnlyRangesCache();
			}

			return this.containsReadOnlyRangesCache;
		}

		internal bool HasWrappingReadOnlyRanges()
		{
			if (!this.isHasWrappingReadOnlyRangesCacheValid)
			{
				this.UpdateHasWrappingReadOnlyRangesCache();
			}

			return this.hasWrappingReadOnlyRangesCache;
		}

		/// <summary>
		/// True when any range begins inside a non-editable range. Only each range's start inline
		/// is checked.
		/// </summary>
		private void UpdateHasWrappingReadOnlyRangesCache()
		{
			this.hasWrappingReadOnlyRangesCache = false;

			foreach (SelectionRange range in this.ranges)
			{
				if (document.IsInNonEditableRange(range.StartPosition.GetCurrentInline()))
				{
					this.hasWrappingReadOnlyRangesCache = true;
					break;
				}
			}

			this.isHasWrappingReadOnlyRangesCacheValid = true;
		}

		/// <summary>
		/// True when the document reports a non-editable range between a range's start and end
		/// hierarchical indices. The search stops at the first hit.
		/// </summary>
		private void UpdateContainsReadOnlyRangesCache()
		{
			this.containsReadOnlyRangesCache = false;

			foreach (SelectionRange range in this.ranges)
			{
				HierarchicalIndex start = HierarchicalIndex.GetHierarchicalIndexByBox(range.StartPosition.GetCurrentInlineBox());
				HierarchicalIndex end = HierarchicalIndex.GetHierarchicalIndexByBox(range.EndPosition.GetCurrentInlineBox());
				if (document.ContainsNonEditableRange(start, end))
				{
					this.containsReadOnlyRangesCache = true;
					break;
				}
			}

			this.isContainsReadOnlyRangesCacheValid = true;
		}

		private void UpdateContainsProtectedPermissionRangesCache()
		{
			this.containsProtectedPermissionRangesCache = ContainsProtectedPermissionRanges(document, this.ranges);
			this.isContainsProtectedPermissionRangesCacheValid = true;
		}

		private void UpdateContainsNonDeletableRangesCache()
		{
			this.containsNonDeletableRangesCache = false;

			foreach (SelectionRange range in this.ranges)
			{
				if (this.RangeContainsNonDeletableRangeStart(range))
				{
					this.containsNonDeletableRangesCache = true;
					break;
				}
			}

			this.isContainsNonDeletableRangesCacheValid = true;
		}

		/// <summary>
		/// Non-deletable ranges found for the span are checked against those that contain the start
		/// inline. A range that merely encloses the start does not count, and any other one makes
		/// this true.
		/// </summary>
		private bool RangeContainsNonDeletableRangeStart(SelectionRange range)
		{
			InlineLayoutBox startBox = range.StartPosition.GetCurrentInlineBox();
			InlineLayoutBox endBox = range.EndPosition.GetCurrentInlineBox();

			HierarchicalIndex start = HierarchicalIndex.GetHierarchicalIndexByBox(startBox);
			HierarchicalIndex end = HierarchicalIndex.GetHierarchicalIndexByBox(endBox);

			IEnumerable<AnnotationRangeStart> selectionRanges = this.document.GetContainingNonDeletableRanges(start, end);
			IEnumerable<AnnotationRangeStart> startEndRanges = this.document.GetContainingNonDeletableRanges(startBox.AssociatedInline);
			if (selectionRanges.Except(startEndRanges).Any())
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// True when any selected inline lies outside an editable permission range. An empty
		/// selection, or one with anchored positions, yields no boxes and gives false.
		/// </summary>
		internal static bool ContainsProtectedPermissionRanges(RadDocument document, SelectionRangeCollection selectionRanges)
		{
			IEnumerable<InlineLayoutBox> selectedBoxes = GetSelectedBoxes<InlineLayoutBox>(selectionRanges);
			foreach (InlineLayoutBox inlineBox in selectedBoxes)
			{
				if (!document.IsInEditablePermissionRange(inlineBox.AssociatedInline))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Deep copies the <see cref="DocumentElement"/>s in the <see cref="Ranges"/>
		/// </summary>
		/// <returns>A collection containing deep copies of the <see cref="DocumentElement"/>s in the selection.</returns>
		public DocumentFragment CopySelectedDocumentElements(bool expandPartialRevisionRanges = false)
		{
			return new DocumentFragment(this, false, expandPartialRevisionRanges);
		}

		/// <summary>
		/// Deep copies the <see cref="DocumentElement"/>s in the <see cref="Ranges"/>. 
		/// Copies field results instead of commands.
		/// </summary>
		/// <param name="expandPartialRevisionRanges"> determines should the content be wrapped in a deleted/inserted ranges if the selection covers only a part of these ranges. </param>
		/// <returns> A collection containing deep copies of the <see cref="DocumentElement"/>s in the selection. </returns>
		internal DocumentFragment CopySelectedDocumentElementsWithFieldResults(bool expandPartialRevisionRanges = false)
		{
			// Copies the selection into a standalone document. Each field in the copy is replaced
			// by its result, then the whole copy is copied again as a fragment.
			RadDocument documentFromSelection = this.CreateDocumentFromSelection();

			FieldRangeStart[] rangeStarts = documentFromSelection.EnumerateChildrenOfType<FieldRangeStart>().ToArray();
			FieldRangeStart[] fieldStarts = this.GetSelectedBoxes().Where(box => box.AssociatedDocumentElement is FieldRangeStart).Select(box => (FieldRangeStart)box.AssociatedDocumentElement).ToArray();
			// Fields are matched by index: the i-th field start in the copy gets the result of the
			// i-th selected field start here. With fewer selected starts, the extra fields are
			// deleted without a result. Starts whose first layout box is marked removed are
			// skipped.
			for (int i = 0; i < rangeStarts.Length; i++)
			{
				if (!rangeStarts[i].FirstLayoutBox.IsRemoved)
				{
					documentFromSelection.Selection.Clear();
					documentFromSelection.Selection.SelectAnnotationRange(rangeStarts[i]);
					documentFromSelection.DeletePublicSubstitute(true);
					documentFromSelection.DeleteAnnotationRangePublicSubstitute(rangeStarts[i]);

					if (fieldStarts.Length > i)
					{
						documentFromSelection.InsertFragmentPublicSubstitute(fieldStarts[i].Field.GetFragmentByDisplayMode(FieldDisplayMode.Result));
					}
				}
			}

			documentFromSelection.Selection.SelectAll();
			return documentFromSelection.Selection.CopySelectedDocumentElements(expandPartialRevisionRanges);
		}

		/// <summary>
		/// Copies a single range directly, without any DocumentSelection.
		/// </summary>
		public static DocumentFragment CopySelectedDocumentElements(SelectionRange range)
		{
			return new DocumentFragment(range, false, false);
		}

		public IEnumerable<Paragraph> GetSelectedParagraphs()
		{
			// Distinct is needed because ranges can share paragraphs, and the walk below returns
			// the last paragraph of a table twice.
			return this.GetSelectedParagraphsInternal().Distinct();
		}

		private IEnumerable<Paragraph> GetSelectedParagraphsInternal()
		{
			foreach (SelectionRange range in this.ranges)
			{
				DocumentPosition start = new DocumentPosition(range.StartPosition, false);
				DocumentPosition end = new DocumentPosition(range.EndPosition, false);

				// For a plain text range that ends at the start of a paragraph, the end is stepped
				// back so that the following paragraph is not counted.
				if (DocumentPosition.IsAtParagraphStart(end) && start != end && (range.RangeType == SelectionRangeType.Text && range.SelectedElement == null))
				{
					end.MoveToPrevious();
				}

				Paragraph startParagraph = start.GetCurrentParagraphBox().AssociatedParagraph;
				Paragraph endParagraph = end.GetCurrentParagraphBox().AssociatedParagraph;

				Paragraph iterationParagraph = startParagraph;
				while (iterationParagraph != endParagraph)
				{
					yield return iterationParagraph;

					Paragraph nextParagraph = null;
					if (iterationParagraph.NextSibling is Paragraph)
					{
						nextParagraph = (Paragraph)iterationParagraph.NextSibling;
					}
					else if (iterationParagraph.NextSibling is Table)
					{
						Table table = (Table)iterationParagraph.NextSibling;
						// Every paragraph in the table is yielded, and the last one becomes the
						// next iteration paragraph, so it is yielded again at the top of the loop.
						foreach (Paragraph tableParagraph in table.EnumerateChildrenOfType<Paragraph>())
						{
							yield return tableParagraph;
							nextParagraph = tableParagraph;
						}
					}

					// With no paragraph or table as the next sibling, the position is moved past
					// this paragraph's end to find the next paragraph in document order.
					if (nextParagraph == null)
					{
						start.MoveToEndOfDocumentElement(iterationParagraph);
						start.MoveToNext();
						nextParagraph = start.GetCurrentParagraphBox().AssociatedParagraph;
					}

					iterationParagraph = nextParagraph;
				}

				yield return endParagraph;
			}
		}

		/// <summary>
		/// Yields, range by range, the markers of type T whose layout boxes fall in the range, with
		/// the same end-box rule as GetSelectedBoxesInRange.
		/// </summary>
		public IEnumerable<T> GetAnnotationMarkersOfType<T>()
			where T : AnnotationMarkerBase
		{
			foreach (SelectionRange range in this.ranges)
			{
				foreach (T innerRangeStart in GetSelectedAnnotationsInRange<T>(range))
				{
					yield return innerRangeStart;
				}
			}
		}

		public bool ContainsAnnotationMarkersOfType<T>()
			where T : AnnotationMarkerBase
		{
			return this.GetAnnotationMarkersOfType<T>().Any();
		}

		/// <summary>
		/// Gets the single <see cref="Inline"/> which is selected or null if there are no selected inlines or more than one inline 
		/// or if user has selected more than a single inline.
		/// </summary>
		public Inline GetSelectedSingleInline()
		{
			bool containsSingleInline = false;
			Inline inline = null;
			// Requires exactly one range. A copy of the start is moved to the next inline, and if
			// that equals the range end under DocumentPosition's == operator, the range covers
			// exactly one inline. Example: a range from the start of an image to just after it.
			if (this.Ranges.Count == 1)
			{
				DocumentPosition anotherPositionInTheSameInline = new DocumentPosition(this.Ranges.First.StartPosition);
				anotherPositionInTheSameInline.MoveToNextInline();
				containsSingleInline = anotherPositionInTheSameInline == this.Ranges.First.EndPosition;
				inline = this.Ranges.First.StartPosition.GetCurrentInline();
			}

			return containsSingleInline ? inline : null;
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		public override string ToString()
		{
			// Includes list item strings, because the parameterless GetSelectedText passes true.
			return this.GetSelectedText();
		}

		internal bool IsWholeParagraphSelected(Paragraph paragraph)
		{
			foreach (SelectionRange range in this.Ranges)
			{
				// Copies of the range positions are moved to the paragraph's start and end. The
				// paragraph counts as wholly selected if some range spans both.
				DocumentPosition start = new DocumentPosition(range.StartPosition);
				DocumentPosition end = new DocumentPosition(range.EndPosition);
				start.MoveToStartOfDocumentElement(paragraph);
				end.MoveToEndOfDocumentElement(paragraph);

				if (start >= range.StartPosition && end <= range.EndPosition)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the first hyperlink start marker in the range and writes its HyperlinkInfo to
		/// info. If there is none, it returns null and leaves info unchanged.
		/// </summary>
		internal static AnnotationRangeStart GetSelectedHyperlink(SelectionRange selectionRange, ref HyperlinkInfo info)
		{
			HyperlinkRangeStart hyperlink =
				DocumentSelection.GetSelectedAnnotationsInRange<HyperlinkRangeStart>(selectionRange).FirstOrDefault();
			if (hyperlink != null)
			{
				info = hyperlink.HyperlinkInfo;
				return hyperlink;
			}

			return null;
		}

		/// <summary>
		/// Filters annotation marker boxes by marker type and the optional predicate, then returns
		/// the markers themselves.
		/// </summary>
		internal static IEnumerable<T> GetSelectedAnnotationsInRange<T>(SelectionRange selectionRange, Predicate<T> filter = null) where T : AnnotationMarkerBase
		{
			return
				GetSelectedBoxesInRange<AnnotationMarkerLayoutBox>(selectionRange, x => x.AssociatedAnnotationMarker is T && (filter == null || filter((T)x.AssociatedAnnotationMarker))).Select(
					x => (T)x.AssociatedAnnotationMarker);
		}

		/// <summary>
		/// Goes through the counter instead of calling OnSelectionChanging directly, so Suspend and
		/// Resume calls decide when the handlers run.
		/// </summary>
		private void CallOnSelectionChanging()
		{
			this.selectionEventsCounter.InvokeChanging();
		}

		private void CallOnSelectionChanged()
		{
			this.selectionEventsCounter.InvokeChanged();
		}

		/// <summary>
		/// Raises SelectionChanging with EventArgs.Empty when at least one handler is attached.
		/// </summary>
		protected virtual void OnSelectionChanging()
		{
			if (this.SelectionChanging != null)
			{
				this.SelectionChanging(this, EventArgs.Empty);
			}
		}

		protected virtual void OnSelectionChanged()
		{
			// The caches are reset before handlers run, so a handler that queries
			// ContainsReadOnlyRanges and the other flags sees values for the new selection. An
			// override that skips this base call leaves stale caches.
			this.InvalidateCaches();

			if (this.SelectionChanged != null)
			{
				this.SelectionChanged(this, EventArgs.Empty);
			}
		}
	}
}
