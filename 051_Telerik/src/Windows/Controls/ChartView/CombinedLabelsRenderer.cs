/*
 * Renders 3D chart labels through one of two child renderers chosen on demand. A
 * ContentPresenterRenderer is used when a LabelTemplate is set; otherwise a
 * LightTextBlocksRenderer is used, built with the numeric format and given the font settings.
 * Every appearance setter throws the current child away after clearing its elements, and the next
 * Render or Measure builds a new one from the current field values. Nothing is built until a
 * render surface exists, and surface changes are passed on to whichever child exists.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class CombinedLabelsRenderer : RendererBase3D
    {
        #region --- Fields ---

        /// <summary>
        /// At most one of these two is non-null at a time, because InitializeRenderers creates only
        /// one and DestroyRenderers resets both.
        /// </summary>
        LightTextBlocksRenderer textBlockRenderer;
        ContentPresenterRenderer contentPresenterRenderer;

        DataTemplate labelTemplate;       

        Brush foreground;
        FontFamily fontFamily;
        double fontSize;
        FontStyle fontStyle;

        FontWeight fontWeight;
        Thickness margin;
        string numericFormat;

        #endregion

        internal Brush Foreground
        {
            get
            {
                return this.foreground;
            }
            set
            {
                // As with the other appearance setters, only a real change destroys the renderers,
                // so assigning the same value again keeps the existing label elements.
                if (this.foreground != value)
                {
                    this.foreground = value;
                    this.OnAppearancePropertyChanged();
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
                    this.OnAppearancePropertyChanged();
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
                    this.OnAppearancePropertyChanged();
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
                    this.OnAppearancePropertyChanged();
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
                    this.OnAppearancePropertyChanged();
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
                if (this.margin != value)
                {
                    this.margin = value;
                    this.OnAppearancePropertyChanged();
                }
            }
        }


        internal DataTemplate LabelTemplate
        {
            get
            {
                return this.labelTemplate;
            }

            set
            {
                // A template switches rendering to ContentPresenterRenderer at the next
                // initialisation, and null switches it back to text blocks.
                if (this.labelTemplate != value)
                {
                    this.labelTemplate = value;
                    this.OnAppearancePropertyChanged();
                }
            }            
        }

        internal string NumericFormat
        {
            get
            {
                return this.numericFormat;
            }

            set
            {
                if (this.numericFormat != value)
                {
                    this.numericFormat = value;
                    // The numeric format reaches a LightTextBlocksRenderer only through its
                    // constructor, so a change has to go through a rebuild.
                    this.OnAppearancePropertyChanged();
                }
            }
        }

        internal override void OnRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface)
        {
            base.OnRenderSurfaceChanged(oldRenderSurface, newRenderSurface);

            // The children are pointed at the new surface. If no child exists yet,
            // InitializeRenderers reads this.RenderSurface when it next runs.
            if (this.textBlockRenderer != null)
            {
                this.textBlockRenderer.RenderSurface = newRenderSurface;
            }
            if (this.contentPresenterRenderer != null)
            {
                this.contentPresenterRenderer.RenderSurface = newRenderSurface;
            }
        }        
        
        internal void Render(IEnumerable labelModels, bool isVisible)
        {           
            // The child is built on first use or after an appearance change. With no surface,
            // neither child exists and the call draws nothing.
            this.InitializeRenderers();

            // The template renderer takes precedence, matching the choice made in
            // InitializeRenderers.
            if (this.contentPresenterRenderer != null)
            {
                this.contentPresenterRenderer.Render(labelModels, isVisible);
            }
            else if (this.textBlockRenderer != null)
            {
                this.textBlockRenderer.Render(labelModels, isVisible);
            }
        }

        /// <summary>
        /// Called with no RenderSurface, InitializeRenderers creates nothing, and an empty size
        /// is returned.
        /// </summary>
        internal RadSize Measure(ILabelModel3D label)
        {
            this.InitializeRenderers();

            if (this.contentPresenterRenderer != null)
            {
                return this.contentPresenterRenderer.Measure(label);
            }
            else if (this.textBlockRenderer != null)
            {
                RadSize textBlockSize = this.textBlockRenderer.Measure(label);
                return textBlockSize;
            }

            return new RadSize();
        }

        private void OnAppearancePropertyChanged()
        {
            // Changes are not pushed into the existing child. Rebuilding makes the template,
            // format and font settings all come from the current fields.
            this.DestroyRenderers();            
        }       

        private void DestroyRenderers()
        {
            // Elements are cleared while the references still exist. Once the references are null,
            // the old renderers can no longer be asked to remove what they added to the surface.
            this.ClearElements();

            this.textBlockRenderer = null;
            this.contentPresenterRenderer = null;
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
            // A child that already exists is kept until an appearance change destroys it.
            if (this.textBlockRenderer != null || this.contentPresenterRenderer != null)
            {
                return;
            }

            // Without a surface the children would have nowhere to add visuals, so creation waits;
            // a later call made after the surface is set builds them.
            if (this.RenderSurface == null)
            {
                return;
            }

            if (this.labelTemplate != null)
            {
                this.contentPresenterRenderer = new ContentPresenterRenderer();
                this.contentPresenterRenderer.Template = this.labelTemplate;
                this.contentPresenterRenderer.RenderSurface = this.RenderSurface;
            }
            else
            {
                this.textBlockRenderer = new LightTextBlocksRenderer(this.numericFormat);
                this.textBlockRenderer.RenderSurface = this.RenderSurface;
            }

            this.SetUpRenderers();
        }

        private void SetUpRenderers()
        {
            // Only the text block renderer receives the foreground, font and margin values; the
            // content presenter renderer receives none of them.
            if (this.textBlockRenderer != null)
            {
                this.textBlockRenderer.Foreground = this.foreground;
                this.textBlockRenderer.FontFamily = this.fontFamily;
                this.textBlockRenderer.FontSize = this.fontSize;
                this.textBlockRenderer.FontStyle = this.fontStyle;
                this.textBlockRenderer.FontWeight = this.fontWeight;
                this.textBlockRenderer.Margin = this.margin;               
            }
        }
    }
}
