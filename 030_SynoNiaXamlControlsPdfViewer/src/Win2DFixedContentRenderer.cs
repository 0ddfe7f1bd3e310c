/*
 * Draws the fixed-page content model (text, glyph outlines, geometries and images) into a Win2D
 * offscreen render target by implementing the renderer interface that the page-rendering code
 * calls back into. A caller first starts rendering, which creates a CanvasRenderTarget and opens a
 * drawing session kept in `ds`. Every push and render method then draws through that one shared
 * session, so none of them may run before a start. Geometry is rebuilt as CanvasGeometry paths
 * through the BuildFigure overloads, and fills and strokes get brushes converted from RGB, Lab,
 * gradient or tiling colors. Images become premultiplied BGRA8 SoftwareBitmaps before drawing, and
 * EndRender drops the target reference and can dispose the session.
 */
#pragma warning disable SA1519

namespace SynoNia.Xaml.Controls.PdfViewer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Numerics;
    using SynoNia.Xaml.Controls.PdfViewer.Extensibility;
    using SynoNia.Xaml.Controls.PdfViewer.Extensions;
    using SynoNia.Xaml.Controls.PdfViewer.Model;
    using Telerik.Windows.Documents.Fixed;
    using Telerik.Windows.Documents.Fixed.Model;
    using Telerik.Windows.Documents.Fixed.Model.ColorSpaces;
    using Telerik.Windows.Documents.Fixed.Model.Common;
    using Telerik.Windows.Documents.Fixed.Model.Extensions;
    using Telerik.Windows.Documents.Fixed.Model.Graphics;
    using Telerik.Windows.Documents.Fixed.Model.Resources;
    using Telerik.Windows.Documents.Fixed.Model.Text;
    using Telerik.Windows.Documents.Fixed.Utilities.Rendering;
    using Telerik.Windows.Documents.Utilities;
    using global::Windows.Foundation;
    using global::Windows.Graphics.Imaging;
    using global::Windows.UI;
    using global::Windows.UI.Text;
    using WinRT;

    /// <summary>
    /// Renders <see cref="RadFixedPage"/> instances, utilizes Win2D library.
    /// </summary>
    public class Win2DFixedContentRenderer : IFixedContentRenderer
    {
        /// <summary>
        /// Stored by StartRender(helper) and cleared only when EndRender is asked to dispose the
        /// session.
        /// </summary>
        private FixedPageContentRenderingHelper renderingHelper;
        /// <summary>
        /// Only the two-argument constructor assigns page and canvasControl. StartRender reads page
        /// for the target size, and StartRendering uses canvasControl as the resource creator for
        /// the render target.
        /// </summary>
        private RadFixedPage page;
        private Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl canvasControl;
        /// <summary>
        /// Created anew by each StartRendering call and set to null by EndRender; callers read it
        /// through Offscreen.
        /// </summary>
        private Microsoft.Graphics.Canvas.CanvasRenderTarget offscreen;
        /// <summary>
        /// The drawing session on offscreen. Drawing calls, brushes, geometries, path builders and
        /// bitmaps are all created from it or its Device, so they share the target's device.
        /// </summary>
        private Microsoft.Graphics.Canvas.CanvasDrawingSession ds;

        /// <summary>
        /// Initializes a new instance of the <see cref="Win2DFixedContentRenderer"/> class.
        /// </summary>
        public Win2DFixedContentRenderer()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Win2DFixedContentRenderer"/> class.
        /// </summary>
        public Win2DFixedContentRenderer(RadFixedPage page, Microsoft.Graphics.Canvas.UI.Xaml.CanvasControl canvasControl)
        {
            this.page = page;
            this.canvasControl = canvasControl;
        }

        /// <summary>
        /// The page's actual width from PageLayoutHelper; StartRender uses it as the render target
        /// width.
        /// </summary>
        private double RenderPageWidth
        {
            get
            {
                return PageLayoutHelper.GetActualWidth(this.page);
            }
        }

        /// <summary>
        /// The page's actual height, paired with RenderPageWidth to size the target.
        /// </summary>
        private double RenderPageHeight
        {
            get
            {
                return PageLayoutHelper.GetActualHeight(this.page);
            }
        }

        /// <summary>
        /// Gets the <see cref="SynoNia.Xaml.Controls.PdfViewer.Win2DFixedContentRenderer.Offscreen"/>.
        /// </summary>
        public Microsoft.Graphics.Canvas.CanvasRenderTarget Offscreen
        {
            get
            {
                // Null before the first StartRendering and again after EndRender, so read it
                // between the two.
                return this.offscreen;
            }
        }

        /// <inheritdoc/>
        IDisposable IFixedContentRenderer.PushTransform(Telerik.Documents.Primitives.Matrix m)
        {
            // Copies the elements in the same order (M11, M12, M21, M22, OffsetX, OffsetY),
            // because both types keep the offsets in the third row. For example, a translation by
            // (10, 20) becomes M31 = 10 and M32 = 20.
            Matrix3x2 matrix3X2 = new Matrix3x2((float)m.M11, (float)m.M12, (float)m.M21, (float)m.M22, (float)m.OffsetX, (float)m.OffsetY);
            return new TransformStack(this.ds, matrix3X2);
        }

        /// <inheritdoc/>
        IDisposable IFixedContentRenderer.PushClipping(GeometryBase geometry)
        {
            // An unsupported geometry type throws NotSupportedException here, before any ClipStack
            // is created.
            Microsoft.Graphics.Canvas.Geometry.CanvasGeometry geometry2D = this.CreateCanvasGeometry(geometry);
            return new ClipStack(this.ds, geometry2D);
        }

        /// <inheritdoc/>
        void IFixedContentRenderer.RenderText(TextRenderingContext context)
        {
            // Null or empty text returns early, so no brush or text format is created for it.
            if (string.IsNullOrEmpty(context.Text))
            {
                return;
            }

            IContentRenderingContext baseContext = context;
            // The text is laid out inside the current container's bounds rectangle, not from a
            // single baseline point.
            global::Windows.Foundation.Rect netRect = new global::Windows.Foundation.Rect(baseContext.CurrentContainerBounds.X, baseContext.CurrentContainerBounds.Y, baseContext.CurrentContainerBounds.Width, baseContext.CurrentContainerBounds.Height);
            // The fill of the geometry properties colors the text, using the same color conversion
            // as filled shapes.
            Microsoft.Graphics.Canvas.Brushes.ICanvasBrush brush = this.GetCanvasBrushFromColorBase(context.GeometryProperties.Fill, context);
            // A new CanvasTextFormat is built for each call from the context's font properties.
            this.ds.DrawText(context.Text, netRect, brush, this.GetCanvasTextFormat(context));
        }

        /// <inheritdoc/>
        void IFixedContentRenderer.RenderGlyph(GlyphRenderingContext context)
        {
            Telerik.Documents.Primitives.Matrix currentMatrix = context.OutlinesTransformation;
            // The outline transformation maps glyph-outline coordinates, so the outline points
            // below can stay in glyph space.
            Matrix3x2 tilMatrix = new Matrix3x2((float)currentMatrix.M11, (float)currentMatrix.M12, (float)currentMatrix.M21, (float)currentMatrix.M22, (float)currentMatrix.OffsetX, (float)currentMatrix.OffsetY);

            Matrix3x2 prevMatrix = this.ds.Transform;
            // Multiplying in this order applies the outline transform first and then the existing
            // drawing transform. For example, an outline scale of 0.01 followed by a page
            // translation of (50, 700) scales the glyph before moving it.
            this.ds.Transform = tilMatrix * this.ds.Transform;

            // The builder is created on the session's device so the resulting geometry can be
            // drawn by ds.
            Microsoft.Graphics.Canvas.Geometry.CanvasPathBuilder pathBuilder = new Microsoft.Graphics.Canvas.Geometry.CanvasPathBuilder(this.ds.Device);
            // Each outline figure becomes one builder figure, and its open or closed state is
            // preserved.
            foreach (Telerik.Windows.Documents.Core.Shapes.PathFigure pathFigure in context.Outlines)
            {
                Vector2 startPoint = new Vector2((float)pathFigure.StartPoint.X, (float)pathFigure.StartPoint.Y);
                pathBuilder.BeginFigure(startPoint);
                // Uses the Core.Shapes overload, which handles lines and cubic and quadratic
                // Béziers.
                this.BuildFigure(pathBuilder, pathFigure);
                pathBuilder.EndFigure(pathFigure.IsClosed ? Microsoft.Graphics.Canvas.Geometry.CanvasFigureLoop.Closed : Microsoft.Graphics.Canvas.Geometry.CanvasFigureLoop.Open);
            }

            Microsoft.Graphics.Canvas.Geometry.CanvasGeometry geometry = Microsoft.Graphics.Canvas.Geometry.CanvasGeometry.CreatePath(pathBuilder);
            this.DrawGeometry(context.Properties, geometry, context);
            // Restores the saved transform so later elements are not drawn with this glyph's
            // outline transformation.
            this.ds.Transform = prevMatrix;
        }

        /// <inheritdoc/>
        void IFixedContentRenderer.RenderGeometry(GeometryRenderingContext context)
        {
            Microsoft.Graphics.Canvas.Geometry.CanvasGeometry geometry;
            GeometryBase geometryBase = context.Geometry;
            // Throws NotSupportedException for any geometry other than a path or a rectangle.
            geometry = this.CreateCanvasGeometry(geometryBase);
            this.DrawGeometry(context.Properties, geometry, context);
        }

        /// <summary>
        /// Converts a fixed-model geometry into a CanvasGeometry on ds's device; ClipStack and
        /// RenderGeometry both go through this method.
        /// </summary>
        private Microsoft.Graphics.Canvas.Geometry.CanvasGeometry CreateCanvasGeometry(GeometryBase geometryBase)
        {
            Microsoft.Graphics.Canvas.Geometry.CanvasGeometry geometry;
            Microsoft.Graphics.Canvas.Geometry.CanvasPathBuilder pathBuilder = new Microsoft.Graphics.Canvas.Geometry.CanvasPathBuilder(this.ds.Device);
            // Each path figure starts at its StartPoint, gets its segments from the Graphics
            // overload of BuildFigure, and is closed or left open as the figure says.
            if (geometryBase is PathGeometry geometryPath)
            {
                foreach (PathFigure pathFigure in geometryPath.Figures)
                {
                    Vector2 startPoint = new Vector2((float)pathFigure.StartPoint.X, (float)pathFigure.StartPoint.Y);
                    pathBuilder.BeginFigure(startPoint);
                    this.BuildFigure(pathBuilder, pathFigure);
                    pathBuilder.EndFigure(pathFigure.IsClosed ? Microsoft.Graphics.Canvas.Geometry.CanvasFigureLoop.Closed : Microsoft.Graphics.Canvas.Geometry.CanvasFigureLoop.Open);
                }

                geometry = Microsoft.Graphics.Canvas.Geometry.CanvasGeometry.CreatePath(pathBuilder);
            }
            else if (geometryBase is RectangleGeometry geometryRectangle)
            {
                // A rectangle maps directly to a rectangle geometry with the same origin and size.
                geometry = Microsoft.Graphics.Canvas.Geometry.CanvasGeometry.CreateRectangle(this.ds, new global::Windows.Foundation.Rect(geometryRectangle.Rect.X, geometryRectangle.Rect.Y, geometryRectangle.Rect.Width, geometryRectangle.Rect.Height));
            }
            else
            {
                // A null geometry also ends up here; the null-conditional keeps the message
                // formatting from throwing, and the type name shows as empty.
                throw new NotSupportedException(string.Format("Geometry type {0} is not supported.", geometryBase?.GetType()));
            }

            return geometry;
        }

        /// <inheritdoc/>
        void IFixedContentRenderer.RenderImage(ImageRenderingContext context)
        {
            // The destination rectangle is anchored at the origin with the context's rendering
            // size, so its placement on the page comes from the current ds.Transform.
            global::Windows.Foundation.Rect rect = new global::Windows.Foundation.Rect(0, 0, context.RenderingWidth, context.RenderingHeight);

            // When a stencil color is set, the image is decoded with that color applied; otherwise
            // the source picks its own data form, and ImageDataType then selects the path.
            var imageDataSource = context.StencilColor != null ? context.ImageSource.ToDecodedImageDataSource(context.StencilColor.ToColor()) : context.ImageSource.ToImageDataSource();
            if (imageDataSource.ImageDataType == ImageDataType.Decoded)
            {
                // Decoded pixel data is copied by hand and may be downscaled to MaxImageSize.
                this.RenderDecodedImage(imageDataSource as DecodedImageDataSource, rect);
                return;
            }

            // Every non-decoded source goes down the encoded path, which reads it as
            // JpegImageDataSource bytes.
            this.RenderEncodedImage(imageDataSource as JpegImageDataSource, rect);
        }

        private void RenderEncodedImage(JpegImageDataSource imageDataSource, global::Windows.Foundation.Rect rect)
        {
            using (MemoryStream imageStream = new MemoryStream(imageDataSource.Data))
            {
                // Blocks the calling thread on the asynchronous WinRT decoder; the decoder takes
                // the image format from the stream contents.
                BitmapDecoder bitmapDecoder = BitmapDecoder.CreateAsync(imageStream.AsRandomAccessStream()).AsTask().Result;
                SoftwareBitmap decoderSoftwareBitmap = bitmapDecoder.GetSoftwareBitmapAsync().AsTask().Result;
                // RenderSoftwareImage converts the decoder's pixel format and alpha mode if they
                // differ from premultiplied BGRA8.
                this.RenderSoftwareImage(decoderSoftwareBitmap, rect);
            }
        }

        /// <summary>
        /// Marked unsafe because pixels are written through a raw byte pointer into the locked
        /// bitmap buffer.
        /// </summary>
        private unsafe void RenderDecodedImage(DecodedImageDataSource imageDataSource, global::Windows.Foundation.Rect rect)
        {
            global::Windows.Foundation.Rect pixelRect = new global::Windows.Foundation.Rect(0, 0, imageDataSource.Width, imageDataSource.Height);
            PixelContainer bitmap = imageDataSource.Data;

            // The bitmap has the source's pixel size and the same format and alpha mode that
            // RenderSoftwareImage checks for, so that method does not convert it again.
            SoftwareBitmap softwareBitmap = new SoftwareBitmap(BitmapPixelFormat.Bgra8, (int)pixelRect.Width, (int)pixelRect.Height, BitmapAlphaMode.Premultiplied);
            // The write lock and the buffer reference are disposed before the bitmap is encoded or
            // drawn below.
            using (BitmapBuffer buffer = softwareBitmap.LockBuffer(BitmapBufferAccessMode.Write))
            {
                using (var reference = buffer.CreateReference())
                {
                    byte* dataInBytes;
                    uint capacity;
                    // IMemoryBufferByteAccess exposes the buffer's start address as a byte
                    // pointer.
                    reference.As<IMemoryBufferByteAccess>().GetBuffer(out dataInBytes, out capacity);

                    int index;
                    int colorIndex;
                    BitmapPlaneDescription bufferLayout = buffer.GetPlaneDescription(0);
                    for (int y = 0; y < bufferLayout.Height; y++)
                    {
                        for (int x = 0; x < bufferLayout.Width; x++)
                        {
                            // Each BGRA8 pixel takes four bytes, and rows are Stride bytes apart,
                            // which can be more than 4 × Width. For example, with StartIndex 0 and
                            // stride 40, pixel (2, 3) starts at 0 + 120 + 8 = 128.
                            index = bufferLayout.StartIndex + bufferLayout.Stride * y + 4 * x;
                            // The source container is packed row by row with no padding. With
                            // width 10, pixel (2, 3) is color index 32.
                            colorIndex = y * bufferLayout.Width + x;
                            Telerik.Windows.Documents.Core.Imaging.Color rgbColor = bitmap.GetColorFromIndex(colorIndex);

                            // The bytes are written as B, G, R, A to match the Bgra8 layout
                            // declared above.
                            dataInBytes[index] = rgbColor.B;
                            dataInBytes[index + 1] = rgbColor.G;
                            dataInBytes[index + 2] = rgbColor.R;
                            dataInBytes[index + 3] = rgbColor.A;
                        }
                    }
                }
            }

            // The larger side of the destination rectangle, in rendering units rather than source
            // pixels, is compared against the limit.
            double resolution = Math.Max(rect.Width, rect.Height);
            // A null MaxImageSize disables downscaling completely.
            if (ExtensibilityManager.MaxImageSize != null)
            {
                if (resolution > ExtensibilityManager.MaxImageSize.Value)
                {
                    // For example, a limit of 1000 and a 2000 × 500 destination give a scale of
                    // 0.5, so the bitmap is resized to 1000 × 250.
                    double scale = ExtensibilityManager.MaxImageSize.Value / resolution;
                    // The casts truncate fractional sizes toward zero.
                    uint width = (uint)(rect.Width * scale);
                    uint height = (uint)(rect.Height * scale);
                    // The resize is done by round-tripping through an in-memory BMP encoder whose
                    // BitmapTransform scales the image with Fant interpolation.
                    using (global::Windows.Storage.Streams.IRandomAccessStream stream = new global::Windows.Storage.Streams.InMemoryRandomAccessStream())
                    {
                        global::Windows.Storage.Streams.IRandomAccessStream rStream = stream;
                        var encoder = BitmapEncoder.CreateAsync(BitmapEncoder.BmpEncoderId, rStream).AsTask().Result;

                        encoder.SetSoftwareBitmap(softwareBitmap);
                        encoder.BitmapTransform.ScaledWidth = width;
                        encoder.BitmapTransform.ScaledHeight = height;
                        encoder.BitmapTransform.InterpolationMode = BitmapInterpolationMode.Fant;
                        // Blocks until the encoder has written the scaled image into the stream.
                        encoder.FlushAsync().AsTask().Wait();

                        // Rewinds the stream so the decoder reads from the start of the data the
                        // encoder just wrote.
                        rStream.Seek(0);
                        softwareBitmap = BitmapDecoder.CreateAsync(rStream).AsTask().Result.GetSoftwareBitmapAsync().AsTask().Result;
                    }
                }
            }

            // rect is unchanged, and RenderSoftwareImage takes its source rectangle from the new
            // pixel size, so a downscaled bitmap is stretched back over the same destination.
            this.RenderSoftwareImage(softwareBitmap, rect);
        }

        private void RenderSoftwareImage(SoftwareBitmap softwareBitmap, global::Windows.Foundation.Rect rect)
        {
            // Brings both decode paths to the same premultiplied BGRA8 form before the bitmap is
            // handed to Win2D.
            if (softwareBitmap.BitmapAlphaMode != BitmapAlphaMode.Premultiplied || softwareBitmap.BitmapPixelFormat != BitmapPixelFormat.Bgra8)
            {
                softwareBitmap = SoftwareBitmap.Convert(softwareBitmap, BitmapPixelFormat.Bgra8, BitmapAlphaMode.Premultiplied);
            }

            // The CanvasBitmap is created on the session's device so ds can draw it.
            var canvasImage = Microsoft.Graphics.Canvas.CanvasBitmap.CreateFromSoftwareBitmap(this.ds, softwareBitmap);

            // The whole bitmap, from (0, 0) to its full pixel size, is scaled into the destination
            // rectangle at full opacity with high-quality cubic interpolation.
            this.ds.DrawImage(canvasImage, rect, new global::Windows.Foundation.Rect(0, 0, softwareBitmap.PixelWidth, softwareBitmap.PixelHeight), 1f, Microsoft.Graphics.Canvas.CanvasImageInterpolation.HighQualityCubic);
        }

        /// <summary>
        /// Same as StartRender(), but first stores the helper, which EndRender(true) clears again.
        /// </summary>
        internal void StartRender(FixedPageContentRenderingHelper renderingHelper)
        {
            this.renderingHelper = renderingHelper;
            this.StartRender();
        }

        internal void StartRender()
        {
            // The target covers the page's actual width and height, starting at the origin.
            global::Windows.Foundation.Rect rect = new global::Windows.Foundation.Rect(0, 0, this.RenderPageWidth, this.RenderPageHeight);
            this.StartRendering(rect);
        }

        internal void StartRendering(global::Windows.Foundation.Rect rect)
        {
            // Each call creates a new render target on canvasControl's device, replacing the
            // reference to any earlier one.
            this.offscreen = new Microsoft.Graphics.Canvas.CanvasRenderTarget(this.canvasControl, (float)rect.Width, (float)rect.Height);
            // This session must exist before any push or render method runs, because they all draw
            // through ds.
            this.ds = this.Offscreen.CreateDrawingSession();
        }

        /// <summary>
        /// Without disposeDs, only the offscreen reference is cleared, and the session and helper
        /// are kept. With it, the helper is cleared and the session is disposed.
        /// </summary>
        internal void EndRender(bool disposeDs = false)
        {
            if (disposeDs)
            {
                this.renderingHelper = null;
                this.ds.Dispose();
            }

            // Offscreen returns null from here on, so callers must take the target before calling
            // EndRender.
            this.offscreen = null;
        }

        private Microsoft.Graphics.Canvas.Text.CanvasTextFormat GetCanvasTextFormat(TextRenderingContext context)
        {
            Microsoft.Graphics.Canvas.Text.CanvasTextFormat textFormat = new Microsoft.Graphics.Canvas.Text.CanvasTextFormat();
            textFormat.FontFamily = context.FontProperties.FontFamilyName;
            // The model's numeric font weight is cast to the ushort that FontWeight holds.
            textFormat.FontWeight = new FontWeight((ushort)context.FontProperties.FontWeight.Weight);
            textFormat.FontSize = (float)context.FontSize;

            return textFormat;
        }

        /// <summary>
        /// RGB and Lab colors give solid brushes, and pattern colors give tiling or gradient
        /// brushes. Any other ColorBase, a null color, or a pattern type other than tiling or
        /// gradient leaves the brush null.
        /// </summary>
        private Microsoft.Graphics.Canvas.Brushes.ICanvasBrush GetCanvasBrushFromColorBase(ColorBase color, IContentRenderingContext context)
        {
            Microsoft.Graphics.Canvas.Brushes.ICanvasBrush brush = null;
            RgbColor rgb = color as RgbColor;
            if (rgb != null)
            {
                Color netColor = new Color();
                // All four channels, alpha included, are copied across unchanged.
                netColor.A = rgb.A;
                netColor.R = rgb.R;
                netColor.G = rgb.G;
                netColor.B = rgb.B;
                brush = new Microsoft.Graphics.Canvas.Brushes.CanvasSolidColorBrush(this.ds, netColor);
            }
            else if (color is LabColor lab)
            {
                // Lab colors are first converted to RGB with ToColor, then copied channel by
                // channel like RGB.
                Telerik.Windows.Documents.Core.Imaging.Color rgbColor = lab.ToColor();
                Color netColor = new Color();
                netColor.A = rgbColor.A;
                netColor.R = rgbColor.R;
                netColor.G = rgbColor.G;
                netColor.B = rgbColor.B;
                brush = new Microsoft.Graphics.Canvas.Brushes.CanvasSolidColorBrush(this.ds, netColor);
            }
            else if (color is PatternColor pattern)
            {
                switch (pattern.PatternType)
                {
                    case PatternType.Tiling:
                        // Tiling patterns are routed to a method that does not read the pattern
                        // content.
                        brush = this.GetCanvasBrushFromTilingColor(pattern as TilingBase);
                        break;
                    case PatternType.Gradient:
                        brush = this.GetCanvasBrushFromGradientColor(pattern as Gradient, context);
                        break;
                    default:
                        break;
                }
            }

            return brush;
        }

        /// <summary>
        /// Returns a solid brush with all channels zero, fully transparent, whatever tiling pattern
        /// is passed in, so tiled areas leave the content beneath them showing.
        /// </summary>
        private Microsoft.Graphics.Canvas.Brushes.ICanvasBrush GetCanvasBrushFromTilingColor(TilingBase tilingBase)
        {
            Color nColor = new Color();
            nColor.A = (byte)0;
            nColor.R = (byte)0;
            nColor.G = (byte)0;
            nColor.B = (byte)0;
            return new Microsoft.Graphics.Canvas.Brushes.CanvasSolidColorBrush(this.ds, nColor);
        }

        private Microsoft.Graphics.Canvas.Brushes.ICanvasBrush GetCanvasBrushFromGradientColor(Gradient gradient, IContentRenderingContext context)
        {
            Microsoft.Graphics.Canvas.Brushes.ICanvasBrush brush = null;
            // Axial gradients become linear brushes, and radial gradients become radial brushes,
            // whose pattern transform is applied here rather than inside the brush builder. Any
            // other gradient type yields null.
            switch (gradient.GradientType)
            {
                case GradientType.Axial:
                    brush = this.GetCanvasGradientBrush(gradient as LinearGradient, context);
                    break;
                case GradientType.Radial:
                    brush = this.GetCanvasRadialBrush(gradient as RadialGradient);
                    this.ApplyPatternBrushTransform(brush, gradient as RadialGradient, context);
                    break;
                default:
                    break;
            }

            return brush;
        }

        private Microsoft.Graphics.Canvas.Brushes.ICanvasBrush GetCanvasGradientBrush(LinearGradient linearGradient, IContentRenderingContext context)
        {
            // Copies every stop's color and offset and tracks the smallest and largest offset for
            // the extend patches below.
            List<Microsoft.Graphics.Canvas.Brushes.CanvasGradientStop> gradientStops = new List<Microsoft.Graphics.Canvas.Brushes.CanvasGradientStop>(linearGradient.GradientStops.Count);

            double minOffset = double.MaxValue;
            double maxOffset = double.MinValue;
            foreach (GradientStop stop in linearGradient.GradientStops)
            {
                Telerik.Windows.Documents.Core.Imaging.Color rgbColor = stop.Color.ToColor();
                Color netColors = new Color();
                netColors.A = rgbColor.A;
                netColors.R = rgbColor.R;
                netColors.G = rgbColor.G;
                netColors.B = rgbColor.B;
                gradientStops.Add(new Microsoft.Graphics.Canvas.Brushes.CanvasGradientStop((float)stop.Offset, netColors));

                minOffset = Math.Min(minOffset, stop.Offset);
                maxOffset = Math.Max(maxOffset, stop.Offset);
            }

            // When the gradient should not extend before its start, a transparent stop just below
            // the smallest offset replaces the clamped first color beyond that point. An offset of
            // 0 gives a patch at -1e-8.
            if (!linearGradient.ExtendBefore)
            {
                Microsoft.Graphics.Canvas.Brushes.CanvasGradientStop beginPatch = new Microsoft.Graphics.Canvas.Brushes.CanvasGradientStop((float)(minOffset - 0.00000001), new Color() { A = (byte)0, R = (byte)0, G = (byte)0, B = (byte)0 });
                // Inserted at the front so the list still starts with the lowest offset.
                gradientStops.Insert(0, beginPatch);
            }

            // Likewise, a transparent stop just past the largest offset makes the area after the
            // gradient's end transparent when ExtendAfter is false.
            if (!linearGradient.ExtendAfter)
            {
                Microsoft.Graphics.Canvas.Brushes.CanvasGradientStop endPatch = new Microsoft.Graphics.Canvas.Brushes.CanvasGradientStop((float)(maxOffset + 0.00000001), new Color() { A = (byte)0, R = (byte)0, G = (byte)0, B = (byte)0 });
                gradientStops.Add(endPatch);
            }

            Microsoft.Graphics.Canvas.Brushes.CanvasLinearGradientBrush brush = new Microsoft.Graphics.Canvas.Brushes.CanvasLinearGradientBrush(this.ds, gradientStops.ToArray());
            // The start and end points are in pattern space; ApplyPatternBrushTransform maps them
            // into the element's space.
            brush.StartPoint = new Vector2((float)linearGradient.StartPoint.X, (float)linearGradient.StartPoint.Y);
            brush.EndPoint = new Vector2((float)linearGradient.EndPoint.X, (float)linearGradient.EndPoint.Y);
            this.ApplyPatternBrushTransform(brush, linearGradient, context);

            return brush;
        }

        /// <summary>
        /// Sets the brush transform to pattern.Position followed by the inverse of the rendered
        /// element's position matrix. A drawing transform equal to that element matrix therefore
        /// lands the pattern where Position puts it. For example, Position = translate(100, 0) and
        /// element = translate(40, 0) give translate(60, 0).
        /// </summary>
        private void ApplyPatternBrushTransform(Microsoft.Graphics.Canvas.Brushes.ICanvasBrush brush, IPatternColor pattern, IContentRenderingContext context)
        {
            Telerik.Documents.Primitives.Matrix inverseElementMatrix = context.RenderedElementPositionMatrix;
            inverseElementMatrix = inverseElementMatrix.InverseMatrix();

            Telerik.Documents.Primitives.Matrix tilingPatternBaseMatrix = pattern.Position * inverseElementMatrix;

            // The result is copied into Matrix3x2 in the same element order used by PushTransform.
            Matrix3x2 matrix3X2 = new Matrix3x2((float)tilingPatternBaseMatrix.M11, (float)tilingPatternBaseMatrix.M12, (float)tilingPatternBaseMatrix.M21, (float)tilingPatternBaseMatrix.M22, (float)tilingPatternBaseMatrix.OffsetX, (float)tilingPatternBaseMatrix.OffsetY);
            brush.Transform = matrix3X2;
        }

        private Microsoft.Graphics.Canvas.Brushes.ICanvasBrush GetCanvasRadialBrush(RadialGradient radialGradient)
        {
            // Stops are copied as they are; unlike the linear brush, no transparent extend patches
            // are added.
            List<Microsoft.Graphics.Canvas.Brushes.CanvasGradientStop> gradientStops = new List<Microsoft.Graphics.Canvas.Brushes.CanvasGradientStop>(radialGradient.GradientStops.Count);
            foreach (GradientStop stop in radialGradient.GradientStops)
            {
                Telerik.Windows.Documents.Core.Imaging.Color rgbColor = stop.Color.ToColor();
                Color netColors = new Color();
                netColors.A = rgbColor.A;
                netColors.R = rgbColor.R;
                netColors.G = rgbColor.G;
                netColors.B = rgbColor.B;
                gradientStops.Add(new Microsoft.Graphics.Canvas.Brushes.CanvasGradientStop((float)stop.Offset, netColors));
            }

            Microsoft.Graphics.Canvas.Brushes.CanvasRadialGradientBrush brush = new Microsoft.Graphics.Canvas.Brushes.CanvasRadialGradientBrush(this.ds, gradientStops.ToArray());
            // Only StartPoint is read, and it becomes the brush centre.
            brush.Center = new Vector2((float)radialGradient.StartPoint.X, (float)radialGradient.StartPoint.Y);
            // Both radii are the sum of the end and start radii, so the brush is circular before
            // its transform. With a start radius of 5 and an end radius of 20, the radius is 25.
            brush.RadiusX = (float)(radialGradient.EndRadius + radialGradient.StartRadius);
            brush.RadiusY = (float)(radialGradient.EndRadius + radialGradient.StartRadius);
            // The gradient origin is moved up and left by the start radius. A start radius of 5
            // gives an offset of (-5, -5).
            brush.OriginOffset = new Vector2(-(float)radialGradient.StartRadius, -(float)radialGradient.StartRadius);

            return brush;
        }

        /// <summary>
        /// Narrows a model point to a single-precision Vector2; the arc conversion uses it.
        /// </summary>
        private Vector2 GetVectorFromPoint(Telerik.Documents.Primitives.Point point)
        {
            return new Vector2((float)point.X, (float)point.Y);
        }

        /// <summary>
        /// Any cap not listed falls back to Flat.
        /// </summary>
        private Microsoft.Graphics.Canvas.Geometry.CanvasCapStyle GetCapStyle(LineCap lineCap)
        {
            switch (lineCap)
            {
                case LineCap.Flat:
                    return Microsoft.Graphics.Canvas.Geometry.CanvasCapStyle.Flat;
                case LineCap.Round:
                    return Microsoft.Graphics.Canvas.Geometry.CanvasCapStyle.Round;
                case LineCap.Square:
                    return Microsoft.Graphics.Canvas.Geometry.CanvasCapStyle.Square;
                default:
                    return Microsoft.Graphics.Canvas.Geometry.CanvasCapStyle.Flat;
            }
        }

        /// <summary>
        /// Any join not listed falls back to Miter.
        /// </summary>
        private Microsoft.Graphics.Canvas.Geometry.CanvasLineJoin GetLineJoin(LineJoin lineJoin)
        {
            switch (lineJoin)
            {
                case LineJoin.Miter:
                    return Microsoft.Graphics.Canvas.Geometry.CanvasLineJoin.Miter;
                case LineJoin.Round:
                    return Microsoft.Graphics.Canvas.Geometry.CanvasLineJoin.Round;
                case LineJoin.Bevel:
                    return Microsoft.Graphics.Canvas.Geometry.CanvasLineJoin.Bevel;
                default:
                    return Microsoft.Graphics.Canvas.Geometry.CanvasLineJoin.Miter;
            }
        }

        /// <summary>
        /// A null dash array yields an empty array. Otherwise each length is narrowed to float and
        /// kept in order.
        /// </summary>
        private float[] GetDashStyle(IEnumerable<double> strokeDashArray)
        {
            if (strokeDashArray == null)
            {
                return new float[0];
            }

            List<float> dashArray = new List<float>();
            foreach (double dash in strokeDashArray)
            {
                dashArray.Add((float)dash);
            }

            return dashArray.ToArray();
        }

        /// <summary>
        /// The mapping is inverted: model Clockwise becomes Win2D CounterClockwise and the other
        /// way round, and unknown values become CounterClockwise. Changing this reverses the bulge
        /// of every converted arc.
        /// </summary>
        private Microsoft.Graphics.Canvas.Geometry.CanvasSweepDirection GetSweepDirection(SweepDirection sweepDirection)
        {
            switch (sweepDirection)
            {
                case SweepDirection.Clockwise:
                    return Microsoft.Graphics.Canvas.Geometry.CanvasSweepDirection.CounterClockwise;
                case SweepDirection.Counterclockwise:
                    return Microsoft.Graphics.Canvas.Geometry.CanvasSweepDirection.Clockwise;
                default:
                    return Microsoft.Graphics.Canvas.Geometry.CanvasSweepDirection.CounterClockwise;
            }
        }

        /// <summary>
        /// The glyph-outline overload handles only line, cubic and quadratic segments; any other
        /// segment type is skipped.
        /// </summary>
        private void BuildFigure(Microsoft.Graphics.Canvas.Geometry.CanvasPathBuilder builder, Telerik.Windows.Documents.Core.Shapes.PathFigure pathFigure)
        {
            foreach(Telerik.Windows.Documents.Core.Shapes.PathSegment segment in pathFigure.Segments)
            {
                if(segment is Telerik.Windows.Documents.Core.Shapes.LineSegment lineSegment)
                {
                    builder.AddLine(new Vector2((float)lineSegment.Point.X, (float)lineSegment.Point.Y));
                }
                else if(segment is Telerik.Windows.Documents.Core.Shapes.BezierSegment bezierSegment)
                {
                    // Point1 and Point2 are the cubic control points, and Point3 is the segment's
                    // end point.
                    builder.AddCubicBezier(new Vector2((float)bezierSegment.Point1.X, (float)bezierSegment.Point1.Y), new Vector2((float)bezierSegment.Point2.X, (float)bezierSegment.Point2.Y), new Vector2((float)bezierSegment.Point3.X, (float)bezierSegment.Point3.Y));
                } 
                else if(segment is Telerik.Windows.Documents.Core.Shapes.QuadraticBezierSegment quadraticBezierSegment)
                {
                    // Point1 is the quadratic control point, and Point2 is the end point.
                    builder.AddQuadraticBezier(new Vector2((float)quadraticBezierSegment.Point1.X, (float)quadraticBezierSegment.Point1.Y), new Vector2((float)quadraticBezierSegment.Point2.X, (float)quadraticBezierSegment.Point2.Y));
                }
            }
        }

        /// <summary>
        /// The page-geometry overload adds arc segments to the segment types the outline overload
        /// handles.
        /// </summary>
        private void BuildFigure(Microsoft.Graphics.Canvas.Geometry.CanvasPathBuilder builder, Telerik.Windows.Documents.Fixed.Model.Graphics.PathFigure pathFigure)
        {
            foreach(Telerik.Windows.Documents.Fixed.Model.Graphics.PathSegment segment in pathFigure.Segments)
            {
                if(segment is Telerik.Windows.Documents.Fixed.Model.Graphics.LineSegment lineSegment)
                {
                    builder.AddLine(new Vector2((float)lineSegment.Point.X, (float)lineSegment.Point.Y));
                }
                else if(segment is Telerik.Windows.Documents.Fixed.Model.Graphics.ArcSegment arcSegment)
                {
                    // Passes the arc's end point, radii and rotation angle as they are, with the
                    // inverted sweep mapping and the large-arc flag.
                    builder.AddArc(this.GetVectorFromPoint(arcSegment.Point), (float)arcSegment.RadiusX, (float)arcSegment.RadiusY, (float)arcSegment.RotationAngle, this.GetSweepDirection(arcSegment.SweepDirection), arcSegment.IsLargeArc ? Microsoft.Graphics.Canvas.Geometry.CanvasArcSize.Large : Microsoft.Graphics.Canvas.Geometry.CanvasArcSize.Small);
                }
                else if(segment is Telerik.Windows.Documents.Fixed.Model.Graphics.BezierSegment bezierSegment)
                {
                    builder.AddCubicBezier(new Vector2((float)bezierSegment.Point1.X, (float)bezierSegment.Point1.Y), new Vector2((float)bezierSegment.Point2.X, (float)bezierSegment.Point2.Y), new Vector2((float)bezierSegment.Point3.X, (float)bezierSegment.Point3.Y));
                }
                else if(segment is Telerik.Windows.Documents.Fixed.Model.Graphics.QuadraticBezierSegment quadraticBezierSegment)
                {
                    builder.AddQuadraticBezier(new Vector2((float)quadraticBezierSegment.Point1.X, (float)quadraticBezierSegment.Point1.Y), new Vector2((float)quadraticBezierSegment.Point2.X, (float)quadraticBezierSegment.Point2.Y));
                }
            }
        }

        /// <summary>
        /// The fill is drawn before the stroke, so the stroke lies on top of the filled area.
        /// </summary>
        private void DrawGeometry(IGeometryPropertiesOwner properties, Microsoft.Graphics.Canvas.Geometry.CanvasGeometry geometry, IContentRenderingContext context)
        {
            if(properties.IsFilled)
            {
                Microsoft.Graphics.Canvas.Brushes.ICanvasBrush brush = this.GetCanvasBrushFromColorBase(properties.Fill, context);
                this.ds.FillGeometry(geometry, brush);
            }

            if(properties.IsStroked)
            {
                Microsoft.Graphics.Canvas.Brushes.ICanvasBrush brush = this.GetCanvasBrushFromColorBase(properties.Stroke, context);
                // A new stroke style is built for each stroke; both line ends use the same cap.
                Microsoft.Graphics.Canvas.Geometry.CanvasStrokeStyle style = new Microsoft.Graphics.Canvas.Geometry.CanvasStrokeStyle();
                style.StartCap = this.GetCapStyle(properties.StrokeLineCap);
                style.EndCap = this.GetCapStyle(properties.StrokeLineCap);
                style.LineJoin = this.GetLineJoin(properties.StrokeLineJoin);
                style.CustomDashStyle = this.GetDashStyle(properties.StrokeDashArray);
                // A missing miter limit becomes 0.
                style.MiterLimit = (float)(properties.MiterLimit ?? 0d);
                style.DashOffset = (float)properties.StrokeDashOffset;

                // The thickness is narrowed to float, and the stroke is drawn with the brush and
                // the style built above.
                this.ds.DrawGeometry(geometry, brush, (float)properties.StrokeThickness, style);
            }
        }
    }
}
