/*
 * Draws the heat map's cell labels onto a Canvas through one of two pooled renderers. It uses a
 * ContentPresenterRenderer when the label settings carry a LabelTemplate and a
 * LightTextBlocksRenderer otherwise. RenderLabels creates the renderer lazily once both a surface
 * and settings are present, and that choice then stays fixed until Destroy drops it. Brush and
 * font values are cached here and pushed to the text-block renderer whenever they change and when
 * it is created. Setting them before or after the first render therefore gives the same result.
 */
namespace Telerik.Windows.Controls.HeatMap
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Telerik.Windows.Data;

    internal class CellLabelsRenderer
    {
        private HeatMapCellLabelSettings cellLabelSettingsCache;

        /// <summary>
        /// At most one of these two renderers is non-null at a time: InitializeRenderers creates
        /// exactly one, and Destroy drops both.
        /// </summary>
        private LightTextBlocksRenderer textBlockRenderer;
        private ContentPresenterRenderer contentPresenterRenderer;
        private Canvas renderSurface;
        private Brush foreground;
        private FontFamily fontFamily;
        private double fontSize;
        private FontStyle fontStyle;
        private FontWeight fontWeight;

        internal Canvas RenderSurface
        {
            get
            {
                return this.renderSurface;
            }
            set
            {
                if (this.renderSurface != value)
                {
                    // Destroy runs before the swap so that the existing visuals are removed from
                    // the old surface; the next RenderLabels then builds a renderer bound to the
                    // new one.
                    this.Destroy();

                    this.renderSurface = value;
                }
            }
        }

        internal HeatMapCellLabelSettings CellLabelSettings
        {
            get
            {
                return this.cellLabelSettingsCache;
            }
            set
            {
                if (this.cellLabelSettingsCache != value)
                {
                    this.cellLabelSettingsCache = value;
                    this.OnCellLabelSettingsChanged();
                }
            }
        }

        internal Brush Foreground
        {
            get
            {
                return this.foreground;
            }
            set
            {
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

        internal void RenderLabels(List<HeatMapCellLabelModel> labelModels)
        {
            // Creates the renderer on first use, or returns with none if the surface or the
            // settings are still missing.
            this.InitializeRenderers();

            // If neither renderer exists, labelModels is ignored and nothing is drawn.
            if (this.contentPresenterRenderer != null)
            {
                this.contentPresenterRenderer.RenderVisuals(labelModels);
            }
            else if (this.textBlockRenderer != null)
            {
                this.textBlockRenderer.RenderVisuals(labelModels);
            }
        }

        private void OnForegroundChanged()
        {
            // Any font or brush change pushes all five cached values; the text-block renderer's
            // own setters skip the values that did not change.
            this.SetUpRenderers();
        }

        private void OnFontFamilyChanged()
        {
            this.SetUpRenderers();
        }

        private void OnFontSizeChanged()
        {
            this.SetUpRenderers();
        }

        private void OnFontStyleChanged()
        {
            this.SetUpRenderers();
        }

        private void OnFontWeightChanged()
        {
            this.SetUpRenderers();
        }

        private void OnCellLabelSettingsChanged()
        {
            // Null settings remove all labels from the surface and drop the renderer, so
            // RenderLabels draws nothing until settings are supplied again.
            if (this.cellLabelSettingsCache == null)
            {
                this.Destroy();
                return;
            }
            // With non-null settings, the existing renderer, if any, is kept as it is and only its
            // font values are refreshed.
            this.SetUpRenderers();
        }

        private void Destroy()
        {
            // Visuals are taken off the surface before the renderer references are dropped;
            // otherwise they would stay on the Canvas with nothing left to clear them.
            this.ClearElements();
            if (this.textBlockRenderer != null)
            {
                this.textBlockRenderer = null;
            }

            if (this.contentPresenterRenderer != null)
            {
                this.contentPresenterRenderer = null;
            }
        }

        private void ClearElements()
        {
            if (this.textBlockRenderer != null)
            {
                this.textBlockRenderer.ClearElements();
            }

            if (this.contentPresenterRenderer != null)
            {
                this.contentPresenterRenderer.ClearElements();
            }
        }

        private void InitializeRenderers()
        {
            // An existing renderer is reused as it is, so the template-or-text choice is made once
            // per renderer lifetime.
            if (this.textBlockRenderer != null || this.contentPresenterRenderer != null)
            {
                return;
            }

            if(this.renderSurface == null)
            {
                return;
            }

            if (this.cellLabelSettingsCache == null)
            {
                return;
            }

            // A non-null LabelTemplate selects templated content presenters; otherwise lightweight
            // text blocks show each model's Text.
            if (this.cellLabelSettingsCache.LabelTemplate != null)
            {
                this.contentPresenterRenderer = new ContentPresenterRenderer(this.renderSurface);
            }
            else
            {
                this.textBlockRenderer = new LightTextBlocksRenderer(this.renderSurface);
            }

            // A new text-block renderer receives the cached font values before its first visual
            // exists, so CreateVisual picks them up.
            this.SetUpRenderers();
        }

        private void SetUpRenderers()
        {
            // Only the text-block renderer takes these values; the content presenter path relies
            // on each model's template instead.
            if (this.textBlockRenderer != null)
            {
                this.textBlockRenderer.Foreground = this.foreground;
                this.textBlockRenderer.FontFamily = this.fontFamily;
                this.textBlockRenderer.FontSize = this.fontSize;
                this.textBlockRenderer.FontStyle = this.fontStyle;
                this.textBlockRenderer.FontWeight = this.fontWeight;
            }
        }
    }
}
