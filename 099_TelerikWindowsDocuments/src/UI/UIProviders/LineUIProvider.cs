/*
 * Renders one paragraph line as pooled text blocks. On the first GetUIElements call, the line's
 * non-hyperlink span boxes are taken in X order. Baseline-aligned spans become runs in one main
 * text block, with space runs approximating the horizontal gaps, and spans with any other baseline
 * alignment each get their own block. The provider watches the paragraph and every observed span
 * for property changes. After each Arrange, the next read of IsInvalidated also checks once
 * whether the leftmost box's revision-range membership has changed. ReleaseElements detaches those
 * handlers and returns every block to the pool, using the context stored by the latest
 * GetUIElements or UpdateUI call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.UI.Layers;
using Telerik.Windows.Documents.UI.TextBlocks;
using BaselineAlignment = Telerik.Windows.Documents.Model.BaselineAlignment;

namespace Telerik.Windows.Documents.UI.UIProviders
{
	public class LineUIProvider : IUIProvider
	{
		/// <summary>
		/// This is captured once in the constructor and compared against the current state in
		/// CheckForRevisionChanges.
		/// </summary>
		private readonly bool isLeftMostBoxInRevisionRange;
		private IRadTextBlock mainTextBlock;
		private List<IRadTextBlock> radTextBlocks;
		private List<Span> observedSpans;
		private bool shouldCheckForRevisionChanges;
		private bool isInvalidated;

		public IUILayer ContainingLayer { get; set; }

		public ParagraphLineInfo ParagraphLineInfo { get; private set; }

		public bool IsRemoved
		{
			get
			{
				// The line also counts as removed when its first box has been moved to a different
				// line info by relayout.
				return this.ParagraphLineInfo.FirstInlineBox.IsRemoved || this.ParagraphLineInfo.FirstInlineBox.LineInfo != this.ParagraphLineInfo;
			}
		}

		public RectangleF BoundingRectangle
		{
			get
			{
				InlineLayoutBox box = this.ParagraphLineInfo.FirstInlineBox;

				float y = DocumentPositionLocationHelper.GetLineY(box);
				float x = box.ControlBoundingRectangle.X;
				return new RectangleF(x, y, this.ParagraphLineInfo.Width, this.ParagraphLineInfo.Height);
			}
		}

		public bool IsInvalidated
		{
			get
			{
				// The revision check is lazy: it runs at most once per Arrange, and only while the
				// line is not already invalidated.
				if (!this.isInvalidated && this.shouldCheckForRevisionChanges)
				{
					this.CheckForRevisionChanges();
				}

				return this.isInvalidated;
			}
			private set
			{
				this.isInvalidated = value;
			}
		}

		protected UILayerUpdateContext CurrentUpdateContext { get; private set; }

		protected InlineLayoutBox LeftMostBox { get; private set; }

		public LineUIProvider(ParagraphLineInfo info)
		{
			this.ParagraphLineInfo = info;
			this.LeftMostBox = this.ParagraphLineInfo.FirstInlineBox;
			// The walk stops at the first sibling that belongs to another line or is not an inline
			// box. It keeps the box with the smallest Left and skips formatting symbols, because
			// the first box in sequence need not be leftmost on screen.
			for (InlineLayoutBox iter = this.ParagraphLineInfo.FirstInlineBox; iter != null && iter.LineInfo == this.ParagraphLineInfo; iter = iter.GetNextSibling() as InlineLayoutBox)
			{
				if (iter == null || iter.IsFormattingSymbol)
				{
					continue;
				}

				RectangleF iterBoundingRect = iter.ControlBoundingRectangle;
				if (iterBoundingRect.Left < this.LeftMostBox.ControlBoundingRectangle.Left)
				{
					this.LeftMostBox = iter;
				}
			}

			var rootDocument = this.LeftMostBox.GetRootDocument();
			if (rootDocument != null)
			{
				this.isLeftMostBoxInRevisionRange = rootDocument.IsInAnnotationRange<RevisionRangeStart>(this.LeftMostBox.AssociatedInline, inclusive: false);
			}
		}

		public IEnumerable<UIElement> GetUIElements(UILayerUpdateContext context)
		{
			this.CurrentUpdateContext = context;
			if (this.radTextBlocks == null)
			{
				this.radTextBlocks = new List<IRadTextBlock>();
				this.CreateUIElements();
				// If the first box is a clone, the freshly built elements are marked invalidated
				// right away.
				this.IsInvalidated = this.ParagraphLineInfo.FirstInlineBox.IsClone;
			}

			return this.radTextBlocks.Select(el => el.GetUIElement());
		}

		public virtual void UpdateUI(UILayerUpdateContext uILayerUpdateContext)
		{
			this.CurrentUpdateContext = uILayerUpdateContext;
		}

		public virtual void Arrange(UILayerUpdateContext uILayerUpdateContext)
		{
			// Standalone blocks, such as those for non-baseline spans, are placed at their own
			// box's top-left. The main block is placed afterwards using the line's Y and baseline.
			foreach (IRadTextBlock textBlock in this.radTextBlocks)
			{
				if (textBlock == this.mainTextBlock)
				{
					continue;
				}

				var associatedBox = textBlock.GetUIElement().GetAssociatedLayoutBox();
				UIHelper.SetTextBlockPosition(textBlock, associatedBox.ControlBoundingRectangle.X - uILayerUpdateContext.ViewOffset.X,
					  associatedBox.ControlBoundingRectangle.Y - uILayerUpdateContext.ViewOffset.Y);
			}

			if (this.mainTextBlock != null)
			{
				float lineTop = DocumentPositionLocationHelper.GetLineY(this.LeftMostBox);
				this.mainTextBlock.Left = this.LeftMostBox.ControlBoundingRectangle.X - uILayerUpdateContext.ViewOffset.X;

				// The top is shifted by the block's rendering baseline difference so that its text
				// baseline matches the line's BaselineOffset.
				double baselineDifference = this.mainTextBlock.GetBaselineRenderingDifference(this.ParagraphLineInfo.BaselineOffset);
				this.mainTextBlock.Top = lineTop + baselineDifference - uILayerUpdateContext.ViewOffset.Y;
			}

			this.shouldCheckForRevisionChanges = true;
		}

		public virtual void ReleaseElements()
		{
			// Handlers are detached first, so property changes during release no longer mark the
			// line invalidated.
			this.DettachInvalidateEvents();

			foreach (IRadTextBlock textBlock in this.radTextBlocks)
			{
				textBlock.ReleaseAndClearInlines(this.CurrentUpdateContext.ObjectPool);
				this.CurrentUpdateContext.ObjectPool.ReleaseObject(textBlock, ObjectPool.PoolId.TextBlockPool);
			}

			// The main block is already in radTextBlocks and was released in the loop; this step
			// also resets its LineHeight and LineBaselineOffset to NaN.
			this.ClearMainTextBlockProperties();
			this.radTextBlocks = null;
		}

		private IEnumerable<SpanLayoutBox> EnumerateBoxes()
		{
			// Floating block boxes do not stop the walk even when their LineInfo differs. Only
			// span boxes outside hyperlinks are yielded, so hyperlink text is left out of this
			// line's blocks.
			for (InlineLayoutBox iter = this.ParagraphLineInfo.FirstInlineBox; iter != null && (iter.LineInfo == this.ParagraphLineInfo || iter is FloatingBlockLayoutBox); iter = iter.GetNextSibling() as InlineLayoutBox)
			{
				if (iter is SpanLayoutBox && !iter.AssociatedInline.IsInHyperlink)
				{
					yield return (SpanLayoutBox)iter;
				}
			}
		}

		private void DrawTextBock(SpanLayoutBox spanBox)
		{
			IRadTextBlock textBlock = UIHelper.CreateTextBlock(spanBox, this.CurrentUpdateContext);
			textBlock.GetUIElement().SetAssociatedLayoutBox(spanBox);
			this.radTextBlocks.Add(textBlock);
		}

		private void CreateUIElements()
		{
			this.ParagraphLineInfo.Paragraph.PropertyValueChanged += this.ParagraphPropertyValueChanged;

			this.mainTextBlock = this.CurrentUpdateContext.UIRegistry.CreateTextBlock();
			this.mainTextBlock.FlowDirection = FlowDirection.LeftToRight;
			float startingX = this.LeftMostBox.ControlBoundingRectangle.X;
			var lineElementsRightBoundary = this.CreateLineElementsUniversal(this.mainTextBlock, startingX);

			// With no inlines, the empty main block goes back to the pool and the field becomes
			// null, which Arrange's null check accounts for.
			if (this.mainTextBlock.HasInlines())
			{
				this.mainTextBlock.LineHeight = this.ParagraphLineInfo.Height;
				this.mainTextBlock.LineBaselineOffset = this.ParagraphLineInfo.BaselineOffset;
				// The width runs from the leftmost box's X to the right edge of the last baseline
				// run returned by CreateLineElementsUniversal.
				this.mainTextBlock.Width = lineElementsRightBoundary - startingX;
				this.mainTextBlock.Height = this.ParagraphLineInfo.Height;

				this.radTextBlocks.Add(this.mainTextBlock);
			}
			else
			{
				this.ClearMainTextBlockProperties();
				this.CurrentUpdateContext.ObjectPool.ReleaseObject(this.mainTextBlock, ObjectPool.PoolId.TextBlockPool);
				this.mainTextBlock = null;
			}
		}

		private void ClearMainTextBlockProperties()
		{
			if (this.mainTextBlock != null)
			{
				this.mainTextBlock.ReleaseAndClearInlines(this.CurrentUpdateContext.ObjectPool);
				this.mainTextBlock.LineHeight = double.NaN;
				this.mainTextBlock.LineBaselineOffset = double.NaN;
			}
		}

		private float CreateLineElementsUniversal(IRadTextBlock textBlock, float currentX)
		{
			Span lastObserved = null;
			this.observedSpans = new List<Span>();

			// Fractional gaps accumulate until they reach 1. For example, gaps of 0.4, 0.4 and 0.4
			// add no space until the third, where 1.2 rounds to 1 space and 0.2 carries over. A
			// gap of 2.6 rounds to 3 and carries -0.4.
			float floatSpacesToBeRounded = 0;
			LinkedList<IRadRun> inlines = new LinkedList<IRadRun>();
			foreach (SpanLayoutBox layoutBox in this.EnumerateBoxes().OrderBy(b => b.ControlBoundingRectangle.X))
			{
				// The boxes are sorted by X, so a span can reappear after a different span. It is
				// then subscribed and listed again, and DettachInvalidateEvents removes one
				// subscription per list entry.
				if (lastObserved != layoutBox.AssociatedSpan)
				{
					//Needed to invalidate the line upon change
					layoutBox.AssociatedSpan.PropertyValueChanged += this.SpanPropertyValueChanged;
					this.observedSpans.Add(layoutBox.AssociatedSpan);
					lastObserved = layoutBox.AssociatedSpan;
				}

				if (!layoutBox.IsFormattingSymbol)
				{
					// A span with any alignment other than Baseline gets its own block and does
					// not advance currentX, so the next gap is measured from the previous baseline
					// run.
					if (layoutBox.AssociatedSpan.BaselineAlignment != BaselineAlignment.Baseline)
					{
						this.DrawTextBock(layoutBox);
						continue;
					}
					else
					{
						float delta = layoutBox.ControlBoundingRectangle.X - currentX;
						floatSpacesToBeRounded += delta;

						if (floatSpacesToBeRounded >= 1)
						{
							int spacesCount = (int)Math.Round(floatSpacesToBeRounded);
							inlines.AddLast(UIHelper.CreateSpaceRun(spacesCount, this.CurrentUpdateContext));
							floatSpacesToBeRounded -= spacesCount;
						}

						inlines.AddLast(UIHelper.CreateRun(layoutBox, this.CurrentUpdateContext));
						// currentX tracks the right edge of the last baseline run; if there are
						// none, the starting X is returned unchanged.
						currentX = layoutBox.ControlBoundingRectangle.Right;
					}
				}
			}

			textBlock.SetInlines(inlines);

			return currentX;
		}

		private void DettachInvalidateEvents()
		{
			foreach (Span observed in this.observedSpans)
			{
				observed.PropertyValueChanged -= this.SpanPropertyValueChanged;
			}

			this.observedSpans = null;
			this.ParagraphLineInfo.Paragraph.PropertyValueChanged -= this.ParagraphPropertyValueChanged;
		}

		private void ParagraphPropertyValueChanged(object sender, StylePropertyChangeEventArgs args)
		{
			// Only paragraph property changes with options other than None invalidate the line.
			if (args.PropertyDefinition != null && args.PropertyDefinition.PropertyOptions != StylePropertyOptions.None)
			{
				this.IsInvalidated = true;
			}
		}

		private void SpanPropertyValueChanged(object sender, StylePropertyChangeEventArgs args)
		{
			this.IsInvalidated = true;
		}

		private void CheckForRevisionChanges()
		{
			if (this.LeftMostBox != null)
			{
				var rootDocument = this.LeftMostBox.GetRootDocument();
				if (rootDocument != null)
				{
					bool isInRevisionRangeBefore = this.isLeftMostBoxInRevisionRange;
					bool isInRevisionRangeNow = rootDocument.IsInAnnotationRange<RevisionRangeStart>(this.LeftMostBox.AssociatedInline, inclusive: false);
					if (isInRevisionRangeNow != isInRevisionRangeBefore)
					{
						this.isInvalidated = true;
					}
				}
			}

			// The flag is cleared so that the next check waits for another Arrange.
			this.shouldCheckForRevisionChanges = false;
		}
	}
}
