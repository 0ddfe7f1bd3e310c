namespace ArtOfTest.Common.Design
{
   using System;
   using System.IO;
   using System.Windows;
   using System.Windows.Interop;
   using System.Windows.Media;
   using System.Windows.Media.Imaging;

   using ArtOfTest.Common.Design.Extensibility;
   using ArtOfTest.Common.Win32;
   using NativeMethods = ArtOfTest.Common.Win32.NativeMethods;

   internal static class ImagingUtils
   {
      /// <summary>
      /// Converts a Bitmap object to a BitmapSource object. Take care to dispose of the original
      /// Bitmap if necessary. You can do that here by setting the appropriate flag to true.
      /// </summary>
      /// <param name="source"></param>
      /// <param name="disposeOfSource"></param>
      /// <returns></returns>
      public static BitmapSource ToBitmapSource(System.Drawing.Bitmap source, bool disposeOfSource)
      {
         BitmapSource bmpSource = null;
         // GetHbitmap allocates a GDI object that the caller owns, so it must be released with
         // DeleteObject even when the conversion fails, or GDI handles leak.
         IntPtr handle = source.GetHbitmap();
         try
         {
            // A failed conversion returns null instead of throwing, so callers must check the
            // result.
            bmpSource = Imaging.CreateBitmapSourceFromHBitmap(
               handle,
               IntPtr.Zero,
               Int32Rect.Empty,
               BitmapSizeOptions.FromEmptyOptions());
         }
         catch (Exception)
         {
            // The assumption is that this error occurs when trying to convert
            // something that is not really an image.
            bmpSource = null;
         }

         finally
         {
            NativeMethods.Gdi32.DeleteObject(handle);
         }

         // The source is disposed only after the copy exists, because the handle was created from
         // it.
         if (disposeOfSource)
         {
            try
            {
               source.Dispose();
            }
            catch (Exception)
            {
               // The assumption is that this error occurs when the source 
               // has already been disposed.
               source = null;
            }
         }

         return bmpSource;
      }

      /// <summary>
      /// Given an Image, ancoding the image as an array of bytes.
      /// </summary>
      /// <param name="image"></param>
      /// <param name="preferredFormat"></param>
      /// <returns></returns>
      public static byte[] EncodeImageAsBinary(BitmapSource image, string preferredFormat)
      {
         byte[] binaryData = null;

         BitmapEncoder encoder = null;

         // The format must include the leading dot and is case-insensitive; an unlisted format
         // leaves encoder null and the call then throws NullReferenceException.
         switch (preferredFormat.ToLower())
         {
            case ".jpg": encoder = new JpegBitmapEncoder();
               break;
            case ".jpeg": encoder = new JpegBitmapEncoder();
               break;
            case ".bmp": encoder = new BmpBitmapEncoder();
               break;
            case ".png": encoder = new PngBitmapEncoder();
               break;
            case ".tif": encoder = new TiffBitmapEncoder();
               break;
            case ".tiff": encoder = new TiffBitmapEncoder();
               break;
            case ".gif": encoder = new GifBitmapEncoder();
               break;
            case ".wmp": encoder = new WmpBitmapEncoder();
               break;
         }

         using (MemoryStream ms = new MemoryStream())
         {
            encoder.Frames.Add(BitmapFrame.Create(image));
            encoder.Save(ms);

            // Spin around so the binary reader can read it all.
            ms.Seek(0, SeekOrigin.Begin);

            // Now convert the stream to an array of bytes.
            binaryData = new byte[ms.Length];

            using (BinaryReader read = new BinaryReader(ms))
            {
               // The length is cast to int, so the encoded image must stay under 2 GB.
               read.Read(binaryData, 0, (int)ms.Length);
            }
         }

         return binaryData;
      }

      /// <summary>
      /// Given an array of bytes that encode an Image.
      /// </summary>
      /// <param name="imageData"></param>
      /// <returns></returns>
      public static BitmapSource DecodeImageFromBinary(byte[] imageData, int decodePixelWidth, int decodePixelHeight)
      {
         if (imageData == null)
            return null;

         BitmapImage bmp = new BitmapImage();
         bmp.BeginInit();
         // A size of zero or less leaves that dimension at its natural value; setting only one of
         // the two keeps the aspect ratio.
         if (decodePixelWidth > 0)
         {
            bmp.DecodePixelWidth = decodePixelWidth;
         }

         if (decodePixelHeight > 0)
         {
            bmp.DecodePixelHeight = decodePixelHeight;
         }

         // With the Default cache option the stream is not closed here and stays referenced by the
         // image.
         bmp.StreamSource = new MemoryStream(imageData);
         bmp.CreateOptions = BitmapCreateOptions.None;
         bmp.CacheOption = BitmapCacheOption.Default;
         bmp.EndInit();

         return bmp;
      }
   }
}
