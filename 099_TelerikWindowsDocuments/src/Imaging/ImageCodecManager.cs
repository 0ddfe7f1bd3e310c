using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace Telerik.Windows.Media.Imaging
{
    /// <summary>
    /// Decodes images of formats WPF does not read itself.
    /// </summary>
    public interface IImageDecoder
    {
        /// <summary>
        /// The extensions of the files it reads (".ext" or "ext").
        /// </summary>
        IEnumerable<string> SupportedExtensions { get; }

        BitmapSource Decode(Stream stream);
    }

    /// <summary>
    /// The image decoders registered beside WPF's own (the picture dialog offers their extensions, an image of such
    /// an extension is inserted): an extension is matched without its dot and case; a later decoder of an
    /// extension comes before an earlier one.
    /// </summary>
    public static class ImageCodecManager
    {
        private static readonly List<IImageDecoder> Decoders = new List<IImageDecoder>();
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// The extensions of the registered decoders, each once, with a leading dot, in lower case.
        /// </summary>
        public static IEnumerable<string> SupportedDecoderExtensions
        {
            get
            {
                lock (SyncRoot)
                {
                    return Decoders.SelectMany(decoder => decoder.SupportedExtensions ?? Enumerable.Empty<string>())
                        .Select(Normalize)
                        .Where(extension => extension.Length > 1)
                        .Distinct()
                        .ToList();
                }
            }
        }

        public static void RegisterDecoder(IImageDecoder decoder)
        {
            if (decoder == null)
            {
                throw new ArgumentNullException("decoder");
            }

            lock (SyncRoot)
            {
                if (!Decoders.Contains(decoder))
                {
                    Decoders.Add(decoder);
                }
            }
        }

        public static bool UnregisterDecoder(IImageDecoder decoder)
        {
            lock (SyncRoot)
            {
                return Decoders.Remove(decoder);
            }
        }

        /// <summary>
        /// The decoder of the extension; null when none reads it.
        /// </summary>
        public static IImageDecoder GetDecoderByExtension(string extension)
        {
            if (string.IsNullOrEmpty(extension))
            {
                return null;
            }

            string normalized = Normalize(extension);
            lock (SyncRoot)
            {
                for (int i = Decoders.Count - 1; i >= 0; i--)
                {
                    IEnumerable<string> extensions = Decoders[i].SupportedExtensions;
                    if (extensions != null && extensions.Any(candidate => Normalize(candidate) == normalized))
                    {
                        return Decoders[i];
                    }
                }
            }

            return null;
        }

        private static string Normalize(string extension)
        {
            extension = (extension ?? string.Empty).Trim().ToLowerInvariant();
            return extension.StartsWith(".", StringComparison.Ordinal) ? extension : "." + extension;
        }
    }
}
