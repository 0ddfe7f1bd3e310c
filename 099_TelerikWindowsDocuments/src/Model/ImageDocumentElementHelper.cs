/*
 * Initializes image document elements from encoded bytes and keeps their WPF bitmaps sized for
 * display, and computes the layout and clip geometry for rotated images. InitInternal settles the
 * element's Width and Height from the requested size, the decoded pixel size or a 10-unit
 * fallback, then calls InitializeRawImageData. That path goes through CreateImageSource and
 * ComputeRenderingSize, which decode the bitmap no wider than needed. SetupImage calls the same
 * path again when the zoom-dependent rendering width drifts from the cached DecodePixelWidth.
 * Unreadable or empty input yields a placeholder bitmap instead of an exception for the two
 * exception types caught.
 */
namespace Telerik.Windows.Documents.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Layout;
    using Telerik.Windows.Documents.Core.Imaging;
    using Telerik.Windows.Documents.Imaging;

    internal static class ImageDocumentElementHelper
    {
        public static void InitInternal(this IImageDocumentElement imageElement, byte[] bytes, Size size, string extension, bool isUserInitiated = true)
        {
            // Captured before any change so that, at the end, the presentation-changed event is
            // raised only when the stored bytes actually differ.
            byte[] previousBytes = imageElement.ImageBytes;
            if (!size.IsEmpty)
            {
                imageElement.Width = size.Width;
                imageElement.Height = size.Height;
            }

            // Fills a null extension before size decoding, because the size decoders are chosen by
            // extension.
            EnsureExtension(bytes, ref extension);

            Size imageSize = ImageSizeDecodersManager.GetSize(bytes, extension);
            // Strips every dot, so ".jpg" is stored as "jpg".
            imageElement.Extension = extension.Replace(".", string.Empty);

            // A missing dimension is derived from the decoded aspect ratio. For example, a decoded
            // size of 200x100 with Height 50 and Width 0 gives Width = 200 * 50 / 100 = 100.
            if (imageSize.Width != 0 && imageSize.Height != 0 && !imageSize.IsEmpty)
            {
                if (imageElement.Width == 0 && imageElement.Height == 0)
                {
                    imageElement.Width = imageSize.Width;
                    imageElement.Height = imageSize.Height;
                }
                else if (imageElement.Width == 0 && imageElement.Height > 0)
                {
                    imageElement.Width = imageSize.Width * imageElement.Height / imageSize.Height;
                }
                else if (imageElement.Width > 0 && imageElement.Height == 0)
                {
                    imageElement.Height = imageSize.Height * imageElement.Width / imageSize.Width;
                }
            }

            // Applies when the decoded size is unknown and no size was requested, so the element
            // never stays zero-sized.
            if (imageElement.Width == 0)
            {
                imageElement.Width = 10;
            }

            if (imageElement.Height == 0)
            {
                imageElement.Height = 10;
            }

            // A 1x1 scale factor decodes for the element's own size, not for any zoom level.
            imageElement.InitializeRawImageData(bytes, new Size(1, 1), ref extension);
            if (!AreByteArraysEqual(imageElement.ImageBytes, previousBytes))
            {
                RadDocument document = imageElement.GetRootDocument();
                if (document != null)
                {
                    document.RaisePresentationChanged(isUserInitiated);
                }
            }
        }

        private static bool AreByteArraysEqual(byte[] current, byte[] previous)
        {
            if (current == null && previous == null)
            {
                return true;
            }
            
            // Both arrays being null was handled above, so this branch is true exactly when one
            // array is null, which SequenceEqual below could not accept.
            if (current == null ^ previous == null)
            {
                return false;
            }

            return current.SequenceEqual(previous);
        }

        public static void InitializeRawImageData(this IImageDocumentElement imageElement, byte[] bytes, Size scaleFactor, ref string extension)
        {
            byte[] imageBytes;
            // The returned bytes replace ImageBytes, so SetSourceEx's output rather than the input
            // becomes the stored image data.
            BitmapImage source = CreateImageSource(bytes, imageElement.Size, scaleFactor, ref extension, out imageBytes);
            imageElement.SetImageSource(source);
            imageElement.ImageBytes = imageBytes;
        }

        private static BitmapImage CreateImageSource(byte[] bytes, Size imageSize, Size scaleFactor, ref string extension, out byte[] resultBytes)
        {
            // Stays null when there are no input bytes, so the element then holds a placeholder
            // and null bytes.
            resultBytes = null;
            EnsureExtension(bytes, ref extension);

            BitmapImage source = new System.Windows.Media.Imaging.BitmapImage();
            Size renderingSize = ComputeRenderingSize(bytes, extension, imageSize, scaleFactor);
            if (bytes != null && bytes.Length > 0)
            {
                try
                {
                    source.BeginInit();
                    resultBytes = source.SetSourceEx(bytes, ref extension);
                    // Decoding at the rendering width keeps the bitmap no larger than it is drawn.
                    // OnLoad reads the whole stream during EndInit, and Freeze makes the bitmap
                    // immutable.
                    source.DecodePixelWidth = (int)renderingSize.Width;
                    source.CacheOption = BitmapCacheOption.OnLoad;
                    source.EndInit();
                    source.Freeze();
                }
                catch (Exception ex)
                {
                    // Only these two exception types are treated as unusable image data and
                    // replaced with a placeholder of the rendering size. Any other exception
                    // propagates.
                    if (ex is NotSupportedException || ex is InvalidOperationException)
                    {
                        source = CreateNoImageImageSource(renderingSize);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            else
            {
                source = CreateNoImageImageSource(renderingSize);
            }

            return source;
        }

        /// <summary>
        /// Computes the pixel size at which to decode: the target is the element size times the
        /// scale factor, clamped per axis to the decoded size and then shrunk uniformly. For
        /// example, an original of 400x200 with a target of 200x200 gives ratios 0.5 and 1, so the
        /// result is 200x100.
        /// </summary>
        private static Size ComputeRenderingSize(byte[] bytes, string extension, Size imageSize, Size scaleFactor)
        {
            double widthSpecified = imageSize.Width * scaleFactor.Width;
            double heightSpecified = imageSize.Height * scaleFactor.Height;

            if (bytes != null && bytes.Length > 0)
            {
                Size originalSize = ImageSizeDecodersManager.GetSize(bytes, extension);
                if (originalSize.Width != 0 && originalSize.Height != 0 && !originalSize.IsEmpty)
                {
                    // The clamp to the original size means the image is never decoded larger than
                    // its native pixels.
                    double correctedWidth = Math.Min(originalSize.Width, widthSpecified);
                    double correctedHeight = Math.Min(originalSize.Height, heightSpecified);

                    double widthRatio = correctedWidth / originalSize.Width;
                    double heightRatio = correctedHeight / originalSize.Height;

                    double correctRatio = Math.Min(widthRatio, heightRatio);

                    return new Size(originalSize.Width * correctRatio, originalSize.Height * correctRatio);
                }
            }
            // Used when there are no bytes or the decoders cannot read the size, so the target
            // size is returned unchanged.
            return new Size(widthSpecified, heightSpecified);
        }

        private static bool AreClose(double value1, double value2)
        {
            // DecodePixelWidth is an integer, so widths within one unit of each other count as
            // equal to avoid needless re-decoding.
            return Math.Abs(value1 - value2) < 1;
        }

        private static BitmapImage CreateNoImageImageSource(Size renderingSize)
        {
            // The same width is also written to DecodePixelWidth, so AreClose comparisons against
            // it behave as they do for a decoded bitmap.
            BitmapImage source = NoImagePlaceholderGenerator.CreatePlaceholder((int)renderingSize.Width, (int)renderingSize.Height);
            source.DecodePixelWidth = (int)renderingSize.Width;
            return source;
        }

        public static BitmapImage GetOriginalSource(this IImageDocumentElement imageElement)
        {
            if (imageElement.ImageSource != null)
            {
                Size orignalSourceSize = imageElement.GetOriginalSourceSize();
                // When the cached bitmap is already at full native width it is reused. Otherwise
                // the bytes are decoded again without DecodePixelWidth, which yields full
                // resolution.
                if (AreClose(orignalSourceSize.Width, imageElement.ImageSource.DecodePixelWidth))
                {
                    return imageElement.ImageSource;
                }

                BitmapImage source = new BitmapImage();
                source.BeginInit();
                string extension = imageElement.Extension;
                source.SetSourceEx(imageElement.ImageBytes ?? new byte[0], ref extension);
                source.EndInit();
                return source;
            }

            // With no bitmap at all, a placeholder at the element's size is returned.
            return CreateNoImageImageSource(new Size(imageElement.Width, imageElement.Height));
        }

        private static Size GetOriginalSourceSize(this IImageDocumentElement imageElement)
        {
            return ImageSizeDecodersManager.GetSize(imageElement.ImageBytes, imageElement.Extension);
        }

        public static void SetupImage(this IImageDocumentElement imageElement, Image image, Size scaleFactor)
        {
            // The rendering width depends on the current scale factor, for example zoom, so a
            // scale change can require a fresh decode at a new width.
            Size renderingSize = ComputeRenderingSize(imageElement.ImageBytes, imageElement.Extension, imageElement.Size, scaleFactor);

            if (imageElement.ImageSource != null && !AreClose(imageElement.ImageSource.DecodePixelWidth, renderingSize.Width))
            {
                string extension = imageElement.Extension;
                imageElement.InitializeRawImageData(imageElement.ImageBytes, scaleFactor, ref extension);
            }

            // Fill stretches the decoded bitmap to the element's Width and Height, whatever the
            // decode width was.
            image.Stretch = Stretch.Fill;
            image.Source = imageElement.ImageSource;
            image.Width = imageElement.Width;
            image.Height = imageElement.Height;
            image.Cursor = Cursors.Arrow;

            if (imageElement.RotateAngle == 0)
            {
                image.RenderTransform = null;
                return;
            }

            // Rotation is applied about the image centre. An angle of zero clears any transform
            // left from an earlier setup.
            image.RenderTransformOrigin = new Point(0.5, 0.5);
            image.RenderTransform = new RotateTransform { Angle = imageElement.RotateAngle };
        }

        /// <summary>
        /// Returns the axis-aligned bounding box of the element after rotation. For example, 100x50
        /// at 90 degrees gives about 50x100, and at 45 degrees gives about 106x106. Each side is at
        /// least 0.1.
        /// </summary>
        public static SizeF GetImageBoxLayoutSize(IImageDocumentElement imageElement)
        {
            float newWidth;
            float newHeight;
            if (imageElement.RotateAngle == 0)
            {
                newWidth = (float)imageElement.Width;
                newHeight = (float)imageElement.Height;
            }
            else
            {
                double rotateAngleInRadians = imageElement.RotateAngle * Math.PI / 180;
                double sin = Math.Abs(Math.Sin(rotateAngleInRadians));
                double cos = Math.Abs(Math.Cos(rotateAngleInRadians));

                newWidth = (float)(cos * imageElement.Width + sin * imageElement.Height);
                newHeight = (float)(sin * imageElement.Width + cos * imageElement.Height);
            }

            newWidth = (float)Math.Max(0.1, newWidth);
            newHeight = (float)Math.Max(0.1, newHeight);

            return new SizeF(newWidth, newHeight);
        }

        /// <summary>
        /// For any column but the last, the width runs to the next column's offset minus half of
        /// this column's spacing. The last column runs to the page width minus its offset and the
        /// left page margin.
        /// </summary>
        public static double GetImageWidthRespectingSectionColumns(LayoutBox imageBox, SectionLayoutBox parentSectionBox)
        {
            SectionColumnsCalculator columnsCalculator = parentSectionBox.ColumnsCalculator;
            int columnNumber = SectionColumnsCalculator.GetColumnIndexOfLayoutBox(imageBox).Value;
            columnsCalculator.GetColumn(columnNumber);
            float currentColumnOffset = columnsCalculator.GetColumnOffsetX(columnNumber, false);

            double newWidth;
            Section associatedSection = parentSectionBox.AssociatedSection;
            if (columnNumber < associatedSection.Columns.ActualCount - 1)
            {
                List<float> columnSpacingWidths = columnsCalculator.CalculateColumnSpacingWidths();
                float nextColumnOffset = columnsCalculator.GetNextColumnOffsetX(columnNumber);
                newWidth = nextColumnOffset - currentColumnOffset - columnSpacingWidths[columnNumber] / 2;
            }
            else
            {
                newWidth = associatedSection.ActualPageSize.Width - currentColumnOffset - associatedSection.PageMargin.Left;
            }

            return newWidth;
        }

        public static Geometry GetClippingForRotatedImage(LayoutBox imageBox, IImageDocumentElement imageElement, LayoutBox parentBox)
        {
            // the bounding box of the ImageBox will always be larger than the image possesses, so we calculate the addition
            // that needs to be subtracted from the boundaries of the parent box in order to calculate the bounding rectangle
            // correctly. The addition is symmetain both from top, bottom, left and right.
            RectangleF transformedReactangle = imageBox.ControlBoundingRectangle;
            RectangleF parentControlBoundingRectangle = parentBox.ControlBoundingRectangle;
            // These differences are half of how much the rotated bounding box exceeds the
            // unrotated element on each axis.
            double widthDifference = (transformedReactangle.Width - imageElement.Width) / 2;
            double heightDifference = (transformedReactangle.Height - imageElement.Height) / 2;

            // Moves the parent's rectangle into the image's own coordinate space, with its origin
            // at the unrotated image's top-left corner.
            Rect parentBoundingRect = new Rect(parentControlBoundingRectangle.X - transformedReactangle.X - widthDifference, 
                parentControlBoundingRectangle.Y - transformedReactangle.Y - heightDifference, 
                parentControlBoundingRectangle.Width, parentControlBoundingRectangle.Height);

            RotateTransform transform = new RotateTransform();
            transform.CenterX = imageElement.Width / 2;
            transform.CenterY = imageElement.Height / 2;
            // The negative angle about the image centre cancels the image's render rotation, so
            // the clip stays fixed to the parent while the image turns.
            transform.Angle = -imageElement.RotateAngle;

            RectangleGeometry imageGeometry = new RectangleGeometry();
            imageGeometry.Transform = transform;
            imageGeometry.Rect = parentBoundingRect;

            return imageGeometry;
        }

        /// <summary>
        /// A null extension is first detected from the bytes. If detection fails, "png" is used, so
        /// later steps never receive null. A non-null extension is left as passed.
        /// </summary>
        private static void EnsureExtension(byte[] bytes, ref string extension)
        {
            if (extension == null)
            {
                ImageHelper.TryDetectExtension(bytes, out extension);
            }

            if (extension == null)
            {
                extension = "png";
            }
        }
    }
}
