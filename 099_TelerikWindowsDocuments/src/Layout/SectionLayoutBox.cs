/*
 * Lays out one section of a rich-text document as a stack of block children, producing one box per
 * page in paged mode and one tall box in flow mode. MeasureOverride repeats
 * MeasureOverrideInternal until the shared measure context reports completion. A pass may stop
 * early to merge boxes, balance columns or handle floating blocks, and the pass is then run again.
 * Content that overflows, hits a page break or fills every column is moved into a new fragment,
 * which becomes the next box. A section that begins after a continuous break becomes a "slice" on
 * the same page as the box before it, and page number, margins and footnotes are resolved through
 * the first non-slice box. ArrangeOverride reuses the column end positions recorded by the last
 * measure, so a box must be measured before it is arranged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Layout
{
	public class SectionLayoutBox : LayoutBox, IBlockContainerLayoutBox
	{
		/// <summary>
		/// Headers and footers are measured against this fraction of the page height, about 0.435.
		/// On a page 1056 units tall that is about 459, minus the header top margin or the footer
		/// bottom margin.
		/// </summary>
		internal static readonly float HeaderFooterMaxHeightRatio = (float)(10.0 / 23.0);
		/// <summary>
		/// Gap placed before the first endnote and added to EndnotesStartY. It is also part of the
		/// reduced height limit used while the section layout is recalculated.
		/// </summary>
		internal static readonly float NotesOffset = 10f;
		/// <summary>
		/// During arrange, a child moves to the next column once y comes within this many units of
		/// the end Y recorded for the current column.
		/// </summary>
		private const float ColumnChangingTolerance = 1f;

		/// <summary>
		/// Shared with layoutHelper and cleared at the start of every MeasureOverride. It holds the
		/// notes, floating-block state and completion flags of the current measure.
		/// </summary>
		private readonly SectionLayoutBoxMeasureContext measureContext;
		private readonly BlockContainerLayoutHelper layoutHelper;
		private readonly SectionColumnsCalculator columnsCalculator;

		/// <summary>
		/// True from the start of each measure pass until the first child has been measured. It
		/// lets CanGrowVerticallyOverride return null, rather than false, for a first child that
		/// alone exceeds the page height.
		/// </summary>
		private bool isFirstChildMeasure = false;
		/// <summary>
		/// Set by CalculateAvailableHeight while recalculating. Each column switch adds to it the
		/// height the finished column left unused, and CanGrowVerticallyOverride then uses it as
		/// the height limit.
		/// </summary>
		private float lastCalculatedAvailableHeight = 0;

		/// <summary>
		/// Index of the column being filled in measure, or being placed in arrange. Clear resets it
		/// to 0 at every measure pass, and ArrangeOverride resets it too.
		/// </summary>
		private int currentColumnIndex = 0;
		/// <summary>
		/// Maps each column index to the currentY reached when that column ended. The values
		/// include the bottom-margin reserve. ArrangeOverride reads them to decide where a column
		/// switch happens.
		/// </summary>
		private readonly Dictionary<int, float> columnIndexesToCurrentY;
		/// <summary>
		/// The child being measured, read by ShouldInterruptCreateNewFragment to see whether it is
		/// pending removal. It is set to null after the child loop.
		/// </summary>
		private LayoutBox currentMeasuredBox;
		private bool isSlice;

		internal override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

		public Section AssociatedSection
		{
			get
			{
				return (Section)this.AssociatedDocumentElement;
			}
		}

		public SectionLayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection, bool shouldFragmentize)
			: base(associatedDocumentElement, collection, shouldFragmentize)
		{
			this.Alignment = ContentAlignment.TopLeft;
			this.TreeLevel = 1;
			this.measureContext = new SectionLayoutBoxMeasureContext(this);
			this.measureContext.Clear();
			this.layoutHelper = new BlockContainerLayoutHelper(this, this.measureContext);
			this.columnsCalculator = new SectionColumnsCalculator(this);
			this.columnIndexesToCurrentY = new Dictionary<int, float>();
		}

		public SectionLayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection)
			: this(associatedDocumentElement, collection, false)
		{

		}

		public override LayoutElement CreateLayoutElement()
		{
			return new SectionLayoutBox(this.AssociatedDocumentElement, this.DocumentCollection, true);
		}

		/// <summary>
		/// Gets a value indicating whether this layout element has visual representation.
		/// </summary>
		public override bool HasVisualRepresentation
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance can create layout boxes from content.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance can create layout boxes from content; otherwise, <c>false</c>.
		/// </value>
		protected override bool CanCreateLayoutBoxesFromContent
		{
			get
			{
				return true;
			}
		}

		public override bool IsTopContainer
		{
			get
			{
				return true;
			}
		}

		internal float SliceGrowHeight { get; set; }

		internal bool IsNextContinuousSection { get; private set; }

		internal bool IsSlice
		{
			get
			{
				// Reads as true only when the section was entered through a continuous break.
				// Setting it on any other section has no effect on what it reports.
				return this.isSlice && this.AssociatedSection.PreviousSectionBreakType == SectionBreakType.Continuous;
			}
			set
			{
				this.isSlice = value;
			}
		}

		internal float FootnotesStartBottomOffset
		{
			get
			{
				return this.measureContext.FootnotesStartY;
			}
			set
			{
				this.measureContext.FootnotesStartY = value;
			}
		}

		internal override bool ShouldInterruptCreateNewFragment
		{
			get
			{
				// When the measure ended on a page break, or a split is forced, the base decision
				// applies unchanged. Only column mode changes the result.
				if (!this.measureContext.EndsWithPageBreak)
				{
					if (this.measureContext.ShouldSplit)
					{
						return base.ShouldInterruptCreateNewFragment;
					}

					bool shouldRenderColumnsLayout = this.ShouldRenderColumnsLayout();
					if (shouldRenderColumnsLayout)
					{
						// In the last column, for example index 2 of 3, the result is true only
						// while currentY is below the page height and the current box is not
						// pending removal. In earlier columns the result is always true.
						if (this.currentColumnIndex == this.AssociatedSection.Columns.ActualCount - 1)
						{
							bool exceedsLayoutSpace = this.currentY >= this.AssociatedSection.ActualPageSize.Height || this.currentMeasuredBox.PendingRemove;
							return !exceedsLayoutSpace;
						}

						return this.currentColumnIndex < this.AssociatedSection.Columns.ActualCount;
					}
				}

				return base.ShouldInterruptCreateNewFragment;
			}
		}

		internal SectionColumnsCalculator ColumnsCalculator
		{
			get
			{
				return this.columnsCalculator;
			}
		}

		private SectionColumn CurrentSectionColumn
		{
			get
			{
				return this.columnsCalculator.GetColumn(this.currentColumnIndex);
			}
		}

		/// <summary>
		/// Set on the next box when an endnote did not fit on this box. It stops the trailing empty
		/// paragraph from being added, and it lets the first endnote be placed even when the height
		/// check fails.
		/// </summary>
		private bool ShouldBeEmpty { get; set; } = false;

		/// <summary>
		/// The page number to which this section belongs.
		/// </summary>
		public int PageNumber
		{
			get
			{
				// A slice shares its page with the boxes before it, so it reports the page number
				// of its head box.
				if (this.IsSlice && !this.IsRemoved)
				{
					SectionLayoutBox sectionSlicesHeadBox = this.GetSectionSlicesHeadBox();
					return sectionSlicesHeadBox.PageNumber;
				}

				// Without an associated section the page number is simply the box's position among
				// its siblings.
				int pageNumber = this.ChildIndex;
				Section associatedSection = this.AssociatedSection;
				if (associatedSection != null)
				{
					int startPageIndex = 0;
					if (!associatedSection.FirstPageNumber.HasValue)
					{
						// With no explicit first page number, numbering continues from the box
						// just before the section's first box. For example, if that box is on page
						// 4 and the first box is child 5, the offset is 4 - 5 + 1 = 0, so box 5 is
						// page 5.
						SectionLayoutBox previousSection = associatedSection.FirstLayoutBox.GetPreviousSibling() as SectionLayoutBox;
						if (previousSection != null)
						{
							SectionLayoutBox firstSectionBox = (SectionLayoutBox)associatedSection.FirstLayoutBox;

							int firstLayoutBoxChildIndex = firstSectionBox.ChildIndex;
							if (firstSectionBox.IsSlice)
							{
								// A first box that is a slice shares page 4 in that example. The
								// offset becomes 4 - 6 + 1 = -1, so child 5 maps to page 4.
								firstLayoutBoxChildIndex = firstSectionBox.ChildIndex + 1;
							}

							startPageIndex = (previousSection.PageNumber - firstLayoutBoxChildIndex) + 1;
						}
						else
						{
							// The first section of the document starts numbering at 1, so child 0
							// is page 1.
							startPageIndex = 1;
						}
					}
					else
					{
						// An explicit first page number is pinned to the section's first box. For
						// example, FirstPageNumber 10 with a first box at child 3 gives an offset
						// of 7.
						startPageIndex = associatedSection.FirstPageNumber.Value - associatedSection.FirstLayoutBox.ChildIndex;
					}

					pageNumber = this.ChildIndex + startPageIndex;

					// An even-page break pushes an odd number to the next even one, for example 5
					// becomes 6. An odd-page break pushes an even number to the next odd one.
					if (associatedSection.PreviousSectionBreakType == SectionBreakType.EvenPage)
					{
						pageNumber += (pageNumber % 2 == 0) ? 0 : 1;
					}
					else if (associatedSection.PreviousSectionBreakType == SectionBreakType.OddPage)
					{
						pageNumber += (pageNumber % 2 == 0) ? 1 : 0;
					}
				}

				return pageNumber;
			}
		}

		/// <summary>
		/// Gets the header footer type associated with the layout box.
		/// </summary>
		public HeaderFooterType GetHeaderFooterType()
		{
			// Header and footer lookups here and below all pass PageNumber, so the variant used
			// for first, even or odd pages follows the computed page number.
			return this.AssociatedSection.GetHeaderFooterTypeByPageNumber(this.PageNumber);
		}

		/// <summary>
		/// Gets the header that should be used for this section.
		/// </summary>
		public Header GetHeader()
		{
			return this.AssociatedSection.GetHeaderByPageNumber(this.PageNumber);
		}

		public void SetHeader(Header header)
		{
			this.AssociatedSection.SetHeaderByPageNumber(this.PageNumber, header);
		}

		/// <summary>
		/// Gets the footer that should be used for this section.
		/// </summary>
		public Footer GetFooter()
		{
			return this.AssociatedSection.GetFooterByPageNumber(this.PageNumber);
		}

		public void SetFooter(Footer footer)
		{
			this.AssociatedSection.SetFooterByPageNumber(this.PageNumber, footer);
		}

		/// <summary>
		/// Gets the header height.
		/// </summary>
		public float GetHeaderHeight()
		{
			return this.AssociatedSection.GetHeaderHeight(this.PageNumber);
		}

		/// <summary>
		/// Gets the footer height.
		/// </summary>
		public float GetFooterHeight()
		{
			return this.AssociatedSection.GetFooterHeight(this.PageNumber);
		}

		public Padding GetHeaderContentMargins()
		{
			Section section = this.AssociatedSection;
			// The bottom value is the gap between the header and the body: the top page margin
			// minus the header height, rounded and clamped at 0. For example, a margin of 96 with
			// a header of 60 gives 36, and a header of 120 gives 0.
			Padding margin = new Padding()
			{
				Left = section.ActualPageMargin.Left,
				Right = section.ActualPageMargin.Right,
				Top = section.HeaderTopMargin,
				Bottom = (int)Math.Round(Math.Max(0, section.ActualPageMargin.Top - this.GetHeaderHeight()))
			};

			return margin;
		}

		public Padding GetFooterContentMargins()
		{
			Section section = this.AssociatedSection;
			// The top value mirrors the header case: the bottom page margin minus the footer
			// height, rounded and never below 0.
			Padding margin = new Padding()
			{
				Left = section.ActualPageMargin.Left,
				Right = section.ActualPageMargin.Right,
				Bottom = section.FooterBottomMargin,
				Top = (int)Math.Round(Math.Max(0, section.ActualPageMargin.Bottom - this.GetFooterHeight()))
			};

			return margin;
		}

		protected override bool? CanGrowVerticallyOverride(float desiredHeight)
		{
			// Outside paged layout, without a root document, or while pagination is suspended, the
			// box may always grow.
			RadDocument rootDocument = this.GetRootDocument();
			if (rootDocument == null)
			{
				return true;
			}

			if (rootDocument.IsPaginationSuspended)
			{
				return true;
			}

			if (rootDocument.LayoutMode != DocumentLayoutMode.Paged)
			{
				return true;
			}

			// The requested height is increased by GetBoxDesiredGrow, by the footnotes of earlier
			// slices on the same page, and by this box's own footnotes, so that body text leaves
			// room for them.
			desiredHeight += this.GetBoxDesiredGrow();

			float footnotesHeight = this.GetPreviousFootnotesHeight();
			desiredHeight += footnotesHeight;

			desiredHeight += this.measureContext.GetFootnotesHeight();

			float availableHeight = this.AssociatedSection.ActualPageSize.Height;
			// This check uses the full page height even for slices, because it runs before the
			// slice limit replaces availableHeight. Returning null marks a first child that can
			// never fit.
			if (this.isFirstChildMeasure && desiredHeight > availableHeight)
			{
				return null;
			}

			if (this.IsSlice)
			{
				// A slice may only use the space the previous section left on the page.
				availableHeight = this.SliceGrowHeight;
			}

			// While columns are being balanced, the limit is the computed column height plus the
			// notes, the notes offset and both margins. It is capped at the normal limit.
			if (this.measureContext.RecalculatingSectionLayout)
			{
				float topFinalPageMargin = this.CalculateFinalTopPageMargin();
				float bottomFinalPageMargin = this.CalculateFinalBottomPageMargin();

				float calculatedHeight = this.lastCalculatedAvailableHeight + this.measureContext.GetFootnotesHeight() + NotesOffset + topFinalPageMargin + bottomFinalPageMargin + footnotesHeight;
				calculatedHeight = Math.Min(availableHeight, calculatedHeight);

				availableHeight = calculatedHeight;
			}

			bool result = desiredHeight <= availableHeight;

			return result;
		}

		private float GetPreviousFootnotesHeight()
		{
			// Only slices have earlier boxes on the same page. The walk goes backwards while the
			// sibling reports the same page number and adds up their footnote heights.
			float height = 0;
			if (this.IsSlice)
			{
				SectionLayoutBox box = this.GetPreviousSibling() as SectionLayoutBox;
				while (box != null && box.PageNumber == this.PageNumber)
				{
					height += box.measureContext.GetFootnotesHeight();
					box = box.GetPreviousSibling() as SectionLayoutBox;
				}
			}

			return height;
		}

		internal float CalculateFinalTopPageMargin()
		{
			// A slice starts mid-page below the previous section, so it has no top margin of its
			// own.
			if (this.IsSlice)
			{
				return 0;
			}

			Padding pageMargin = this.GetPageMarginForLayoutMode();

			var rootDocument = this.GetRootDocument();
			var layoutMode = rootDocument.LayoutMode;
			if (layoutMode != DocumentLayoutMode.Paged)
			{
				return pageMargin.Top;
			}

			Header header = this.GetHeader();
			if (!rootDocument.IsInHeaderFooterEditMode)
			{			
				bool isNullOrEmpty = header == null || header.Body == null || header.Body.IsEmpty;
				if (isNullOrEmpty)
				{
					return Math.Max(0, pageMargin.Top);
				}
			}
			
			float headerHeight = this.GetHeaderHeight();
			// Otherwise the body starts below whichever is larger, the margin or the header. For
			// example, a margin of 96 with a header of 130 gives 130.
			return Math.Max(pageMargin.Top, headerHeight);
		}

		internal float CalculateFinalBottomPageMargin()
		{
			if (this.IsSlice)
			{
				SectionLayoutBox next = (SectionLayoutBox)this.GetNextSibling();
				// When another slice follows on the same page, the page bottom belongs to that
				// later box, so this one reserves nothing.
				if (next != null && next.IsSlice)
				{
					return 0;
				}

				// The last slice reuses the bottom margin stored by its latest measure pass.
				// Failing that, it asks its head box, which computes the value from the page's
				// footer.
				if (this.measureContext.LastBottomPageMarginOnMeasure != null)
				{
					return this.measureContext.LastBottomPageMarginOnMeasure.Value;
				}

				SectionLayoutBox sliceBox = this.GetSectionSlicesHeadBox();
				return sliceBox.CalculateFinalBottomPageMargin();
			}

			Padding pageMargin = this.GetPageMarginForLayoutMode();

			var rootDocument = this.GetRootDocument();
			var layoutMode = rootDocument.LayoutMode;
			if (layoutMode != DocumentLayoutMode.Paged)
			{
				return pageMargin.Bottom;
			}

			Footer footer = this.GetFooter();
			if (!rootDocument.IsInHeaderFooterEditMode)
			{
				bool isNullOrEmpty = footer == null || footer.Body == null || footer.Body.IsEmpty;
				if (isNullOrEmpty)
				{
					return Math.Max(0, pageMargin.Bottom);
				}
			}
			float footerHeight = this.GetFooterHeight();
			return Math.Max(pageMargin.Bottom, footerHeight);
		}

		protected override SizeF MeasureOverride(SizeF availableSize)
		{
			// The context is cleared once per measure. Note infos, however, are cleared before
			// every pass, so footnotes registered by a pass that was thrown away do not pile up.
			this.measureContext.Clear();
			this.measureContext.AvailableSize = availableSize;
			this.measureContext.ContainerSize = this.AssociatedSection.ActualPageSize;
			// Pushed for the whole measure and popped before returning, so every path through this
			// method must reach the Pop.
			this.DocumentCollection.EnumerationStack.Push(this);
			SizeF currentSize;
			do
			{
				this.measureContext.ClearNoteInfos();
				currentSize = this.MeasureOverrideInternal(availableSize);
			}
			while (!this.measureContext.MeasureCompleted);

			RadDocument rootDocument = this.GetRootDocument();
			if (rootDocument != null && rootDocument.LayoutMode == DocumentLayoutMode.Paged && this.measureContext.HasFloatingBlocks)
			{
				this.layoutHelper.CheckAllFloatingBlocksAreIncluded(availableSize);
			}

			// Only the last box of a section places endnotes, after its body content. Each endnote
			// is measured at the page face size and then checked with CanGrowVertically.
			if (this.IsLastBox && rootDocument != null)
			{
				this.measureContext.RecalculatingSectionLayout = false;
				Section section = this.AssociatedSection;
				RadDocument radDocument = section.GetRootDocument();

				IEnumerable<EndnoteRangeStart> endnotes = this.GetEndnotesForSection(radDocument, section);

				bool isFirstEndnote = true;
				foreach (var endnote in endnotes)
				{
					if (endnote.Note == null)
					{
						continue;
					}

					this.currentY += (isFirstEndnote ? NotesOffset : 0);

					endnote.Note.Body.Measure(this.measureContext.PageFaceSize);
					var desiredSize = endnote.Note.Body.DesiredSize;

					var noteHeight = desiredSize.Height;
					bool? canGrow = this.CanGrowVertically(noteHeight);
					// An endnote is added when it fits. It is also added when this box was forced
					// empty and holds no endnotes yet, so at least one endnote lands in it.
					bool shouldBeAdded = canGrow == true || (this.ShouldBeEmpty && !this.GetEndnotes().Any());
					if (shouldBeAdded)
					{
						this.measureContext.RegisterEndnote(endnote);
						this.currentY += noteHeight;
						if (radDocument.LayoutMode != DocumentLayoutMode.Paged)
						{
							// In flow mode the box has no fixed page height, so the returned
							// height grows by each note and by the first gap.
							currentSize.Height += noteHeight;
							currentSize.Height += (isFirstEndnote ? NotesOffset : 0);
						}
					}
					else
					{
						// An endnote that does not fit forces a split into a new fragment. The new
						// box is marked empty, and GetEndnotesForSection on that box skips the
						// endnotes already registered here.
						this.measureContext.ShouldSplit = true;
						this.CreateNewFragment(null);
						this.measureContext.ShouldSplit = false;

						SectionLayoutBox nextBox = (SectionLayoutBox)this.GetNextSibling();
						nextBox.ShouldBeEmpty = true;
						break;
					}

					isFirstEndnote = false;
				}
			}
			this.DocumentCollection.EnumerationStack.Pop();
			return currentSize;
		}

		private IEnumerable<EndnoteRangeStart> GetEndnotesForSection(RadDocument doc, Section section)
		{
			List<EndnoteRangeStart> endnotes = null;
			// Paged layout with section-end placement takes this section's endnotes. Document-end
			// placement, and flow layout, give every endnote of the document to the last section
			// only.
			if (doc.LayoutMode == DocumentLayoutMode.Paged)
			{
				if (doc.EndnotesPosition == EndnotesPosition.SectionEnd)
				{
					endnotes = section.EnumerateChildrenOfType<EndnoteRangeStart>().ToList();
				}
				else if (doc.EndnotesPosition == EndnotesPosition.DocumentEnd && doc.Sections.Last == section)
				{
					endnotes = doc.EnumerateChildrenOfType<EndnoteRangeStart>().ToList();
				}
			}
			else if (doc.Sections.Last == section)
			{
				endnotes = doc.EnumerateChildrenOfType<EndnoteRangeStart>().ToList();
			}

			if (endnotes != null && endnotes.Any())
			{
				// Endnotes already registered by other boxes of the same section are removed, so a
				// split list continues where the earlier box stopped.
				foreach (SectionLayoutBox box in section.GetAssociatedLayoutBoxes())
				{
					if (box == this)
					{
						continue;
					}

					IEnumerable<EndnoteRangeStart> endnotesStarts = box.GetEndnotes();
					foreach (var item in endnotesStarts)
					{
						endnotes.Remove(item);
					}
				}

				return endnotes;
			}

			return Enumerable.Empty<EndnoteRangeStart>();
		}

		private SizeF MeasureOverrideInternal(SizeF availableSize)
		{
			RadDocument radDocument = this.GetRootDocument();
			if (radDocument == null)
			{
				// Setting MeasureCompleted stops the retry loop in MeasureOverride even though
				// nothing was laid out.
				this.measureContext.MeasureCompleted = true;
				return SizeF.Empty;
			}

			bool isPagedLayoutmode = radDocument.LayoutMode == DocumentLayoutMode.Paged;
			SizeF sizeOfContainer;
			if (isPagedLayoutmode)
			{
				sizeOfContainer = this.AssociatedSection.ActualPageSize;
			}
			else
			{
				sizeOfContainer = availableSize;
			}

			this.isFirstChildMeasure = true;
			this.currentY = 0;

			SizeF pageFaceSize = this.GetPageFaceSize(sizeOfContainer);
			this.measureContext.PageFaceSize = pageFaceSize;

			// Headers and footers are measured once per section, by its first box, within the
			// height cap minus their own margins.
			if (this.IsFirstBox)
			{
				if (isPagedLayoutmode)
				{
					SizeF headerFooterFaceSize = new Size(pageFaceSize.Width, this.AssociatedSection.ActualPageSize.Height * HeaderFooterMaxHeightRatio).ToSizeF();
					this.AssociatedSection.Headers.Measure(new SizeF(headerFooterFaceSize.Width, headerFooterFaceSize.Height - this.AssociatedSection.HeaderTopMargin));
					this.AssociatedSection.Footers.Measure(new SizeF(headerFooterFaceSize.Width, headerFooterFaceSize.Height - this.AssociatedSection.FooterBottomMargin));
				}
			}

			// The bottom margin is stored so that a slice after this box can reuse it through
			// CalculateFinalBottomPageMargin.
			float topFinalPageMargin = this.CalculateFinalTopPageMargin();
			float bottomFinalPageMargin = this.CalculateFinalBottomPageMargin();
			this.ResetCurrentY(topFinalPageMargin, bottomFinalPageMargin);
			this.measureContext.LastBottomPageMarginOnMeasure = bottomFinalPageMargin;

			float startY = this.currentY;

			float desiredWidth = 0;
			float x = 0;
			int childIndex = 0;

			bool shouldRenderColumns = this.ShouldRenderColumnsLayout();
			if (this.CanCreateLayoutBoxesFromContent)
			{
				Padding pageMargin = this.GetPageMarginForLayoutMode();
				if (!this.ShouldBeEmpty)
				{
					// An empty box, or a last box that does not end in a paragraph, gets a new
					// Paragraph appended to the section's blocks. This changes the document model
					// during measure.
					if (!this.ChildLayoutBoxes.HasChildren || (this.IsLastBox && !(this.ChildLayoutBoxes.Last is ParagraphLayoutBox)))
					{
						this.AssociatedSection.Blocks.Add(new Paragraph());
					}
				}

				// This must run before Clear, because CalculateAvailableHeight reads
				// LastMeasuredChildrenTotalHeight and Clear resets it to 0.
				float maximumColumnHeight = this.CalculateAvailableHeight();
				this.Clear();

				// This snapshot of the child count lets the next iteration notice that measuring
				// the previous child added a box, which happens when that child was split into a
				// new fragment.
				int currentChildrenCount = this.ChildLayoutBoxes.Count;
				LayoutBox previousLayoutBox = null;
				bool endedWithFragment = false;
				foreach (LayoutBox child in this.ChildLayoutBoxes)
				{
					#region Recalculate Y for columns
					if (shouldRenderColumns)
					{
						bool isNewLayoutBox = !(currentChildrenCount == this.ChildLayoutBoxes.Count);
						bool previousLayoutBoxRequestsRemove = previousLayoutBox != null && previousLayoutBox.PendingRemove;
						if (previousLayoutBoxRequestsRemove)
						{
							this.DocumentCollection.RemoveChild(previousLayoutBox);
						}

						bool previousLayoutBoxContainsColumnBreak = previousLayoutBox is ParagraphLayoutBox &&
							((ParagraphLayoutBox)previousLayoutBox).EndsWithColumnBreak;

						// The box moves to the next column after a split, after a column break, or
						// once the column's accumulated height reaches the column limit minus the
						// footnotes.
						if (isNewLayoutBox || previousLayoutBoxContainsColumnBreak || this.measureContext.CurrentColumnAccumulatedChildrenHeight >= maximumColumnHeight - this.measureContext.GetFootnotesHeight())
						{
							// The unused part of the finished column is added to
							// lastCalculatedAvailableHeight. For example, a limit of 800 with 650
							// used adds 150.
							this.lastCalculatedAvailableHeight += (maximumColumnHeight - this.measureContext.CurrentColumnAccumulatedChildrenHeight);
							// Add would throw on a repeated index. Each index is added once per
							// pass because the index is incremented right after and the dictionary
							// is cleared at the pass start.
							this.columnIndexesToCurrentY.Add(this.currentColumnIndex, this.currentY);
							x = this.columnsCalculator.GetNextColumnOffsetX(this.currentColumnIndex);
							startY = Math.Max(startY, this.currentY);

							this.currentColumnIndex++;
							this.measureContext.CurrentColumnAccumulatedChildrenHeight = 0;
							this.ResetCurrentY(topFinalPageMargin, bottomFinalPageMargin);
						}

						previousLayoutBox = child;

						// Once the index reaches the column count every column is full, so this
						// child and everything after it go to a new fragment.
						bool requiresNewFragment = this.currentColumnIndex == this.AssociatedSection.Columns.ActualCount;
						if (requiresNewFragment)
						{
							this.CreateNewFragment(child);

							break;
						}
						else
						{
							pageFaceSize.Width = (float)this.CurrentSectionColumn.ActualWidth;
						}
					}
					#endregion

					if (this.measureContext.IsChildrenCountFixed && childIndex >= this.measureContext.LastBlockWithFloatingBoxesIndex)
					{
						/* When we have floating blocks, Section will re-measure so we need to split earlier. */
						this.measureContext.ShouldSplit = true;
						this.CreateNewFragment(child);
						this.measureContext.ShouldSplit = false;
						break;
					}

					Block block = (Block)child.AssociatedDocumentElement;

					// Children are renumbered and re-parented on every pass, since fragmenting and
					// merging move them between boxes.
					child.ChildIndex = childIndex++;
					child.SetParent(this);

					float childAvailableWidth = pageFaceSize.Width;
					childAvailableWidth -= block.LeftMargin + block.RightMargin;

					if (child.IsMeasureValid)
					{
						this.layoutHelper.ProcessChildWithValidMeasure(child, true);
					}

					// The stored Y has the bottom-margin reserve removed, and x adds the current
					// column's offset.
					this.measureContext.BlocksPositions[child] = new PointF(block.LeftMargin + pageMargin.Left + x, this.currentY - bottomFinalPageMargin);

					// When floating-block processing asks for a restart, this returns without
					// setting MeasureCompleted, so MeasureOverride runs another pass.
					if (this.layoutHelper.ProcessChildFloatingBlocks(child))
					{
						return default(SizeF);
					}

					currentChildrenCount = this.ChildLayoutBoxes.Count;
					this.currentMeasuredBox = child;
					child.Measure(new SizeF(childAvailableWidth, RadDocument.MAX_DOCUMENT_SIZE.Height));
					// When the first child of a slice does not fit on the rest of the page, the
					// slice is undone. The previous box grows by SliceGrowHeight to fill the page,
					// this box merges with the section's next box, and its content is split so it
					// starts on a fresh page.
					if (this.IsSlice && child.ChildIndex == 0 && !this.measureContext.RecalculatingSectionLayout)
					{
						var desiredSize = child.DesiredSize;
						var canGrow = this.CanGrowVertically(desiredSize.Height);
						if (canGrow != true)
						{
							SectionLayoutBox sectionBeforeSlice = this.GetPreviousSibling() as SectionLayoutBox;
							sectionBeforeSlice.SetDesiredSize(new SizeF(sectionBeforeSlice.DesiredSize.Width, sectionBeforeSlice.DesiredSize.Height + this.SliceGrowHeight), false);
							sectionBeforeSlice.IsNextContinuousSection = false;

							this.IsSlice = false;

							LayoutBox sectionToMerge = this.GetNextAssociatedLayoutBox(this.AssociatedSection);
							if (sectionToMerge != null)
							{
								this.DocumentCollection.MergeTwoLayoutBoxes(this, sectionToMerge, false);
							}

							this.measureContext.ShouldSplit = true; /* Hacky way to make the measure to split. */
							this.CreateNewFragment(child);
							this.measureContext.MeasureCompleted = true;

							return new SizeF(sizeOfContainer.Width, this.SliceGrowHeight);
						}
					}

					ParagraphLayoutBox paragraphBox = child as ParagraphLayoutBox;
					LayoutBox nextLayoutBox = child.GetNextSibling();
					if (paragraphBox != null)
					{
						if (isPagedLayoutmode)
						{
							// In paged mode a paragraph ending in a section break may turn the
							// next section box into a slice that shares this page.
							this.TrySetNextContinuousSectionSliceGrowHeight(child, paragraphBox);
						}
					}

					bool breaksPage;
					// In column mode only an explicit page break ends the box, because overflow is
					// handled by the column switch. Otherwise a null or false result from
					// CanGrowVertically both count as a break.
					if (shouldRenderColumns)
					{
						breaksPage = paragraphBox != null && paragraphBox.EndsWithPageBreak;
					}
					else
					{
						SizeF childSize = child.DesiredSize;
						breaksPage = this.CanGrowVertically(childSize.Height) != true;
					}

					if (!breaksPage && paragraphBox != null && paragraphBox.EndsWithPageBreakAndEnter)
					{
						breaksPage = true;
					}

					// A break splits only when a later child exists. That child starts the new
					// fragment, and EndsWithPageBreak makes ShouldInterruptCreateNewFragment use
					// the base decision.
					if (breaksPage && nextLayoutBox != null)
					{
						this.measureContext.EndsWithPageBreak = true;
						this.CreateNewFragment(nextLayoutBox);
						endedWithFragment = true;
					}

					SizeF desiredSize1 = child.DesiredSize;
					float elementDesiredWidth = desiredSize1.Width;
					elementDesiredWidth += block.LeftMargin + block.RightMargin;
					desiredWidth = Math.Max(desiredWidth, elementDesiredWidth);

					this.isFirstChildMeasure = false;

					// A child pending removal adds nothing to the height.
					if (!child.PendingRemove)
					{
						SizeF childDesiredSize = child.DesiredSize;
						this.AccumulateHeight(childDesiredSize.Height);
					}

					if (endedWithFragment)
					{
						break;
					}
				}
				// The loop only removes the previous child when it is pending removal, so the last
				// child is checked here after the loop.
				if (shouldRenderColumns)
				{
					if (previousLayoutBox != null)
					{
						if (previousLayoutBox.PendingRemove)
						{
							this.DocumentCollection.RemoveChild(previousLayoutBox);
						}
					}
				}

				// With columns, currentY may end above startY, which holds the lowest point
				// reached by any column. For example, startY 700 and currentY 550 give an
				// offsetDiff of 150 and raise currentY to 700.
				float offsetDiff = Math.Max(0, startY - currentY);
				this.currentY = Math.Max(startY, this.currentY);
				sizeOfContainer.Height = this.CalculateSectionLayoutBoxDesiredHeight(shouldRenderColumns, offsetDiff, isPagedLayoutmode);
			}

			this.currentMeasuredBox = null;
			// The indexer is used here, not Add, because this records the end of the last column
			// and may overwrite a value already stored for it.
			this.columnIndexesToCurrentY[this.currentColumnIndex] = this.currentY;

			if (!this.measureContext.RecalculatingSectionLayout)
			{
				// On the first pass, a box that flows into a continuous section, or a last box
				// with columns and endnotes, merges containers and switches to recalculation. It
				// then returns without completing, so the next pass measures with the spread-out
				// column height.
				if (this.IsNextContinuousSection || (this.IsLastBox && shouldRenderColumns && this.GetEndnotesForSection(this.GetRootDocument(), this.AssociatedSection).Any()))
				{
					this.DocumentCollection.MergeContainers(this);
					this.measureContext.RecalculatingSectionLayout = true;
					return default(SizeF);
				}
			}

			if (isPagedLayoutmode)
			{
				SizeF sectionPageSize = this.AssociatedSection.ActualPageSize;
				// A full page box takes the whole page size. A slice, or a box followed by a
				// slice, keeps its computed height and only takes the page width.
				if (!this.IsSlice && !this.IsNextContinuousSection)
				{
					sizeOfContainer = sectionPageSize;
				}
				else
				{
					sizeOfContainer.Width = sectionPageSize.Width;
				}
			}
			else
			{
				Padding pageMargin = this.GetPageMarginForLayoutMode();
				// In flow mode the width is the widest child plus the horizontal padding.
				sizeOfContainer.Width = desiredWidth + pageMargin.Horizontal;
			}

			// Endnotes start one gap below the content, with the bottom-margin reserve removed.
			this.measureContext.EndnotesStartY = this.currentY - bottomFinalPageMargin + NotesOffset;
			if (this.measureContext.IsChildrenCountFixed)
			{
				this.measureContext.MeasureCompleted = true;
			}
			else if (this.measureContext.HasFloatingBlocks && ChildLayoutBoxes.Count <= this.measureContext.LastBlockWithFloatingBoxesIndex)
			{
				this.measureContext.IsChildrenCountFixed = true;
				this.measureContext.LastBoxes.ForEach(box =>
				{
					this.measureContext.FloatingBoxesPositions.Remove(box);
				});

				SectionLayoutBox nextBoxToMerge = this.GetNextAssociatedLayoutBox(this.AssociatedSection) as SectionLayoutBox;

				if (nextBoxToMerge != null)
				{
					this.DocumentCollection.MergeTwoLayoutBoxes(this, nextBoxToMerge, !shouldRenderColumns);
				}

				this.layoutHelper.InvalidateAffectedChildren(this.measureContext.LastBoxes);
			}
			else
			{
				this.measureContext.MeasureCompleted = true;
			}

			return sizeOfContainer;
		}

		private void Clear()
		{
			// This resets the per-pass column state and the height totals that
			// CalculateAvailableHeight and the column switch read.
			this.currentColumnIndex = 0;
			this.columnIndexesToCurrentY.Clear();
			this.measureContext.LastMeasuredChildrenTotalHeight = 0;
			this.measureContext.CurrentColumnAccumulatedChildrenHeight = 0;
		}

		private float CalculateSectionLayoutBoxDesiredHeight(bool shouldRenderColumns, float offsetDiff, bool isInPagedLayoutMode)
		{
			float height;
			if (isInPagedLayoutMode && this.IsNextContinuousSection)
			{
				// A box followed by a slice ends at its content, because the page continues below
				// it. Its height is therefore currentY minus the bottom-margin reserve.
				height = this.currentY - this.CalculateFinalBottomPageMargin();
				if (shouldRenderColumns)
				{
					if (this.measureContext.RecalculatingSectionLayout)
					{
						SectionLayoutBox nextBox = (SectionLayoutBox)this.GetNextSibling();
						// The next slice's room shrinks by offsetDiff, because currentY was raised
						// by that much to the lowest column.
						nextBox.SliceGrowHeight -= offsetDiff;

						this.EnsureNextSliceGrowHeight(nextBox);
					}
				}
			}
			else if (isInPagedLayoutMode && this.IsSlice)
			{
				// A slice fills all the room left on the page.
				height = this.SliceGrowHeight;
			}
			else
			{
				height = currentY;
			}

			return height;
		}

		private void EnsureNextSliceGrowHeight(SectionLayoutBox nextSectionBox)
		{
			// When the room left for the next slice is no more than its bottom margin, no content
			// fits there. For example, 40 of room against a margin of 96 makes the next section
			// start its own page, and this box stops being a continuation.
			if (nextSectionBox.SliceGrowHeight <= nextSectionBox.CalculateFinalBottomPageMargin())
			{
				// The height is satisfied here
				nextSectionBox.IsSlice = false;
				this.IsNextContinuousSection = false;
				if (this.IsSlice)
				{
					// A slice that was continued absorbs the leftover room into its own height.
					this.AccumulateHeight(nextSectionBox.SliceGrowHeight);
				}
			}
		}

		private void TrySetNextContinuousSectionSliceGrowHeight(LayoutBox currentBox, ParagraphLayoutBox currentParagraphBox)
		{
			FormattingSymbolLayoutBox formattingSymbolBox = currentParagraphBox.ChildLayoutBoxes.Last as FormattingSymbolLayoutBox;
			SectionLayoutBox nextSection = this.GetNextSibling() as SectionLayoutBox;
			// The next box becomes a slice only when this paragraph's last child is a
			// section-break symbol and the next section was entered through a continuous break.
			this.IsNextContinuousSection = formattingSymbolBox != null && formattingSymbolBox.IsSectionBreak && nextSection != null
				&& nextSection.AssociatedSection.PreviousSectionBreakType == SectionBreakType.Continuous;

			if (this.IsNextContinuousSection)
			{
				nextSection.IsSlice = true;
				this.SetSliceGrowHeight(nextSection, currentBox.DesiredSize.Height);

				if (this.measureContext.RecalculatingSectionLayout)
				{
					this.EnsureNextSliceGrowHeight(nextSection);
				}
			}
		}

		private void SetSliceGrowHeight(SectionLayoutBox nextSectionBox, float currentBoxHeight)
		{
			// The room left is this slice's own room, or the page height, minus the bottom of this
			// paragraph. The bottom margin is added back because currentY already includes it. For
			// example, page 1056, currentY 700 and a paragraph of 40 give 1056 - 740 + 96 = 412.
			float currentHeight = this.IsSlice ? this.SliceGrowHeight : nextSectionBox.AssociatedSection.ActualPageSize.Height;
			nextSectionBox.SliceGrowHeight = currentHeight - (this.currentY + currentBoxHeight) + this.CalculateFinalBottomPageMargin();
		}

		private void AccumulateHeight(float height)
		{
			// The three counters move together: the position on the page, the total height used
			// for column balancing, and the height of the current column.
			this.currentY += height;
			this.measureContext.LastMeasuredChildrenTotalHeight += height;
			this.measureContext.CurrentColumnAccumulatedChildrenHeight += height;
		}

		private void ResetCurrentY(float finalTopPageMargin, float finalBottomPageMargin)
		{
			// currentY starts with both margins reserved, so comparing it against the page height
			// accounts for them. For example, a top margin of 96 and a bottom margin of 96 start
			// currentY at 192, and a block's stored Y is then 192 - 96 = 96.
			this.currentY = finalTopPageMargin + finalBottomPageMargin;
		}

		internal override void RemoveChildOnCreatingNewFragment(LayoutBox box)
		{
			// In column mode, children are not removed when fragmenting. Children pending removal
			// are removed by the measure loop instead.
			if (!this.ShouldRenderColumnsLayout())
			{
				base.RemoveChildOnCreatingNewFragment(box);
			}
		}

		internal bool ShouldRenderColumnsLayout()
		{
			return this.columnsCalculator.ShouldRenderColumnsLayout();
		}

		internal SizeF GetPageFaceSize(SizeF pageSize)
		{
			Padding pageMargin = this.GetPageMarginForLayoutMode();

			// The margins are subtracted and both sides are kept at least 1. For example, 816x1056
			// with 96 on every side gives 624x864.
			pageSize.Width -= pageMargin.Horizontal;
			pageSize.Height -= pageMargin.Vertical;
			pageSize.Width = Math.Max(1, pageSize.Width);
			pageSize.Height = Math.Max(1, pageSize.Height);
			return pageSize;
		}

		protected void CreateLayoutBoxesFromContent(LayoutElementCollection fragmentList)
		{
			// Creates one paragraph layout box per section block, in block order.
			foreach (Paragraph paragraph in ((Section)this.AssociatedDocumentElement).Blocks)
			{
				ParagraphLayoutBox paragraphBox = new ParagraphLayoutBox(paragraph, this.DocumentCollection);
				fragmentList.Add(paragraphBox);
			}
		}

		internal static float GetBlockHorizontalPosition(LayoutBox layoutBox, float arrangeWidth, out float blockWidth)
		{
			float x = 0;
			blockWidth = arrangeWidth;

			// A block that is not a table uses the full width with no offset.
			TableLayoutBox tableLayoutBox = layoutBox as TableLayoutBox;
			if (tableLayoutBox != null)
			{
				Table table = tableLayoutBox.AssociatedTable;

				float tableWidth = tableLayoutBox.LastMeasuredSize.Width;
				blockWidth = tableWidth;
				RadHorizontalAlignment horizontalAlignment = tableLayoutBox.AssociatedTable.HorizontalAlignment;
				// A table keeps its last measured width and is offset by its alignment, with left
				// and right swapped for right-to-left tables. For example, a width of 600 with a
				// table of 400 gives an offset of 100 when centered, and 200 for Right
				// left-to-right. A table wider than the area gets offset 0.
				float offsetX = Math.Max(0, arrangeWidth - tableWidth);
				switch (horizontalAlignment)
				{
					case RadHorizontalAlignment.Center:
						x = offsetX / 2;
						break;
					case RadHorizontalAlignment.Right:
						x = table.FlowDirection == FlowDirection.LeftToRight ? offsetX : 0;
						break;
					case RadHorizontalAlignment.Left:
						x = table.FlowDirection == FlowDirection.LeftToRight ? 0 :
							offsetX;
						break;
				}
			}
			return x;
		}

		internal SectionLayoutBox GetSectionSlicesHeadBox()
		{
			SectionLayoutBox box = this;
			// Walks back over slices to the first box that is not one. It returns null if no such
			// box is found.
			while (box != null)
			{
				if (box.IsSlice)
				{
					box = (SectionLayoutBox)box.GetPreviousSibling();
				}
				else
				{
					return box;
				}
			}

			return null;
		}

		protected override SizeF ArrangeOverride(SizeF finalSize)
		{
			SizeF sizeOfContainer = finalSize;
			DocumentLayoutBox documentBox = this.Parent as DocumentLayoutBox;
			if ((documentBox.OwnerDocument.LayoutMode == DocumentLayoutMode.Paged))
			{
				// A slice, or a box followed by a slice, keeps its arranged height and only takes
				// the page width.
				if (!IsNextContinuousSection && !IsSlice)
				{
					sizeOfContainer = this.AssociatedSection.ActualPageSize;
				}
				else
				{
					SizeF sectionPageSize = this.AssociatedSection.ActualPageSize;
					sizeOfContainer.Width = sectionPageSize.Width;
				}
			}

			if (!this.ChildLayoutBoxes.HasChildren)
			{
				return this.DesiredSize;
			}

			Padding pageMargin = this.GetPageMarginForLayoutMode();
			float startX = pageMargin.Left;
			float startY = this.CalculateFinalTopPageMargin();
			float bottomFinalPageMargin = this.CalculateFinalBottomPageMargin();
			float y = startY;
			float x = 0;
			float columnWidth = 0;
			this.currentColumnIndex = 0;
			bool shouldRenderColumns = this.ShouldRenderColumnsLayout();
			foreach (LayoutBox child in this.ChildLayoutBoxes)
			{
				Block block = (Block)child.AssociatedDocumentElement;

				float arrangeX = startX;
				arrangeX += block.LeftMargin;

				float arrangeWidth = sizeOfContainer.Width;
				arrangeWidth -= pageMargin.Left + pageMargin.Right;
				arrangeWidth -= block.LeftMargin + block.RightMargin;

				if (shouldRenderColumns)
				{
					columnWidth = (float)this.CurrentSectionColumn.ActualWidth;

					// The first child never switches column. A later child moves to the next
					// column when y reaches the recorded end Y, minus the bottom-margin reserve
					// that y does not include, minus the tolerance.
					if (child.ChildIndex > 0)
					{
						if (y >= this.columnIndexesToCurrentY[this.currentColumnIndex] - bottomFinalPageMargin - ColumnChangingTolerance)
						{
							x = this.columnsCalculator.GetNextColumnOffsetX(this.currentColumnIndex);
							this.currentColumnIndex++;

							y = startY;
							// Past the last column the previous column width is kept.
							if (this.currentColumnIndex < this.AssociatedSection.Columns.ActualCount)
							{
								columnWidth = (float)this.CurrentSectionColumn.ActualWidth;
							}
						}
					}

					child.SectionColumnIndex = this.currentColumnIndex;
					arrangeX += x;
					arrangeWidth = Math.Max(0, columnWidth - block.LeftMargin - block.RightMargin);
				}
				else
				{
					child.SectionColumnIndex = null;
					arrangeX += SectionLayoutBox.GetBlockHorizontalPosition(child, arrangeWidth, out arrangeWidth);
				}

				child.Arrange(new RectangleF(new PointF(arrangeX, y), new SizeF(arrangeWidth, child.DesiredSize.Height)));
				y += child.DesiredSize.Height;
			}

			// In flow mode the height grows to fit the arranged content.
			if (documentBox.OwnerDocument.LayoutMode != DocumentLayoutMode.Paged)
			{
				sizeOfContainer.Height = Math.Max(finalSize.Height, y);
			}

			return sizeOfContainer;
		}

		private float CalculateAvailableHeight()
		{
			float topMargin = this.CalculateFinalTopPageMargin();
			float bottomMargin = this.CalculateFinalBottomPageMargin();

			if (this.measureContext.RecalculatingSectionLayout)
			{
				// The total measured height is divided by the average column width ratio, or by
				// the visual column count when that ratio is exactly 1. For example, 1200 spread
				// over 3 equal columns gives 400 per column.
				float avgWithAspectRatio = this.ColumnsCalculator.CalculateAverageColumnWidthAspectRatio();
				if (avgWithAspectRatio == 1)
				{
					avgWithAspectRatio = this.ColumnsCalculator.GetVisualColumnsCount();
				}

				this.lastCalculatedAvailableHeight = this.measureContext.LastMeasuredChildrenTotalHeight / avgWithAspectRatio;
				return this.lastCalculatedAvailableHeight;
			}
			else if (this.IsSlice)
			{
				return this.SliceGrowHeight;
			}

			// Without recalculation or slicing, the limit is the page height minus both final
			// margins.
			return this.AssociatedSection.ActualPageSize.Height - bottomMargin - topMargin;
		}

		internal Padding GetPageMarginForLayoutMode()
		{
			Padding pageMargin;
			RadDocument rootDocument = this.GetRootDocument();
			// Paged layout, and a box without a root document, use the section's page margins.
			// Flow layout uses the document's flow padding.
			if (rootDocument == null || rootDocument.LayoutMode == DocumentLayoutMode.Paged)
			{
				pageMargin = this.AssociatedSection.ActualPageMargin;
			}
			else if (rootDocument != null)
			{
				pageMargin = rootDocument.FlowModePadding;
			}
			else
			{
				pageMargin = DocumentDefaultSettings.FLOW_MODE_PAGE_MARGIN;
			}

			return pageMargin;
		}

		#region IBlockContainerLayoutBox implementation
		IEnumerable<FloatingBlockLayoutBox> IBlockContainerLayoutBox.GetFloatingBlocks()
		{
			return this.layoutHelper.GetFloatingBlocks();
		}

		RectangleF IBlockContainerLayoutBox.GetFloatingBoxLayoutRect(FloatingBlockLayoutBox floatingBox, ParagraphLayoutBox paragraphBox)
		{
			return this.layoutHelper.GetFloatingBoxLayoutRect(floatingBox, paragraphBox);
		}

		/// <summary>
		/// Lets the layout helper run a single measure pass without going through the retry loop in
		/// MeasureOverride.
		/// </summary>
		SizeF IBlockContainerLayoutBox.CallMeasureOverrideInternal(SizeF availableSize)
		{
			return this.MeasureOverrideInternal(availableSize);
		}

		IEnumerable<FloatingBlockLayoutBox> IBlockContainerLayoutBox.GetFloatingBlocksAffectingLayout(LayoutBox containerBox)
		{
			return this.layoutHelper.GetFloatingBlocksAffectingLayout(containerBox);
		}

		bool IBlockContainerLayoutBox.IsFragmentationSuspended()
		{
			return this.measureContext.IsFragmentationSuspended;
		}

		bool? IBlockContainerLayoutBox.CanGrowVertically(float desiredHeight)
		{
			return this.CanGrowVertically(desiredHeight);
		}

		internal IEnumerable<EndnoteRangeStart> GetEndnotes()
		{
			return this.measureContext.GetEndnotes();
		}

		internal NoteLayoutInfo GetEndnoteLayoutInfo(EndnoteRangeStart noteStart)
		{
			return this.measureContext.GetEndnoteLayoutInfo(noteStart);
		}

		internal IEnumerable<FootnoteRangeStart> GetFootnotes()
		{
			// Footnotes are collected from every section box on the same page, so continuous
			// sections sharing a page lay out their footnotes together.
			foreach (SectionLayoutBox currentBox in this.GetSectionBoxesOnCurrentPage())
			{
				IEnumerable<FootnoteRangeStart> footnotes = currentBox.GetFootnotesInternal();
				foreach (FootnoteRangeStart footnote in footnotes)
				{
					yield return footnote;
				}
			}
		}

		internal IEnumerable<FootnoteRangeStart> GetFootnotesInternal()
		{
			return this.measureContext.GetFootnotes();
		}

		internal NoteLayoutInfo GetFootnoteLayoutInfo(FootnoteRangeStart noteStart)
		{
			NoteLayoutInfo layoutInfo = null;
			// Returns the first layout info found among the boxes on the page, or null if none of
			// them registered the note.
			foreach (SectionLayoutBox currentBox in this.GetSectionBoxesOnCurrentPage())
			{
				layoutInfo = currentBox.measureContext.GetFootnoteLayoutInfo(noteStart);
				if (layoutInfo != null)
				{
					break;
				}
			}

			return layoutInfo;
		}

		internal IEnumerable<SectionLayoutBox> GetSectionBoxesOnCurrentPage(bool includeSlicesHeadBox = true)
		{
			SectionLayoutBox currentBox = this;
			// For a slice, or a box followed by a slice, this yields the head box unless
			// includeSlicesHeadBox is false. It then yields each following box that reports the
			// head's page number. Any other box yields only itself.
			if (this.IsSlice || this.IsNextContinuousSection)
			{
				SectionLayoutBox sliceBox = this.GetSectionSlicesHeadBox();
				if (includeSlicesHeadBox)
				{
					yield return sliceBox;
				}

				SectionLayoutBox next = sliceBox.GetNextSibling() as SectionLayoutBox;
				while (next != null && next.PageNumber == sliceBox.PageNumber)
				{
					yield return next;

					next = next.GetNextSibling() as SectionLayoutBox;
				}
			}
			else
			{
				yield return currentBox;
			}
		}

		internal void RegisterFootnoteBox(NoteStartMarkerLayoutBox noteBox)
		{
			var radDocument = this.GetRootDocument();
			if (radDocument != null)
			{
				var note = noteBox.AssociatedNote.Note;
				if (note != null)
				{
					// In paged mode the note body is measured at the page width minus the
					// horizontal margins. The footnote is registered even when its note is null.
					var measureSize = this.measureContext.AvailableSize;
					if (radDocument.LayoutMode == DocumentLayoutMode.Paged)
					{
						measureSize.Width = this.AssociatedSection.ActualPageSize.Width - this.AssociatedSection.ActualPageMargin.Horizontal;
					}

					note.Body.Measure(measureSize);
				}

				this.measureContext.RegisterFootnote(noteBox.AssociatedNote);
			}
		}

		internal void UnregisterFootnoteBox(NoteStartMarkerLayoutBox noteBox)
		{
			this.measureContext.UnregisterFootnote(noteBox.AssociatedNote);
		}

		internal void SuspendFootnoteRegistration()
		{
			// Suspend and resume change a shared counter, so each call to
			// SuspendFootnoteRegistration needs a matching ResumeFootnoteRegistration.
			this.measureContext.FootnoteRegistrationSuspendedCount++;
		}

		internal void ResumeFootnoteRegistration()
		{
			this.measureContext.FootnoteRegistrationSuspendedCount--;
		}
		#endregion
	}
}
