/*
 * Shows one hyperlink span's layout box as a single pooled text block and keeps it sized and
 * positioned to that box. GetUIElements creates the block lazily and stores the update context.
 * ReleaseElements later uses that context to return the block to the pool, and UpdateUI and
 * Arrange expect the block to exist, so both must follow GetUIElements. The constructor subscribes
 * to the span's property changes. The provider reports itself invalidated when that event fires or
 * when the box now points at a different span.
 */
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.UI.Layers;
using Telerik.Windows.Documents.UI.TextBlocks;

namespace Telerik.Windows.Documents.UI.UIProviders
{
	public class HyperlinkUIProvider : HyperlinkUIProviderBase
	{
		public override RectangleF BoundingRectangle
		{
			get
			{
				return this.SpanBox.ControlBoundingRectangle;
			}
		}

		public override bool IsRemoved
		{
			get
			{
				return this.SpanBox.IsRemoved;
			}
		}

		public override bool IsInvalidated
		{
			get
			{
				// The handler listens only to the span captured in the constructor, so reassigning
				// the box to another span must be caught by this comparison.
				return this.isInvalidated || this.SpanBox.AssociatedSpan != observedSpan;
			}
		}

		public SpanLayoutBox SpanBox { get; private set; }

		public IRadTextBlock HyperlinkTextBlock { get; private set; }

		public UILayerUpdateContext CurrentUpdateContext { get; private set; }

		public override Inline HyperlinkInline
		{
			get
			{
				return this.SpanBox.AssociatedInline;
			}
		}

		public override FrameworkElement UIElement
		{
			get
			{
				return this.HyperlinkTextBlock.GetUIElement();
			}
		}

		private bool isInvalidated;
		private Span observedSpan;

		public HyperlinkUIProvider(SpanLayoutBox spanBox)
		{
			this.SpanBox = spanBox;
			observedSpan = spanBox.AssociatedSpan;
			observedSpan.PropertyValueChanged += this.SpanPropertyValueChanged;
		}

		public override IEnumerable<UIElement> GetUIElements(UILayerUpdateContext context)
		{
			this.CurrentUpdateContext = context;

			if (this.HyperlinkTextBlock == null)
			{
				this.HyperlinkTextBlock = this.CreateHyperlinkTextBox();
			}

			// A Tab symbol box still gets a text block, which ReleaseElements can return to the
			// pool, but no element is handed to the layer.
			if (!this.IsTab(this.SpanBox))
			{
				yield return this.HyperlinkTextBlock.GetUIElement();
			}
		}

		public override void UpdateUI(UILayerUpdateContext uILayerUpdateContext)
		{
			if (this.HyperlinkTextBlock.Text != this.SpanBox.Text)
			{
				this.HyperlinkTextBlock.Text = this.SpanBox.Text;
			}
			this.HyperlinkTextBlock.Width = this.SpanBox.ControlBoundingRectangle.Width;
			this.HyperlinkTextBlock.Height = this.SpanBox.ControlBoundingRectangle.Height;
		}

		public override void ReleaseElements()
		{
			this.UnregisterHyperlinkHandlers(this.HyperlinkTextBlock.GetUIElement());

			// This uses the context stored by the latest GetUIElements call, so releasing before
			// any GetUIElements has no pool to return to.
			this.CurrentUpdateContext.ObjectPool.ReleaseObject(this.HyperlinkTextBlock, ObjectPool.PoolId.TextBlockPool);
			this.HyperlinkTextBlock = null;
			observedSpan.PropertyValueChanged -= this.SpanPropertyValueChanged;
			observedSpan = null;
		}

		public override void Arrange(UILayerUpdateContext uILayerUpdateContext)
		{
			// The view offset is subtracted to get view coordinates: a box Left of 120 with
			// ViewOffset.X of 20 places the block at 100.
			UIHelper.SetTextBlockPosition(this.HyperlinkTextBlock,
				  this.SpanBox.ControlBoundingRectangle.Left - uILayerUpdateContext.ViewOffset.X,
				  this.SpanBox.ControlBoundingRectangle.Top - uILayerUpdateContext.ViewOffset.Y);
		}

		private IRadTextBlock CreateHyperlinkTextBox()
		{
			IRadTextBlock textBlock = UIHelper.CreateTextBlock(this.SpanBox, this.CurrentUpdateContext);
			if (UIHelper.ShouldOverrideHyperlinkStyle(observedSpan))
			{
				UIHelper.OverrideHyperlinkStyle(observedSpan, textBlock);
			}
			this.RegisterHyperlinkHandlers(textBlock.GetUIElement());
			textBlock.GetUIElement().SetAssociatedLayoutBox(this.SpanBox);
			return textBlock;
		}

		private bool IsTab(LayoutBox box)
		{
			// True only for a non-null formatting-symbol box whose symbol is Tab.
			return box != null && box is FormattingSymbolLayoutBox && ((FormattingSymbolLayoutBox)box).FormattingSymbol == FormattingSymbols.Tab;
		}

		private void SpanPropertyValueChanged(object sender, StylePropertyChangeEventArgs args)
		{
			this.isInvalidated = true;
		}
	}
}
