/*
 * Creates and positions lightweight text visuals for 3D chart labels. Each label model gets a
 * LightTextBlock, chosen by its index from the base renderer's visuals. The label content is
 * formatted as text, and the visual is then centred in the label's layout slot. The renderer holds
 * one set of text settings. New visuals copy them at creation, and each setter pushes a changed
 * value onto every visual already in the collection. Measure and UpdateVisual use the same
 * set-text-and-prepare step, so the size measured for a label is the size it is later positioned
 * with.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <exclude/>
    internal class LightTextBlocksRenderer : VisualsRenderer<LightTextBlock, ILabelModel3D>
    {
        /// <summary>
        /// The shared text settings start at type defaults (null references, zero size) until a
        /// setter assigns them.
        /// </summary>
        private Brush foreground;
        private FontFamily fontFamily;
        private double fontSize;
        private FontStyle fontStyle;
        private FontWeight fontWeight;
        /// <summary>
        /// When this is null, content is shown through ToString. Otherwise the content is cast to
        /// double and formatted with this string.
        /// </summary>
        private string numericFormat;
        private Thickness margin;

        /// <exclude/>
        public LightTextBlocksRenderer(string numericFormat)
        {
            this.numericFormat = numericFormat;
        }

        internal Brush Foreground
        {
            get
            {
                return this.foreground;
            }

            set
            {
                // Brushes are compared by reference, so assigning a different but identical brush
                // still updates every visual.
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
                // The comparison is exact, so any change, however small, walks all visuals.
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

        internal Thickness Margin
        {
            get
            {
                return this.margin;
            }

            set
            {
                // The margin is also used when positioning in UpdateVisual, so changing it shifts
                // where each label is placed on the next update.
                if (this.margin != value)
                {
                    this.margin = value;
                    this.OnMarginChanged();
                }
            }
        }

        /// <summary>
        /// Measure gets or creates the visual for label.Index and gives it the formatted text. It
        /// prepares the visual for layout and copies its desired size into a RadSize.
        /// </summary>
        internal RadSize Measure(ILabelModel3D label)
        {
            LightTextBlock visual = this.GetOrCreateVisual(label.Index);
            this.UpdateContentAndPrepare(visual, label.Content);

            var size = new RadSize(visual.DesiredSizeInternal.Width, 
                visual.DesiredSizeInternal.Height);

            return size;
        }

        /// <exclude/>
        protected override LightTextBlock CreateVisual()
        {
            // Settings are copied at creation, so visuals made after a setter call match the
            // visuals already updated by the change loops.
            return new LightTextBlock()
            {
                Foreground = this.foreground,
                FontFamily = this.fontFamily,
                FontSize = this.fontSize,
                FontStyle = this.fontStyle,
                FontWeight = this.fontWeight,
                Margin = this.margin
            };
        }

        /// <exclude/>
        protected override void UpdateVisual(LightTextBlock visual, ILabelModel3D model, int index)
        {
            base.UpdateVisual(visual, model, index);

            // A null model clears the text but leaves the visual's position as it was.
            if (model == null)
            {
                visual.Text = string.Empty;
                return;
            }

            this.UpdateContentAndPrepare(visual, model.Content);

            // cellWidth and cellHeight are the spare room in the slot, and half of each is added
            // to the slot origin to centre the text. Example: slot X 100 and width 60 with text
            // width 20 gives cellWidth 40 and xSnapped 120, so the text spans 120 to 140.
            double cellWidth = model.LayoutSlot.Width - visual.DesiredSizeInternal.Width;
            double cellHeight = model.LayoutSlot.Height - visual.DesiredSizeInternal.Height;

            double xSnapped = model.LayoutSlot.X + (cellWidth / 2);
            double ySnapped = model.LayoutSlot.Y + (cellHeight / 2);

            // Only the left and top margins offset the position; the right and bottom margins are
            // not used here.
            VisualsRendererHelper.UpdateLayouSlot(visual, xSnapped - this.margin.Left, ySnapped - this.margin.Top);
        }

        /// <summary>
        /// Each of these change handlers walks the visuals collection and applies one setting to
        /// every visual in it.
        /// </summary>
        private void OnForegroundChanged()
        {
            foreach (LightTextBlock visual in this.visuals)
            {
                visual.Foreground = this.foreground;
            }
        }

        private void OnFontFamilyChanged()
        {
            foreach (LightTextBlock visual in this.visuals)
            {
                visual.FontFamily = this.fontFamily;
            }
        }

        private void OnFontSizeChanged()
        {
            foreach (LightTextBlock visual in this.visuals)
            {
                visual.FontSize = this.fontSize;
            }
        }

        private void OnFontStyleChanged()
        {
            foreach (LightTextBlock visual in this.visuals)
            {
                visual.FontStyle = this.fontStyle;
            }
        }

        private void OnFontWeightChanged()
        {
            foreach (LightTextBlock visual in this.visuals)
            {
                visual.FontWeight = this.fontWeight;
            }
        }

        private void OnMarginChanged()
        {
            foreach (LightTextBlock visual in this.visuals)
            {
                visual.Margin = this.margin;
            }
        }

        /// <summary>
        /// The text must be set before PrepareForLayout so that the desired size read afterwards
        /// reflects the new content.
        /// </summary>
        private void UpdateContentAndPrepare(LightTextBlock visual, object content)
        {
            visual.Text = this.GetFormattedContent(content);
            visual.PrepareForLayout();
        }

        private string GetFormattedContent(object content)
        {
            // With a format, the content must be a boxed double, or the cast throws. Without a
            // format, null content gives null text. Example: format "F2" and content 3.14159 give
            // 3.14 in the current culture.
            string contentString = (this.numericFormat == null) ? (content != null ? content.ToString() : null) : ((double)content).ToString(numericFormat);
            return contentString;
        }
    }
}
