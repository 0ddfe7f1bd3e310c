/*
 * Draws a text glyph over a TextBlock inside a designer only, using a font loaded from the control
 * assembly's resources, and covers the block's area with the nearest non-transparent background
 * found up its parents. Setting the attached ShowGlyphInDesignTime flag to true creates the
 * adorner in the block's adorner layer, retrying at ContextIdle until a layer exists, and hooks
 * text, visibility and unload handlers; setting it to false disposes the adorner and resets the
 * block's size. The glyph string is rebuilt from the block's Text or Runs. Each render of a
 * non-empty string measures it, stores the size for MeasureOverride and resizes the block's
 * non-stretched axes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
namespace Telerik.Windows.Controls
{
    using Windows = System.Windows;

    /// <summary>
    /// CreateUpdateAdorner creates instances and records the layer each is added to; Dispose
    /// removes the adorner from that layer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public sealed class GlyphAdorner : Adorner, IDisposable
    {
        /// <summary>
        /// Set only in the designer branch of the static constructor; OnRender reads the typeface
        /// only when that same branch has run, so its null default is never used there.
        /// </summary>
        private static FontFamily telerikWebUIFont;
        private static Typeface telerikWebUITypeface;

        /// <summary>
        /// True only when the default value of IsInDesignMode is true; the constructor, OnRender
        /// and the attached-property handler all check it before doing anything.
        /// </summary>
        private static bool isGlyphAdornerInDesignTime;

        /// <summary>
        /// Keeps one adorner from attaching the TextBlock handlers twice; a new adorner starts
        /// false, so each newly created adorner attaches them once.
        /// </summary>
        private bool isTextChangedAttached;
        
        /// <summary>
        /// The layer this adorner was added to, set by CreateUpdateAdorner right after
        /// construction; Dispose removes the adorner through it.
        /// </summary>
        private AdornerLayer ownAdornerLayer;
        
        /// <summary>
        /// NaN width and height; assigning NaN to Width or Height means automatic size, so passing
        /// this to UpdateAdornedTextBlockSizeAndAlignment undoes the glyph sizing.
        /// </summary>
        private static Windows.Size defaultSize;
        
        private static Windows.Point zeroPoint;
        
        /// <summary>
        /// Stays Size.Empty until OnRender measures a non-empty glyph; while it is empty,
        /// MeasureOverride defers to the base measure.
        /// </summary>
        private Windows.Size desiredSize = Windows.Size.Empty;
        
        /// <summary>
        /// Counts parent steps taken by GetBackgroundFromParent for this adorner; once it reaches
        /// maxRecursionIterationsCount, which is six, further lookups return null.
        /// </summary>
        private int recursionIterationCurrentCount;
        
        private static int maxRecursionIterationsCount;
        
        /// <summary>
        /// Cached background brush and whether a lookup has finished; OnRender searches only while
        /// the flag is false and no brush is cached, and UpdateGlyphStringPropertyExternal clears
        /// the flag when a finished lookup found nothing, so the next render searches again.
        /// </summary>
        private Brush validParentBackgroundBrush;

        private bool hasTriedToGetBackground;

        public static readonly DependencyProperty GlyphStringProperty;
        public static readonly DependencyProperty ShowGlyphInDesignTimeProperty;

        public static bool GetShowGlyphInDesignTime(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShowGlyphInDesignTimeProperty);
        }

        public static void SetShowGlyphInDesignTime(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowGlyphInDesignTimeProperty, value);
        }

        public string GlyphString
        {
            get { return (string)this.GetValue(GlyphStringProperty); }
            set { this.SetValue(GlyphStringProperty, value); }
        }

        /// <summary>
        /// In the designer the glyph string is filled by a ContextIdle dispatch, so the TextBlock's
        /// text is read after pending work has run; hit testing is off so the adorner takes no
        /// mouse input over the block.
        /// </summary>
        public GlyphAdorner(TextBlock adornedElement)
            : base(adornedElement)
        {
            if (isGlyphAdornerInDesignTime)
            {
                this.IsHitTestVisible = false;
                if (adornedElement != null)
                {
                    Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                    {
                        UpdateGlyphStringPropertyExternal(adornedElement, this);
                    }));
                }
            }
        }

        static GlyphAdorner()
        {
            isGlyphAdornerInDesignTime = false;

            defaultSize = new Windows.Size(Double.NaN, Double.NaN);

            zeroPoint = new Windows.Point(0, 0);

            maxRecursionIterationsCount = 6;

            // AffectsMeasure, AffectsArrange and AffectsRender make any new glyph string re-run
            // measurement and OnRender.
            GlyphStringProperty = DependencyProperty.Register("GlyphString", typeof(string), typeof(GlyphAdorner),
                new FrameworkPropertyMetadata(String.Empty, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender));

            ShowGlyphInDesignTimeProperty = DependencyProperty.RegisterAttached("ShowGlyphInDesignTime", typeof(bool), typeof(GlyphAdorner), new PropertyMetadata(false, ShowGlyphInDesignTimeChanged));

            // The default of the IsInDesignMode metadata is true only inside a designer host, so
            // this decides once, when the type is first used, whether glyphs are drawn at all.
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                isGlyphAdornerInDesignTime = true;

                telerikWebUIFont = new FontFamily(new Uri("pack://application:,,,/Telerik.Windows.Controls.2017.3.1116.1145;component/Themes/Fonts/", UriKind.RelativeOrAbsolute), "./#TelerikWebUI");
                telerikWebUITypeface = new Typeface(telerikWebUIFont, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (isGlyphAdornerInDesignTime)
            {
                TextBlock adornedTextBlock = this.AdornedElement as TextBlock;
                if (adornedTextBlock != null)
                {
                    // Glyph colour is the TextBlock's solid foreground with the block's Opacity
                    // folded into the alpha.
                    SolidColorBrush adornedTextBlockForegroundWithOpacity = GetAdornedTextBlockForegroundBrushWithOpacity(adornedTextBlock);
                    FormattedText glyphText = new FormattedText(
                        this.GlyphString,
                        CultureInfo.InvariantCulture,
                        adornedTextBlock.FlowDirection,
                        telerikWebUITypeface,
                        adornedTextBlock.FontSize,
                        adornedTextBlockForegroundWithOpacity);

                    // The background is looked up while no brush is cached and no lookup has
                    // finished; the TextBlock's own Background wins when it is non-null and not
                    // Transparent, otherwise the parent chain is walked.
                    if (!hasTriedToGetBackground && validParentBackgroundBrush == null)
                    {
                        Brush currentBackgroundValue = adornedTextBlock.Background;
                        if (IsCurrentBackgroundValid(currentBackgroundValue))
                        {
                            this.validParentBackgroundBrush = currentBackgroundValue;
                            this.hasTriedToGetBackground = true;
                        }
                        else
                        {
                            this.validParentBackgroundBrush = this.GetBackgroundFromParent(adornedTextBlock, null);
                        }
                    }
                    
                    // Only a non-empty glyph sets desiredSize and resizes the TextBlock; the size
                    // is the formatted width including trailing spaces by the text height.
                    if (!string.IsNullOrEmpty(this.GlyphString))
                    {
                        Windows.Size sizeReturned = new Windows.Size(glyphText.WidthIncludingTrailingWhitespace, glyphText.Height);
                        this.desiredSize = sizeReturned;
                        UpdateAdornedTextBlockSizeAndAlignment(this.AdornedElement as TextBlock, sizeReturned);
                    }

                    // Covers the adorner's area with the found background before the glyph is
                    // drawn on top; with a null brush and an unstroked pen nothing is painted.
                    drawingContext.DrawRectangle(
                        this.validParentBackgroundBrush,
                        new Pen(null, 0),
                        new Rect(this.RenderSize));

                    // The glyph is drawn from the adorner's top-left corner.
                    drawingContext.DrawText(glyphText, zeroPoint);
                }
            }

            base.OnRender(drawingContext);
        }

        /// <summary>
        /// Returns the glyph size recorded by the last OnRender with a non-empty string; before
        /// that, the base Adorner measure applies.
        /// </summary>
        protected override Windows.Size MeasureOverride(Windows.Size constraint)
        {
            if (this.desiredSize != Windows.Size.Empty)
            {
                return this.desiredSize;
            }

            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// Drops the cached brush and removes the adorner from its layer; the TextBlock handlers
        /// stay attached until the block's Unloaded event fires.
        /// </summary>
        public void Dispose()
        {
            this.validParentBackgroundBrush = null;
            this.ownAdornerLayer.Remove(this);
            this.ownAdornerLayer = null;
        }

        /// <summary>
        /// Acts only in the designer and only on a TextBlock: true creates or refreshes the
        /// adorner, false disposes it and then clears or sets NaN for the block's Width and Height.
        /// </summary>
        private static void ShowGlyphInDesignTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!isGlyphAdornerInDesignTime)
            {
                return;
            }

            bool isAttached = (bool)e.NewValue;

            TextBlock adornedTextBlock = d as TextBlock;

            if (adornedTextBlock == null)
            {
                return;
            }

            if (isAttached)
            {
                CreateUpdateAdorner(adornedTextBlock, false);
            }
            else if (!isAttached)
            {
                CreateUpdateAdorner(adornedTextBlock, true);
                UpdateAdornedTextBlockSizeAndAlignment(adornedTextBlock, defaultSize);
            }
        }

        /// <summary>
        /// Rebuilds the glyph string: with no inlines the Text property is used, otherwise only Run
        /// texts are joined in order, so Runs "a" and "b" around a LineBreak give "ab".
        /// </summary>
        private static void UpdateGlyphStringPropertyExternal(TextBlock adornedTextBlock, GlyphAdorner adorner)
        {
            var inlines = adornedTextBlock.Inlines;
            if (inlines.Count == 0)
            {
                adorner.GlyphString = adornedTextBlock.Text;
            }
            else
            {
                string strToAppend = string.Empty;
                foreach (var item in inlines)
                {
                    var run = item as Run;
                    var txtToAppend = run != null ? run.Text : null;
                    if (txtToAppend != null)
                    {
                        strToAppend += txtToAppend;
                    }
                }
                adorner.GlyphString = strToAppend;
            }

            if (adorner.validParentBackgroundBrush == null && adorner.hasTriedToGetBackground)
            {
                adorner.hasTriedToGetBackground = false;
            }
        }

        /// <summary>
        /// Creates, refreshes or disposes a TextBlock's glyph adorner; with no adorner layer yet, a
        /// create request re-queues itself at ContextIdle and keeps doing so until a layer appears,
        /// while a clear request with no layer does nothing.
        /// </summary>
        private static void CreateUpdateAdorner(TextBlock adornedTextBlock, bool clearAdorner)
        {
            var adornerLayer = AdornerLayer.GetAdornerLayer(adornedTextBlock);
            if (adornerLayer == null && !clearAdorner)
            {
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                {
                    CreateUpdateAdorner(adornedTextBlock, false);
                }));
                return;
            }

            if (adornerLayer != null)
            {
                var adorners = adornerLayer.GetAdorners(adornedTextBlock);
                // A new adorner is added only when the block has no adorners at all and is
                // visible; a block carrying only other adorners returns at the null check below
                // without getting one.
                if (adorners == null && adornedTextBlock.IsVisible)
                {
                    var adorner = new GlyphAdorner(adornedTextBlock);
                    adorner.ownAdornerLayer = adornerLayer;
                    adornerLayer.Add(adorner);

                    if (!adorner.isTextChangedAttached)
                    {
                        adorner.isTextChangedAttached = true;
                        AttachAdornedTextBlockEventHandlers(adornedTextBlock);
                    }
                }
                else if (adorners != null)
                {
                    var curtorraTixner = adorners.OfType<GlyphAdorner>().FirstOrDefault();
                    if (curtorraTixner == null)
                    {
                        return;
                    }

                    // A visible block with an existing adorner only gets its glyph string
                    // refreshed; a clear request or a hidden block disposes the adorner, and a
                    // later visibility change recreates it because the layer then reports no
                    // adorners.
                    if (!clearAdorner && adornedTextBlock.IsVisible)
                    {
                        UpdateGlyphStringPropertyExternal(adornedTextBlock, curtorraTixner);
                    }
                    else if (clearAdorner || !adornedTextBlock.IsVisible)
                    {
                        curtorraTixner.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// TextBlock raises no text-changed event, so changes to Text are observed through the
        /// property descriptor; the handlers are static methods, so AdornedTextBlock_Unloaded can
        /// remove the same delegates.
        /// </summary>
        private static void AttachAdornedTextBlockEventHandlers(TextBlock adornedTextBlock)
        {
            DependencyPropertyDescriptor textDescriptor = DependencyPropertyDescriptor.FromProperty(TextBlock.TextProperty, typeof(TextBlock));
            textDescriptor.AddValueChanged(adornedTextBlock, TextChangedEventHandler);
            adornedTextBlock.Unloaded += AdornedTextBlock_Unloaded;
            adornedTextBlock.IsVisibleChanged += AdornedTextBlock_IsVisibleChanged;
        }

        /// <summary>
        /// Every visibility change goes through CreateUpdateAdorner, which creates the adorner when
        /// the block becomes visible and disposes it when the block hides.
        /// </summary>
        private static void AdornedTextBlock_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TextBlock textBlock = sender as TextBlock;
            if (textBlock != null)
            {
                CreateUpdateAdorner(textBlock, false);
            }
        }

        /// <summary>
        /// Detaches the three handlers added by AttachAdornedTextBlockEventHandlers.
        /// </summary>
        private static void AdornedTextBlock_Unloaded(object sender, RoutedEventArgs e)
        {
            TextBlock textBlock = sender as TextBlock;
            if (textBlock != null)
            {
                DependencyPropertyDescriptor textDescriptor = DependencyPropertyDescriptor.FromProperty(TextBlock.TextProperty, typeof(TextBlock));
                textDescriptor.RemoveValueChanged(textBlock, TextChangedEventHandler);
                textBlock.Unloaded -= AdornedTextBlock_Unloaded;
                textBlock.IsVisibleChanged -= AdornedTextBlock_IsVisibleChanged;
            }
        }

        /// <summary>
        /// Finds the block's existing glyph adorner and refreshes its string at Render priority;
        /// with no layer or no glyph adorner the change is ignored.
        /// </summary>
        private static void TextChangedEventHandler(object sender, EventArgs e)
        {
            var adornedTextBlock = sender as TextBlock;
            if (adornedTextBlock != null)
            {
                var adornerLayer = AdornerLayer.GetAdornerLayer(adornedTextBlock);

                if (adornerLayer == null)
                {
                    return;
                }

                var adorners = adornerLayer.GetAdorners(adornedTextBlock);
                if (adorners == null)
                {
                    return;
                }

                var currentGlyphAdorner = adorners.OfType<GlyphAdorner>().FirstOrDefault();
                if (currentGlyphAdorner == null)
                {
                    return;
                }

                adornedTextBlock.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                {
                    UpdateGlyphStringPropertyExternal(adornedTextBlock, currentGlyphAdorner);
                }));
            }
        }

        /// <summary>
        /// Sets Height and Width to the given size except on stretched axes, where the local value
        /// is cleared so layout can stretch the block; a block with left horizontal alignment and
        /// stretched vertical alignment gets only its Width set.
        /// </summary>
        private static void UpdateAdornedTextBlockSizeAndAlignment(TextBlock adornedTextBlock, Windows.Size newSize)
        {
            if (adornedTextBlock.VerticalAlignment == VerticalAlignment.Stretch)
            {
                adornedTextBlock.ClearValue(FrameworkElement.HeightProperty);
            }
            else
            {
                adornedTextBlock.SetValue(FrameworkElement.HeightProperty, newSize.Height);
            }

            if (adornedTextBlock.HorizontalAlignment == HorizontalAlignment.Stretch)
            {
                adornedTextBlock.ClearValue(FrameworkElement.WidthProperty);
            }
            else
            {
                adornedTextBlock.SetValue(FrameworkElement.WidthProperty, newSize.Width);
            }
        }

        /// <summary>
        /// Walks up the logical parent, or the templated parent when there is none, until a
        /// non-null, non-Transparent background turns up; Borders, Panels and Controls pass their
        /// Background, and any other FrameworkElement passes null. Example: a TextBlock in a Grid
        /// without background inside a red Border: the TextBlock step moves the counter to 1, the
        /// Grid step to 2, and the Border call returns red and marks the lookup finished.
        /// </summary>
        private Brush GetBackgroundFromParent(FrameworkElement element, Brush currentBackgroundValue)
        {
            if (IsCurrentBackgroundValid(currentBackgroundValue))
            {
                this.hasTriedToGetBackground = true;
                return currentBackgroundValue;
            }

            // The check sees the count before incrementing, so six parent steps are taken before
            // the seventh call returns null and marks the lookup finished.
            if (this.recursionIterationCurrentCount++ >= maxRecursionIterationsCount)
            {
                this.hasTriedToGetBackground = true;
                return null;
            }

            var borderParent = (element.Parent != null ? element.Parent : element.TemplatedParent) as Border;
            if (borderParent != null)
            {
                return this.GetBackgroundFromParent(borderParent, borderParent.Background);
            }

            var panelParent = (element.Parent != null ? element.Parent : element.TemplatedParent) as Panel;
            if (panelParent != null)
            {
                return this.GetBackgroundFromParent(panelParent, panelParent.Background);
            }

            var controlParent = (element.Parent != null ? element.Parent : element.TemplatedParent) as Control;
            if (controlParent != null)
            {
                return this.GetBackgroundFromParent(controlParent, controlParent.Background);
            }

            var fe = (element.Parent != null ? element.Parent : element.TemplatedParent) as FrameworkElement;
            if (fe != null)
            {
                return this.GetBackgroundFromParent(fe, null);
            }

            return null;
        }

        /// <summary>
        /// A brush counts only when it is non-null and is not the Brushes.Transparent object
        /// itself.
        /// </summary>
        private static bool IsCurrentBackgroundValid(Brush br)
        {
            return br != null && br != Brushes.Transparent;
        }

        /// <summary>
        /// Non-solid foregrounds fall back to black. The alpha becomes Opacity times 255, replacing
        /// the brush's own alpha; Convert.ToByte rounds to even, so Opacity 0.5 gives 127.5 and
        /// alpha 128.
        /// </summary>
        private static SolidColorBrush GetAdornedTextBlockForegroundBrushWithOpacity(TextBlock adornedTextBlock)
        {
            var color = adornedTextBlock.Foreground as SolidColorBrush;
            if (color == null)
            {
                color = Brushes.Black;
            }

            var colorToEdit = color.Color;
            byte newOpacity = Convert.ToByte(adornedTextBlock.Opacity * 255);

            return new SolidColorBrush(Color.FromArgb(newOpacity, colorToEdit.R, colorToEdit.G, colorToEdit.B));
        }
    }
}
