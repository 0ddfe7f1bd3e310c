/*
 * Guesses an image file extension from the leading bytes of image data. TryDetectExtension tests
 * the signatures in list order and returns the key of the first one whose bytes all match the
 * start of the data. Data shorter than a signature never matches it. Because jpg comes before jpeg
 * with the same bytes, jpeg is never returned.
 */
using System.Collections.Generic;

namespace Telerik.Windows.Documents.Imaging
{
    internal class ImageHelper
    {
        static readonly List<KeyValuePair<string, byte[]>> KnownSignatures = new List<KeyValuePair<string, byte[]>>()
        {
             new KeyValuePair<string, byte[]>("png",  new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }),
             new KeyValuePair<string, byte[]>("jpg",  new byte[] { 0xFF, 0xD8 }),
             new KeyValuePair<string, byte[]>("jpeg", new byte[] { 0xFF, 0xD8 }),
             new KeyValuePair<string, byte[]>("gif",  new byte[] { 0x47, 0x49, 0x46, 0x38 }),
             new KeyValuePair<string, byte[]>("bmp",  new byte[] { 0x42, 0x4D })
        };

        /// <summary>
        /// Compares only the first signature.Length bytes; anything after them is ignored.
        /// </summary>
        private static bool CheckSignatureMatch(byte[] bytes, byte[] signature)
        {
            if (bytes.Length < signature.Length)
            {
                return false;
            }

            for (int i = 0; i < signature.Length; ++i)
            {
                if (bytes[i] != signature[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false with extension set to null when no signature matches, which includes an
        /// empty array.
        /// </summary>
        public static bool TryDetectExtension(byte[] bytes, out string extension)
        {
            extension = null;
            foreach (var item in KnownSignatures)
            {
                if (CheckSignatureMatch(bytes, item.Value))
                {
                    extension = item.Key;
                    return true;
                }
            }

            return false;
        }
    }
}
