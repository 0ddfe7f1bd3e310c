/*
 * Implements editing and notification members of the document. Deletion works directly on layout
 * boxes. DeleteRangeInternal orders the two positions and removes every whole paragraph between
 * them through DeleteParagraphsInRangeInternal. It then clears what is left through
 * DeleteInlinesInRangeInternal, which calls DeleteInternal once per remaining character.
 * DeleteInternal merges paragraphs, sections and same-styled spans that become adjacent. The rest
 * of the file registers custom list styles, lists selected sections and raises presentation,
 * content and command events, recording undoable commands in the history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model
{
	public partial class RadDocument
	{
		/// <summary>
		/// Deletes one symbol next to documentPosition: the one before it when deletePrevious is
		/// true, otherwise the one after it. nextPosition is a copy that ends up on the symbol to
		/// remove. For a backward delete the copy steps back; for a forward delete the caller's
		/// position steps forward while the copy stays put.
		/// </summary>
		private void DeleteInternal(DocumentPosition documentPosition, bool deletePrevious)
		{
			DocumentPosition nextPosition = new DocumentPosition(documentPosition);
			if (deletePrevious)
			{
				if (!nextPosition.MoveToPrevious())
				{
					return;
				}

				// A backward delete stops at a cell start, or when the previous symbol sits on a
				// different tree level, so content never crosses into another structural level.
				if (DocumentPosition.IsAtCellStart(documentPosition) || nextPosition.GetCurrentInlineBox().TreeLevel != documentPosition.GetCurrentInlineBox().TreeLevel)
				{
					return;
				}
			}
			else
			{
				if (DocumentPosition.IsAtCellEnd(documentPosition))
				{
					return;
				}

				documentPosition.MoveToNext();
			}

			// The document's layout containers are merged, starting from the first child box,
			// before any box is removed; DeleteRangeInternal does the same before deleting a
			// range.
			this.DocumentLayoutBox.DocumentCollection.MergeContainers(this.DocumentLayoutBox.ChildLayoutBoxes.First);

			// The neighbours are captured before the box is removed, so they can be joined
			// afterwards.
			InlineLayoutBox box = nextPosition.GetCurrentInlineBox();
			SpanLayoutBox leftSpanBox = nextPosition.GetPreviousInlineBox() as SpanLayoutBox;
			SpanLayoutBox rightSpanBox = nextPosition.GetNextInlineBox() as SpanLayoutBox;

			if (box.IsFormattingSymbol)
			{
				FormattingSymbolLayoutBox symbolLayoutBox = (FormattingSymbolLayoutBox)box;

				if (symbolLayoutBox.FormattingSymbol == FormattingSymbols.Enter)
				{
					ParagraphLayoutBox paragraphBox = (ParagraphLayoutBox)box.GetParent();
					// Deleting the Enter that closes a paragraph joins that paragraph with the
					// next paragraph in document order.
					if (box.IsLastChild)
					{
						ParagraphLayoutBox nextStructuralParagraphElement = (ParagraphLayoutBox)paragraphBox.GetNextSiblingForDocumentElement(null);
						if (nextStructuralParagraphElement != null)
						{
							// The first paragraph box survives, but its paragraph-mark formatting
							// is replaced by the second paragraph's.
							this.CopyParagraphSymbolPropetiesFromSecondToFirstParagraph(paragraphBox.AssociatedParagraph, nextStructuralParagraphElement.AssociatedParagraph);

							// When both paragraphs share a parent element they merge directly;
							// when they belong to different sections, DeleteSection also merges
							// the sections.
							if (paragraphBox.Parent.AssociatedDocumentElement == nextStructuralParagraphElement.Parent.AssociatedDocumentElement)
							{
								box.DocumentCollection.MergeTwoLayoutBoxes(paragraphBox, nextStructuralParagraphElement, true);
							}
							else
							{
								DeleteSection(paragraphBox, nextStructuralParagraphElement);
							}
						}
						else
						{
							// With no following paragraph, the mark is removed only when the box
							// just before it is also an Enter. In that case the whole trailing
							// paragraph box is removed and the position steps back; otherwise
							// nothing changes.
							FormattingSymbolLayoutBox prevStructuralParagraphElement = box.GetPreviousSiblingForDocumentElement(null) as FormattingSymbolLayoutBox;
							if (prevStructuralParagraphElement != null && prevStructuralParagraphElement.FormattingSymbol == FormattingSymbols.Enter)
							{
								documentPosition.MoveToPrevious();
								box.Remove();
								paragraphBox.DocumentCollection.RemoveChild(paragraphBox);
							}
							return;
						}
					}
				}
			}

			//if this is not a span, we are removing a whole InlineLayoutBox
			if (!(box is SpanLayoutBox) || box.Text.Length == 1)
			{
				// Non-span boxes and one-character spans are removed as a whole. This includes a
				// paragraph mark after its paragraphs were merged above.
				box.Remove();

				if (leftSpanBox != null && rightSpanBox != null)
				{
					// Both neighbours now sit next to different text, so their spell-check results
					// are cleared.
					leftSpanBox.SpellCheckResult = null;
					rightSpanBox.SpellCheckResult = null;
					// Neighbouring text spans with the same style are joined into the left box.
					// For example, "ab" and "cd" around a removed image become "abcd".
					if (!leftSpanBox.IsFormattingSymbol && !rightSpanBox.IsFormattingSymbol && ((Span)leftSpanBox.AssociatedDocumentElement).HasSameStyle((Span)rightSpanBox.AssociatedDocumentElement, true, false))
					{
						// Update can replace the left box, so it is looked up again afterwards,
						// through its former previous sibling or through the span's first layout
						// box.
						LayoutBox previousSibling = leftSpanBox.GetPreviousSibling();
						leftSpanBox.Update(leftSpanBox.Text + rightSpanBox.Text);

						if (previousSibling != null)
						{
							leftSpanBox = (SpanLayoutBox)previousSibling.GetNextSibling();
						}
						else
						{
							leftSpanBox = (SpanLayoutBox)leftSpanBox.AssociatedSpan.FirstLayoutBox;
						}
						rightSpanBox.Remove();
					}
					// Further same-style merging runs unless the left box is a paragraph mark.
					if (!leftSpanBox.IsFormattingSymbol || ((FormattingSymbolLayoutBox)leftSpanBox).FormattingSymbol != FormattingSymbols.Enter)
					{
						this.MergeSpansWithSameStyle(leftSpanBox);
					}
				}
				else
				{
					if (leftSpanBox != null)
					{
						leftSpanBox.SpellCheckResult = null;
					}
					
					if (rightSpanBox != null)
					{
						rightSpanBox.SpellCheckResult = null;
					}
				}
			}
			else
			{
				// A multi-character span loses a single character at the copy's offset. For
				// example, "abc" at offset 1 becomes "ac".
				SpanLayoutBox spanBox = (SpanLayoutBox)box;
				// The caller's position is anchored to the next formatting symbol while the text
				// is replaced and spans are merged, so it stays valid. It is anchored again after
				// Update because the span may have changed.
				documentPosition.AnchorToNextFormattingSymbol();
				string newText = spanBox.Text.Remove(nextPosition.GetCurrentPositionInSpan(), 1);
				
				spanBox.Update(newText);
				documentPosition.RemoveAnchorFromNextFormattingSymbol();
				documentPosition.AnchorToNextFormattingSymbol();
				this.MergeSpansWithSameStyle(spanBox);
				
				documentPosition.RemoveAnchorFromNextFormattingSymbol();
			}
		}

		/// <summary>
		/// Moves the first section's content into the second section. The first section's layout
		/// boxes and their children's elements are re-pointed to the second section. The section
		/// boxes are then merged, then the two paragraph boxes. Finally the second section takes
		/// over the first layout box and the first section drops its association.
		/// </summary>
		private static void DeleteSection(ParagraphLayoutBox firstParagraph, ParagraphLayoutBox secondParagraph)
		{
			DocumentStructureCollection collection = firstParagraph.DocumentCollection;
			Section firstSection = firstParagraph.Parent.AssociatedDocumentElement as Section;
			Section secondSection = secondParagraph.Parent.AssociatedDocumentElement as Section;

			foreach (LayoutBox item in firstSection.GetAssociatedLayoutBoxes())
			{
				item.AssociatedDocumentElement = secondSection;

				foreach (LayoutBox child in item.Children)
				{
					child.AssociatedDocumentElement.Parent = secondSection;
				}
			}

			collection.MergeTwoLayoutBoxes(firstParagraph.Parent, secondParagraph.Parent, true);
			collection.MergeTwoLayoutBoxes(firstParagraph, secondParagraph, true);

			secondSection.FirstLayoutBox = firstSection.FirstLayoutBox;
			firstSection.UnassociateFromFirstLayoutBoxIfNecessary();
		}

		/// <summary>
		/// Removes whole paragraphs from fromPosition up to, but not including, toPosition's
		/// paragraph; partial paragraphs are left for inline deletion.
		/// </summary>
		private void DeleteParagraphsInRangeInternal(DocumentPosition fromPosition, DocumentPosition toPosition)
		{
			ParagraphLayoutBox fromPositionParagraph = fromPosition.GetCurrentParagraphBox();
			ParagraphLayoutBox toPositionParagraph = toPosition.GetCurrentParagraphBox();

			bool deleteParagraphAfterDeletionProcess = false;
			// A range that starts at a paragraph start deletes that paragraph too. Otherwise an
			// unsubscribed copy moves to the start of the following paragraph, so later edits
			// don't shift it and the caller's position is untouched.
			if (DocumentPosition.IsAtParagraphStart(fromPosition) && fromPositionParagraph != toPositionParagraph)
			{
				deleteParagraphAfterDeletionProcess = true;
			}
			else
			{
				fromPosition = new DocumentPosition(fromPosition);
				fromPosition.UnsubscribeFromDocumentChangeEvents();

				fromPosition.MoveToEndOfDocumentElement(fromPositionParagraph.AssociatedParagraph);
				fromPosition.MoveToNext();
				fromPositionParagraph = fromPosition.GetCurrentParagraphBox();
			}

			// If that step passes toPosition, no whole paragraph lies in the range.
			if (fromPosition > toPosition)
			{
				return;
			}

			while (fromPositionParagraph != null && fromPositionParagraph != toPositionParagraph)
			{
				ParagraphLayoutBox currentFromPositionParagraph = fromPositionParagraph;
				// The next paragraph is read before the current one is removed.
				fromPositionParagraph = (ParagraphLayoutBox)fromPositionParagraph.GetNextSiblingForDocumentElementOnSameLevel(null);

				// Across a section boundary the two paragraphs are merged, which also merges the
				// sections, instead of one being removed. The loop then continues from the merged
				// box, and it becomes the target if the target was the box merged away.
				if (fromPositionParagraph != null && currentFromPositionParagraph.Parent.AssociatedDocumentElement != fromPositionParagraph.Parent.AssociatedDocumentElement)
				{
					DeleteSection(currentFromPositionParagraph, fromPositionParagraph);

					if (fromPositionParagraph == toPositionParagraph)
					{
						toPositionParagraph = currentFromPositionParagraph;
					}

					fromPositionParagraph = currentFromPositionParagraph;
				}
				else
				{
					// The paragraph's box is removed, its layout invalidated and its element
					// finalized.
					currentFromPositionParagraph.DocumentCollection.RemoveChild(currentFromPositionParagraph);
					currentFromPositionParagraph.InvalidateLayoutAfterEdit();
					currentFromPositionParagraph.AssociatedDocumentElement.FinalizeRemoval();
				}
			}

			// fromPosition is still the caller's object here, so the caller's start ends at the
			// first position of the target paragraph.
			if (deleteParagraphAfterDeletionProcess)
			{
				fromPosition.MoveToPosition(toPosition);
				fromPosition.MoveToFirstPositionInParagraph();
			}
		}

		/// <summary>
		/// Deletes the content between the range's two positions; the caret ends up at the start of
		/// the deleted span.
		/// </summary>
		private void DeleteRangeInternal(SelectionRange range)
		{
			DocumentPosition startPosition = range.StartPosition;
			DocumentPosition endPosition = range.EndPosition;

			if (startPosition == endPosition)
			{
				return;
			}

			if (startPosition.GetCurrentParagraphBox() == endPosition.GetCurrentParagraphBox())
			{
				// When both positions are in one paragraph, that paragraph's child indexes are
				// refreshed before the positions are compared.
				startPosition.GetCurrentParagraphBox().AssociatedParagraph.UpdateChildIndexes();
			}

			if (startPosition > endPosition)
			{
				// After the swap, startPosition never follows endPosition.
				TelerikUtils.Swap(ref startPosition, ref endPosition);
			}

			// Working copies are used and disposed when done. They start unsubscribed and are
			// subscribed only after whole paragraphs are gone, so from then on they follow the
			// inline edits.
			using (startPosition = new DocumentPosition(startPosition, false))
			using (endPosition = new DocumentPosition(endPosition, false))
			{
				this.DocumentLayoutBox.DocumentCollection.MergeContainers(this.DocumentLayoutBox.ChildLayoutBoxes.First);

				this.DeleteParagraphsInRangeInternal(startPosition, endPosition);
				startPosition.SubscribeToDocumentChangeEvents();
				endPosition.SubscribeToDocumentChangeEvents();
				// Paragraph deletion may already have brought the two positions together.
				if (startPosition != endPosition)
				{
					this.DeleteInlinesInRangeInternal(startPosition, endPosition);
				}

				// The caret goes onto the end box at the start position's offset.
				this.caretPosition.MoveToInline(endPosition.GetCurrentInlineBox(), startPosition.GetCurrentPositionInSpan(), null);
			}
		}

		/// <summary>
		/// Deletes the inlines between two positions, which lie in the same paragraph or in
		/// paragraphs about to merge.
		/// </summary>
		private void DeleteInlinesInRangeInternal(DocumentPosition fromPosition, DocumentPosition toPosition)
		{
			InlineLayoutBox currPos = fromPosition.GetCurrentInlineBox();
			InlineLayoutBox endPos = toPosition.GetCurrentInlineBox();

			this.CaretPosition.MoveToInline(currPos, fromPosition.GetCurrentPositionInSpan());

			// When the positions are in different boxes, near-zero-size space symbols are inserted
			// right after the start box and right before the end box. Every inline between these
			// markers is removed, then the markers themselves.
			int symbolsToDelete = 0;
			if (currPos != endPos)
			{
				SpanLayoutBox spaceBox = new FormattingSymbolLayoutBox(new Span() { FontSize = 0.0001 }, currPos.DocumentCollection, FormattingSymbols.Space);
				endPos.DocumentCollection.AddLeafSiblingAfter(currPos, spaceBox);

				if (currPos is SpanLayoutBox)
				{
					// Each marker takes the element of the box it stands next to when that box is
					// a span.
					spaceBox.AssociatedDocumentElement = currPos.AssociatedDocumentElement;
				}

				SpanLayoutBox trickySpaceBox = new FormattingSymbolLayoutBox(new Span() { FontSize = 0.0001 }, currPos.DocumentCollection, FormattingSymbols.Space);

				endPos.DocumentCollection.AddLeafSiblingBefore(endPos, trickySpaceBox);
				if (endPos is SpanLayoutBox)
				{
					trickySpaceBox.AssociatedDocumentElement = endPos.AssociatedDocumentElement;
				}

				InlineLayoutBox next = (InlineLayoutBox)spaceBox.GetNextSiblingForDocumentElement(null);
				DocumentPosition pos = new DocumentPosition(fromPosition);
				while (next != trickySpaceBox)
				{
					InlineLayoutBox current = next;
					next = (InlineLayoutBox)next.GetNextSiblingForDocumentElement(null);
					// A paragraph mark is deleted through DeleteInternal so the paragraphs merge;
					// any other inline is removed directly after pos moves past it.
					if (current.IsFormattingSymbol && ((FormattingSymbolLayoutBox)current).FormattingSymbol == FormattingSymbols.Enter)
					{
						pos.MoveToInline(current, 0, true);
						this.DeleteInternal(pos, false);
					}
					else
					{
						pos.MoveToInline(next, 0, true);
						current.Remove();
					}
				}

				spaceBox.Remove();
				trickySpaceBox.Remove();

				// The start box's text from the start offset, plus the end box's text before the
				// end offset, is left to delete character by character. For example, "hello" from
				// offset 2 and "world" up to offset 3 gives 3 + 5 - 2 = 6.
				symbolsToDelete = toPosition.GetCurrentPositionInSpan() + currPos.Text.Length - fromPosition.GetCurrentPositionInSpan();
			}
			else
			{
				symbolsToDelete = toPosition.GetCurrentPositionInSpan() - fromPosition.GetCurrentPositionInSpan();
			}

			// A non-span start box, such as an inline object, is removed whole after the position
			// moves past it, and its left neighbour is merged with same-style spans.
			if (!(currPos is SpanLayoutBox))
			{
				SpanLayoutBox prevStyleElementBox = currPos.GetPreviousSiblingForDocumentElement(null) as SpanLayoutBox;
				fromPosition.MoveToNext();
				currPos.Remove();

				if (prevStyleElementBox != null)
				{
					this.MergeSpansWithSameStyle(prevStyleElementBox);
				}

			}

			// Each iteration deletes the single symbol after fromPosition.
			for (int i = 0; i < symbolsToDelete; ++i)
			{
				this.DeleteInternal(fromPosition, false);
			}
		}

		/// <summary>
		/// The internal sequence yields a section once per paragraph crossed, so duplicates are
		/// removed here.
		/// </summary>
		internal IEnumerable<Section> GetSelectedSections()
		{
			return this.GetSelectedSectionsInternal().Distinct();
		}

		/// <summary>
		/// Walks paragraphs from the selection start until it reaches one in the end paragraph's
		/// section. It yields the section of each paragraph passed, then the end paragraph's
		/// section.
		/// </summary>
		private IEnumerable<Section> GetSelectedSectionsInternal()
		{
			ParagraphLayoutBox paragraphBoxStart = this.Selection.StartPosition.GetCurrentParagraphBox();
			ParagraphLayoutBox paragraphBoxEnd = this.Selection.EndPosition.GetCurrentParagraphBox();

			if (paragraphBoxStart != paragraphBoxEnd)
			{
				while (paragraphBoxStart.Parent.AssociatedDocumentElement != paragraphBoxEnd.Parent.AssociatedDocumentElement)
				{
					yield return paragraphBoxStart.Parent.AssociatedDocumentElement as Section;
					paragraphBoxStart = (ParagraphLayoutBox)paragraphBoxStart.GetNextSiblingForDocumentElementOnSameLevel();
				}
			}
			yield return paragraphBoxEnd.Parent.AssociatedDocumentElement as Section;
		}

		public void EnsureDocumentMeasuredAndArranged()
		{
			// The measuring flag stops re-entrant layout while a measure is already under way.
			if (this.measuring)
			{
				//don't enter a loop
				return;
			}

			// Layout runs in the default size only when layout boxes have not yet been built from
			// content.
			bool isRadDocumentLayedOut = this.documentLayoutBox.AreLayoutBoxesCreatedFromContent;
			if (!isRadDocumentLayedOut)
			{
				this.MeasureAndArrangeInDefaultSize();
			}
		}

		/// <summary>
		/// Registers two list styles under the stripped link: one that only refers to the link by
		/// NumStyleLink, and the given style itself. A numbering style is added that shows the
		/// original link name and points at a new document list built from the given style. The
		/// referring style is returned, not the given one.
		/// </summary>
		public ListStyle AddCustomListStyle(ListStyle listStyle)
		{
			string originalStyleLink = listStyle.StyleLink;
			string correctedStyleLink = TelerikUtils.StripString(originalStyleLink);

			ListStyle correctedListStyle = new ListStyle();
			correctedListStyle.NumStyleLink = correctedStyleLink;
			this.ListManager.RegisterListStyleIfNecessary(correctedListStyle);

			listStyle.StyleLink = correctedStyleLink;
			this.ListManager.RegisterListStyleIfNecessary(listStyle);
			DocumentList documentList = new DocumentList(listStyle, this);
			StyleDefinition newStyle = new StyleDefinition(correctedStyleLink, StyleType.Numbering);
			newStyle.DisplayName = originalStyleLink;
			newStyle.IsCustom = true;
			newStyle.UIPriority = 34;
			newStyle.ParagraphProperties.ListId = documentList.ID;
			this.StyleRepository.Add(newStyle);

			return correctedListStyle;
		}

		private void CopyParagraphSymbolPropetiesFromSecondToFirstParagraph(Paragraph firstParagraph, Paragraph secondParagraph)
		{
			ParagraphProperties firstParagraphProperties = firstParagraph.ParagraphProperties;
			SpanProperties secondParagraphSymbolProperties = secondParagraph.ParagraphProperties.ParagraphSymbolProperties;

			// The first paragraph's mark properties are cleared first, so none of its own values
			// remain after the copy.
			firstParagraphProperties.ParagraphSymbolProperties.ClearProperties();
			firstParagraph.ParagraphProperties.CopyParagraphSymbolProperties(secondParagraphSymbolProperties);
		}

		/// <summary>
		/// Handlers of the current-user request supply the author; without a user the Author stays
		/// unset.
		/// </summary>
		internal RevisionInfo CreateRevisionInfo()
		{
			RequestCurrentUserInfoEventArgs eventArgs = new RequestCurrentUserInfoEventArgs();
			this.OnRequestCurrentUserInfo(eventArgs);

			RevisionInfo result = new RevisionInfo();
			if (eventArgs.CurrentUser != null)
			{
				result.Author = eventArgs.CurrentUser.RealName;
			}

			return result;
		}

		internal void CloneStylesFrom(RadDocument radDocument)
		{
			this.StyleRepository.CloneStylesFrom(radDocument.StyleRepository);
		}

		internal void CloneDocumentListsFrom(RadDocument radDocument)
		{
			DocumentList.CopyExactLists(radDocument, this);
		}

		protected internal override void OnStyleChanged()
		{
			base.OnStyleChanged();
			// Any style assigned to the document itself is renamed to the default document style
			// display name.
			if (this.Style != null)
			{
				this.Style.DisplayName = RadDocumentDefaultStyles.DefaultDocumentStyleDisplayName;
			}
		}

		/// <summary>
		/// Occurs when variable is about to be evaluated.
		/// </summary>
		public event EventHandler<DocumentVariableEvaluatingEventArgs> DocumentVariableEvaluating;

		internal virtual void OnDocumentVariableEvaluating(DocumentVariableEvaluatingEventArgs eventArgs)
		{
			if (this.DocumentVariableEvaluating != null)
			{
				this.DocumentVariableEvaluating(this, eventArgs);
			}
		}

		/// <summary>
		/// Occurs when the document is about to change.
		/// </summary>
		public event EventHandler PresentationChanging;

		/// <summary>
		/// Raises the <see cref="E:PresentationChanging"/> event.
		/// </summary>
		protected virtual void OnPresentationChanging()
		{
			if (this.PresentationChanging != null)
			{
				this.PresentationChanging(this, EventArgs.Empty);
			}
		}
		/// <summary>
		/// Occurs when the presentation has changed.
		/// </summary>
		public event EventHandler<PresentationChangedEventArgs> PresentationChanged;

		/// <summary>
		/// Raises the <see cref="E:PresentationChanged"/> event.
		/// </summary>
		/// <param name="e">The <see cref="PresentationChangedEventArgs"/> instance containing the event data.</param>
		protected virtual void OnPresentationChanged(PresentationChangedEventArgs e)
		{
			if (this.PresentationChanged != null)
			{
				this.PresentationChanged(this, e);
			}
		}

		/// <summary>
		/// Occurs when the document state has been changed.
		/// </summary>
		private event EventHandler documentContentChanged;

		/// <summary>
		/// Occurs when the document state has been changed.
		/// </summary>
		public event EventHandler DocumentContentChanged
		{
			// The content-changed executor is set up on the first subscription; until then
			// CallOnDocumentContentChanged does nothing.
			add 
			{
				this.EnsureContentChangedExecutorInitialized();
				this.documentContentChanged += value;
			}
			remove
			{
				this.documentContentChanged -= value;
			}
		}

		/// <summary>
		/// Raises the <see cref="E:DocumentContentChanged"/> event.
		/// </summary>
		protected virtual void OnDocumentContentChanged()
		{
			if (this.documentContentChanged != null)
			{
				this.documentContentChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Invokes immediately the <see cref="OnDocumentContentChanged"/> method.
		/// </summary>
		protected void CallOnDocumentContentChanged()
		{
			// Content-change notifications are suppressed while this document or its main document
			// is initializing, and otherwise go through the executor.
			if (this.isInitializing || (this.MainDocument != null && this.MainDocument.isInitializing))
			{
				return;
			}

			if (this.contentChangedExecutor != null)
			{
				this.contentChangedExecutor.Execute();
			}
		}

		/// <summary>
		/// Occurs when the document has been arranged.
		/// </summary>
		public event EventHandler DocumentArranged;

		/// <summary>
		/// Raises the <see cref="E:DocumentArranged"/> event.
		/// </summary>
		protected virtual void OnDocumentArranged()
		{
			if (this.DocumentArranged != null)
			{
				this.DocumentArranged(this, EventArgs.Empty);
			}
		}

		internal void CallOnDocumentArranged()
		{
			this.OnDocumentArranged();
		}

		internal void RaisePresentationChanged(bool isUserInitiated = true)
		{
			this.OnPresentationChanged(new PresentationChangedEventArgs(isUserInitiated));
		}

		internal void RaisePresentationAndContentChange(bool isUserInitiated = true)
		{
			// Presentation change is raised first, then the content change.
			this.OnPresentationChanged(new PresentationChangedEventArgs(isUserInitiated));
			this.CallOnDocumentContentChanged();
		}

		public event EventHandler LayoutModeChanged;

		protected virtual void OnLayoutModeChanged()
		{
			if (this.LayoutModeChanged != null)
			{
				this.LayoutModeChanged(this, EventArgs.Empty);
			}
		}

		internal event EventHandler<DocumentCommandExecutingEventArgs> CommandExecuting;

		internal void OnCommandExecuting(DocumentCommandExecutingEventArgs args)
		{
			EventHandler<DocumentCommandExecutingEventArgs> commandExecuting = this.CommandExecuting;
			if (commandExecuting != null)
			{
				// Handlers run one at a time, and the first one that sets Cancel stops the rest
				// from running.
				Delegate[] invocationList = commandExecuting.GetInvocationList();
				foreach (Delegate ev in invocationList)
				{
					((EventHandler<DocumentCommandExecutingEventArgs>)ev)(this, args);
					if (args.Cancel)
					{
						return;
					}
				}
			}
		}

		internal event EventHandler<DocumentCommandExecutedEventArgs> CommandExecuted;

		internal void OnCommandExecuted(DocumentCommandExecutedEventArgs args)
		{
			// An undoable command is recorded in the history before Executed handlers run, unless
			// history is disabled or the command runs as part of undo.
			if (this.History.IsEnabled && !args.IsInUndo)
			{
				IUndoableDocumentCommand undoableCommand = args.Command as IUndoableDocumentCommand;
				if (undoableCommand != null)
				{
					this.history.RecordDocumentChange(new DocumentChange(undoableCommand, args.CommandContext));
				}
			}

			if (this.CommandExecuted != null)
			{
				this.CommandExecuted(this, args);
			}
		}

		internal event EventHandler<DocumentCommandErrorEventArgs> CommandError;

		internal void OnCommandError(DocumentCommandErrorEventArgs args)
		{
			if (this.CommandError != null)
			{
				this.CommandError(this, args);
			}
		}
    }
}
