using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace Telerik.Windows.Documents
{
    /// <summary>
    /// Small helpers of the document model: sequences taken as sequences of a base type, the top of a stack if any,
    /// the bytes of a stream, a bitmap read from bytes.
    /// </summary>
    internal static class DocumentsExtensions
    {
        public static IEnumerable<TResult> CastCovariant<TSource, TResult>(this IEnumerable<TSource> source)
            where TSource : TResult
        {
            return source.Select(item => (TResult)item);
        }

        public static IEnumerable<TResult> CastCovariant<TResult>(this IEnumerable source)
        {
            return source.Cast<TResult>();
        }

        /// <summary>
        /// The top of the stack, or the default value when the stack is empty.
        /// </summary>
        public static T ProbePeek<T>(this Stack<T> stack)
        {
            return stack.Count > 0 ? stack.Peek() : default(T);
        }

        /// <summary>
        /// The bytes of the stream from its current position to its end.
        /// </summary>
        public static byte[] GetBytes(this Stream stream)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// A copy of the rest of the stream in memory, at its start.
        /// </summary>
        public static MemoryStream ToMemoryStream(this Stream stream)
        {
            MemoryStream memoryStream = new MemoryStream();
            stream.CopyTo(memoryStream);
            memoryStream.Position = 0;
            return memoryStream;
        }

        /// <summary>
        /// Makes the bytes the source of a bitmap being initialized (between BeginInit and EndInit) and returns the
        /// bytes it reads; the extension names their format.
        /// </summary>
        public static byte[] SetSourceEx(this BitmapImage source, byte[] bytes, ref string extension)
        {
            source.CacheOption = BitmapCacheOption.OnLoad;
            source.StreamSource = new MemoryStream(bytes);
            return bytes;
        }

        /// <summary>
        /// The same for an image's stream: the image reads a copy of it (so the stream can be read again from its
        /// start), which is returned.
        /// </summary>
        public static Stream SetSourceEx(this BitmapImage source, Stream stream, ref string extension)
        {
            MemoryStream copy = stream.ToMemoryStream();
            copy.Seek(0, SeekOrigin.Begin);
            source.SetSourceEx(copy.ToArray(), ref extension);
            return copy;
        }
    }
}
