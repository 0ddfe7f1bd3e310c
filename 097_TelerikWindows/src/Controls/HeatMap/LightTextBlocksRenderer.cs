/*
 * Shows cell labels as LightTextBlock elements centered within each label's layout slot, reusing
 * the base class pool of visuals. Brush and font values live here. New visuals copy them in
 * CreateVisual, and each setter that sees a different value writes it to every pooled visual,
 * collapsed ones included. Visuals reused later therefore already match.
 */
namespace Telerik.Windows.Controls.HeatMap
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    internal class LightTextBlocksRenderer : VisualsRenderer<LightTextBlock, HeatMapCellLabelModel>
    {
        private Brush foreground;
        private FontFamily fontFamily;
        private double fontSize;
        private FontStyle fontStyle;
        private FontWeight fontWeight;

        public LightTextBlocksRenderer(Canvas renderSurface) : base(renderSurface)
        {
        }

        internal Brush Foreground
        {
            get
            {
                return this.foreground;
            }
            set
            {
                // Setters compare first, so when CellLabelsRenderer pushes all five values, only
                // the values that actually changed touch the visuals.
                if (this.foreground != value)
                {
                    this.foreground = value;
                    this.OnForegroundChanged();
                }
            }
        }

        internal FontFamily FontFamily
        {
            get
            {
                return this.fontFamily;
            }
            set
            {
                if (this.fontFamily != value)
                {
                    this.fontFamily = value;
                    this.OnFontFamilyChanged();
                }
            }
        }

        internal double FontSize
        {
            get
            {
                return this.fontSize;
            }
            set
            {
                if (this.fontSize != value)
                {
                    this.fontSize = value;
                    this.OnFontSizeChanged();
                }
            }
        }

        internal FontStyle FontStyle
        {
            get
            {
                return this.fontStyle;
            }
            set
            {
                if (this.fontStyle != value)
                {
                    this.fontStyle = value;
                    this.OnFontStyleChanged();
                }
            }
        }

        internal FontWeight FontWeight
        {
            get
            {
                return this.fontWeight;
            }
            set
            {
                if (this.fontWeight != value)
                {
                    this.fontWeight = value;
                    this.OnFontWeightChanged();
                }
            }
        }

        protected override LightTextBlock CreateVisual()
        {
            // Copies the current cached values, so a visual created after a setter ran matches
            // those already in the pool.
            return new LightTextBlock()
            {
                Foreground = this.foreground,
                FontFamily = this.fontFamily,
                FontSize = this.fontSize,
                FontStyle = this.fontStyle,
                FontWeight = this.fontWeight
            };
        }

        protected override void UpdateVisual(LightTextBlock visual, HeatMapCellLabelModel model, int modelIndex)
        {
            if (model == null)
            {
                // A null model clears the text and leaves the position unchanged.
                visual.Text = string.Empty;
            }
            else
            {
                visual.Text = model.Text;
                // Text is set before PrepareForLayout, and DesiredSizeInternal is read afterwards;
                // the centering below uses that size.
                visual.PrepareForLayout();

                // This is the leftover space in the slot, which is negative when the text is
                // larger than the slot.
                double additionalWidth = model.LayoutSlot.Width - visual.DesiredSizeInternal.Width;
                double additionalHeight = model.LayoutSlot.Height - visual.DesiredSizeInternal.Height;

                // Half the leftover goes on each side. Example: slot X 10, width 50 and text width
                // 20 give leftover 30 and left 25. A text width of 70 gives leftover -20 and left
                // 0, so the text overhangs the slot by 10 on each side.
                double left = model.LayoutSlot.X + additionalWidth / 2;
                double top = model.LayoutSlot.Y + additionalHeight / 2;

                VisualsRendererHelper.UpdateLayouSlot(visual, left, top);
            }
        }

        private void OnForegroundChanged()
        {
            // Loops over the whole pool, not just the visible visuals.
            foreach (var visual in this.visuals)
            {
                visual.Foreground = this.foreground;
            }
        }

        private void OnFontFamilyChanged()
        {
            foreach (var visual in this.visuals)
            {
                visual.FontFamily = this.fontFamily;
            }
        }

        private void OnFontSizeChanged()
        {
            foreach (var visual in this.visuals)
            {
                visual.FontSize = this.fontSize;
            }
        }

        private void OnFontStyleChanged()
        {
            foreach (var visual in this.visuals)
            {
                visual.FontStyle = this.fontStyle;
            }
        }

        private void OnFontWeightChanged()
        {
            foreach (var visual in this.visuals)
            {
                visual.FontWeight = this.fontWeight;
            }
        }
    }
}
