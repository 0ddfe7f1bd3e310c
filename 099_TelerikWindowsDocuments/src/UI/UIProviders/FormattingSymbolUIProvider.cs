/*
 * Draws a formatting symbol layout box as a pooled text block. GetUIElements creates the block on
 * its first call and records the box's span and that span's paragraph. Arrange positions the block
 * relative to the view offset, and ReleaseElements resets the block and returns it to the text
 * block pool. IsInvalidated compares the recorded span and paragraph with the box's current ones,
 * so the UI is reported stale when the box is re-associated. GetUIElements has to run before
 * Arrange or ReleaseElements, because they use the block and the stored update context it sets.
 */
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;
using Telerik.Windows.Documents.UI.TextBlocks;

namespace Telerik.Windows.Documents.UI.UIProviders
{
    /// <summary>
    /// Represents UI provider for a <see cref="FormattingSymbolLayoutBox"/>.
    /// </summary>
    public class FormattingSymbolUIProvider : FormattingSymbolUIProviderBase
    {
        public override bool IsInvalidated
        {
            // True when the flag is set, for every section break, or when the box now points to a
            // different span or the span's parent differs from the paragraph recorded at creation.
            get
            {
                // Section break symbols are created per paragraph. So if the associated Span or Paragraph changes, the UI needs to change.
                return this.IsInvalidatedFlag || this.FormattingSymbolBox.IsSectionBreak || this.AssociatedSpan != this.FormattingSymbolBox.AssociatedSpan || this.AssociatedParagraph != this.FormattingSymbolBox.AssociatedSpan.Parent;
            }
        }

        /// <summary>
        /// Gets the associated <see cref="IRadTextBlock"/> instance.
        /// </summary>
        public IRadTextBlock FormattingSymbolTextBlock { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormattingSymbolUIProvider"/> class.
        /// </summary>
        /// <param name="symbolBox">The symbol box.</param>
        public FormattingSymbolUIProvider(FormattingSymbolLayoutBox symbolBox)
        {
            this.FormattingSymbolBox = symbolBox;
        }

        public override IEnumerable<UIElement> GetUIElements(UILayerUpdateContext context)
        {
            this.CurrentUpdateContext = context;

            if (this.FormattingSymbolTextBlock == null)
            {
                this.FormattingSymbolTextBlock = UIHelper.CreateFormattingSymbolTextBlock(this.FormattingSymbolBox, context);

                this.AssociatedSpan = this.FormattingSymbolBox.AssociatedSpan;
                this.AssociatedParagraph = this.AssociatedSpan.Parent as Paragraph;
                // A cloned box starts out invalidated; a block created for an original box counts
                // as up to date.
                this.IsInvalidatedFlag = this.FormattingSymbolBox.IsClone;
            }

            // This check runs on every call, not only at creation, so a block that is handed out
            // again gets the hyperlink style override each time.
            if (UIHelper.ShouldOverrideHyperlinkStyle(this.AssociatedSpan))
            {
                UIHelper.OverrideHyperlinkStyle(this.AssociatedSpan, this.FormattingSymbolTextBlock);
            }

            yield return this.FormattingSymbolTextBlock.GetUIElement();
        }

        /// <summary>
        /// Gives an opportunity to release the UI elements.
        /// </summary>
        public override void ReleaseElements()
        {
            this.AssociatedSpan = null;
            this.AssociatedParagraph = null;
            // Clip and render transform are cleared before pooling, so whoever next takes this
            // text block from the pool does not inherit them.
            this.FormattingSymbolTextBlock.SetClip(null);
            this.FormattingSymbolTextBlock.GetUIElement().ClearValue(UIElement.RenderTransformOriginProperty);
            this.FormattingSymbolTextBlock.GetUIElement().ClearValue(UIElement.RenderTransformProperty);

            this.CurrentUpdateContext.ObjectPool.ReleaseObject(this.FormattingSymbolTextBlock, ObjectPool.PoolId.TextBlockPool);
            this.FormattingSymbolTextBlock = null;
        }

        public override void Arrange(UILayerUpdateContext uILayerUpdateContext)
        {
            Point position = this.CalculateOffset(uILayerUpdateContext);
            UIHelper.SetTextBlockPosition(this.FormattingSymbolTextBlock, position.X, position.Y);
        }

        private Point CalculateOffset(UILayerUpdateContext uILayerUpdateContext)
        {
            Point position = new Point
            {
                X = this.FormattingSymbolBox.ControlBoundingRectangle.Left - uILayerUpdateContext.ViewOffset.X,
                Y = this.FormattingSymbolBox.ControlBoundingRectangle.Top - uILayerUpdateContext.ViewOffset.Y,
            };

            if (this.FormattingSymbolBox.FormattingSymbol == FormattingSymbols.Tab)
            {
                SizeF size = this.FormattingSymbolBox.DesiredSize;
                Size textBlockSize = UIHelper.TabTextBlockSize;
                // Example: a box 40 wide and a block 20 wide give widthDiff 20, halved to 10,
                // which centres the block. A box 12 wide gives -8, so the clip keeps block x 8 to
                // 20 and X moves left by 8, which shows the last 12 units at the box's left edge.
                double widthDiff = size.Width - textBlockSize.Width;
                if (widthDiff >= 0)
                {
                    widthDiff /= 2;
                    this.FormattingSymbolTextBlock.SetClip(null);
                }
                else
                {
                    this.FormattingSymbolTextBlock.SetClip(new Rect(widthDiff * -1, 0, size.Width, textBlockSize.Height));
                }

                position.X += widthDiff;
                // The block's top is placed (BaselineOffset - block height) / 2 below the line's
                // Y, which centres it between the line top and the baseline.
                position.Y = DocumentPositionLocationHelper.GetLineY(this.FormattingSymbolBox) - uILayerUpdateContext.ViewOffset.Y +
                    (this.FormattingSymbolBox.LineInfo.BaselineOffset - textBlockSize.Height) / 2;
            }

            return position;
        }
    }
}
