// RecorderImages is declared in no file of the first commit: written for the recorders' LocateElementByImage (the
// host's callback contract asks each recorder to look for an element's image on what it records).
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.ImageCapturing;
using ArtOfTest.WebAii.ImageProcessing;
using ArtOfTest.WebAii.ImageProcessing.Structs;

namespace ArtOfTest.WebAii.Design.RemoteRecorder
{
    internal static class RecorderImages
    {
        /// <summary>
        /// Whether the image of the data (its Index-th match at its Threshold) is in the host's capture, as the
        /// framework's image processor matches it; false without an image or a capture.
        /// </summary>
        internal static bool IsImageOnHost(IAutomationHost host, ElementImageData data)
        {
            if (host == null || data == null || data.Image == null)
                return false;

            byte[] screen;
            using (Bitmap image = host.Capture())
            {
                if (image == null)
                    return false;
                using (MemoryStream stream = new MemoryStream())
                {
                    image.Save(stream, ImageFormat.Png);
                    screen = stream.ToArray();
                }
            }

            FindAllMatchesResult matches = ImageProcessorController.FindAllMatchesAsync(screen, data.Image, data.Threshold).Result;
            return matches.errorCode == 0 && matches.matches != null && matches.matches.Length > data.Index;
        }
    }
}
