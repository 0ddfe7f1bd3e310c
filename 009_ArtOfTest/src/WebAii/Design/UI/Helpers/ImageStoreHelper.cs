/*
 * Turns raw image bytes into a frozen WPF BitmapImage, returning null for null input or for bytes
 * that fail to decode. An extension method applies this to bytes fetched by key from a
 * TestElementImageStore.
 */
using System.IO;
using System.Windows.Media.Imaging;
using ArtOfTest.WebAii.Design.ProjectModel;
using System;

namespace ArtOfTest.WebAii.Design.UI.Helpers
{
    public static class ImageStoreHelper
    {
        public static BitmapImage GenerateBitmapImage(byte[] imageBytes)
        {
            if (imageBytes == null)
            {
                return null;
            }

            try
            {
                BitmapImage bitmapImage = new BitmapImage();
                using (MemoryStream mStream = new MemoryStream(imageBytes))
                {
                    bitmapImage.BeginInit();
                    // OnLoad reads the whole stream during EndInit, which lets the using block
                    // dispose the MemoryStream before the image is returned. Freeze then makes the
                    // image read-only and usable across threads.
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.StreamSource = mStream;
                    bitmapImage.EndInit();
                    bitmapImage.Freeze();
                }

                return bitmapImage;
            }
            catch (Exception )
            {
                return null;
            }
        }

        public static BitmapImage GetBitmapImage(
            this TestElementImageStore store,
            string key)
        {
            return GenerateBitmapImage(store.GetImageBytes(key));
        }
    }
}
