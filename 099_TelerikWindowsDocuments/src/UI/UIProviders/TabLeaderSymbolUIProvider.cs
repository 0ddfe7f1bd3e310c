namespace Telerik.Windows.Documents.UI.UIProviders
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Model.Styles;
    using Telerik.Windows.Documents.UI.Layers;
    using Telerik.Windows.Documents.UI.TextBlocks;

    /// <summary>
    /// Providers the needed UI elements for all the tab leader symbols in a <see cref="Telerik.Windows.Documents.Layout.FormattingSymbolLayoutBox"/>.
    /// </summary>
    public class TabLeaderSymbolUIProvider : FormattingSymbolUIProviderBase
    {
        /// <summary>
        /// Gets a Boolean value indicating whether the IUIProvider is in an invalid state.
        /// </summary>
        public override bool IsInvalidated
        {
            get
            {
                // Any recorded span or paragraph change invalidates at once; otherwise every value
                // cached in GetUIElements must still match the layout box.
                if (!this.IsInvalidatedFlag)
                {
                    if (this.AssociatedSpan == this.FormattingSymbolBox.AssociatedSpan &&
                        this.AssociatedParagraph == this.FormattingSymbolBox.AssociatedSpan.Parent &&
                        this.ShowFormattingSymbolsLastEvaluatedValue == this.CurrentUpdateContext.Presenter.Owner.Document.ShowFormattingSymbols &&
                        (this.FormattingSymbolBox.TabStop == null ||
                         this.TabStopLeaderLastEvaluatedValue == this.FormattingSymbolBox.TabStop.TabStopLeader) &&
                        (this.FormattingSymbolBox.TabStop == null || this.TabStopPositionLastEvaluatedValue == this.FormattingSymbolBox.TabStop.Position) &&
                        this.FormattingSymbolBox != null &&
                        this.TabStopWidthLastEvaluatedValue == this.FormattingSymbolBox.BoundingRectangle.Width)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Gets the <see cref="IRadTextBlock"/> indicating the start of the tab or the end of the tab.
        /// </summary>
        public IRadTextBlock TabSymbolTextBlock { get; private set; }

        /// <summary>
        /// Gets a Boolean value indicating the value of the FormattingSymbolsVisibilty property at the last evaluation.
        /// </summary>
        public bool ShowFormattingSymbolsLastEvaluatedValue { get; private set; }

        /// <summary>
        /// Gets the TabStop at which the tab is at the last evaluation.
        /// </summary>
        public TabStopLeader TabStopLeaderLastEvaluatedValue { get; private set; }

        /// <summary>
        /// Gets the TabStopPosition at which the tab is at the last evaluation.
        /// </summary>
        public double TabStopPositionLastEvaluatedValue { get; private set; }

        /// <summary>
        /// Gets the TabStopWidth at which the tab is at the last evaluation.
        /// </summary>
        public double TabStopWidthLastEvaluatedValue { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TabLeaderSymbolUIProvider"/> class.
        /// </summary>
        /// <param name="formattingSymbolLayoutBox">The <see cref="FormattingSymbolLayoutBox"/> object used to retrieve information for the TabSymbolProvider.</param>
        public TabLeaderSymbolUIProvider(FormattingSymbolLayoutBox formattingSymbolLayoutBox)
        {
            this.FormattingSymbolBox = formattingSymbolLayoutBox;
        }

        public override IEnumerable<UIElement> GetUIElements(UILayerUpdateContext context)
        {
            this.CurrentUpdateContext = context;
            // Setup runs once; a null text block means the elements were released or were never
            // created.
            if (this.TabSymbolTextBlock == null)
            {
                this.AssociatedSpan = this.FormattingSymbolBox.AssociatedSpan;
                this.AssociatedParagraph = this.AssociatedSpan.Parent as Paragraph;
                // A text block is created only for a tab whose stop is among the paragraph's
                // actual tab stops; float.MaxValue in GetTabStopsByWidth keeps the width from
                // filtering out any stop.
                if (this.FormattingSymbolBox.FormattingSymbol == FormattingSymbols.Tab && this.AssociatedParagraph != null && this.AssociatedParagraph.GetActualTabStops().GetTabStopsByWidth(float.MaxValue).Contains(this.FormattingSymbolBox.TabStop))
                {
                    // These values are compared in IsInvalidated to detect later changes to the
                    // leader, position or width.
                    this.TabStopLeaderLastEvaluatedValue = this.FormattingSymbolBox.TabStop.TabStopLeader;
                    this.TabStopPositionLastEvaluatedValue = this.FormattingSymbolBox.TabStop.Position;
                    this.TabStopWidthLastEvaluatedValue = this.FormattingSymbolBox.BoundingRectangle.Width;

                    if (this.TabSymbolTextBlock == null)
                    {
                        this.TabSymbolTextBlock = UIHelper.CreateTabRun(this.FormattingSymbolBox, context);
                    }
                }

                // This runs even when no text block was created, so OverrideHyperlinkStyle may
                // receive null.
                if (UIHelper.ShouldOverrideHyperlinkStyle(this.AssociatedSpan))
                {
                    UIHelper.OverrideHyperlinkStyle(this.AssociatedSpan, this.TabSymbolTextBlock);
                }
            }

            if (this.TabSymbolTextBlock != null)
            {
                yield return this.TabSymbolTextBlock.GetUIElement();
            }
        }

        public override void ReleaseElements()
        {
            // Clearing these through their setters also unsubscribes the change handlers.
            this.AssociatedSpan = null;
            this.AssociatedParagraph = null;
            if (this.TabSymbolTextBlock != null)
            {
                // The text block goes back to the shared text block pool, so it must not be used
                // after this.
                this.CurrentUpdateContext.ObjectPool.ReleaseObject(this.TabSymbolTextBlock, ObjectPool.PoolId.TextBlockPool);
                this.TabSymbolTextBlock = null;
            }
        }

        public override void Arrange(UILayerUpdateContext uILayerUpdateContext)
        {
            if (this.TabSymbolTextBlock != null && 
                this.FormattingSymbolBox.FormattingSymbol == FormattingSymbols.Tab &&
                this.AssociatedParagraph != null)
            {
                var offset = this.CalculateOffset(uILayerUpdateContext, true);
                UIHelper.SetTextBlockPosition(this.TabSymbolTextBlock, offset.X, offset.Y);
            }
        }

        private Point CalculateOffset(UILayerUpdateContext uILayerUpdateContext, bool isTabSymbol = false)
        {
            var offset = new Point
            {
                X = this.FormattingSymbolBox.ControlBoundingRectangle.Left - uILayerUpdateContext.ViewOffset.X,
                Y = this.FormattingSymbolBox.ControlBoundingRectangle.Top - uILayerUpdateContext.ViewOffset.Y
            };

            // The symbol-only position applies only to tabs when not drawing the tab symbol;
            // Arrange always passes true and takes the box's top-left.
            if (this.FormattingSymbolBox.FormattingSymbol == FormattingSymbols.Tab && !isTabSymbol)
            {
                // its the vertical line
                var boxSize = this.FormattingSymbolBox.DesiredSize;
                var textSize = UIHelper.TabTextBlockSize;
                // Right-aligns the text inside the box; a box 40 wide and text 10 wide moves it 30
                // right.
                double diff = boxSize.Width - textSize.Width;

                offset.X += diff;
                // Centres the text between the line top and the baseline; a baseline offset of 16
                // and text height 8 put it 4 below the line top.
                offset.Y = DocumentPositionLocationHelper.GetLineY(this.FormattingSymbolBox) - uILayerUpdateContext.ViewOffset.Y + ((this.FormattingSymbolBox.LineInfo.BaselineOffset - textSize.Height) / 2);
            }

            return offset;
        }
    }
}
