/*
 * Converts between sequences of strings and double-null-terminated character buffers, where each
 * string is followed by a null and the whole list by one more. The splitter reads strings until it
 * meets an empty one or the length limit; the joiners lay out each string with its terminator,
 * then the final null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Interop.Win32;

namespace Telerik.TestingFramework.Interop
{
    public static class InteropUtilities
    {
        #region Strings

        #region Double Null Terminated

        /// <summary>
        /// A length of -1 means the whole buffer. E.g. "ab\0c\0\0" yields "ab" and "c"; the loop
        /// stops at the second consecutive null.
        /// </summary>
        public static IEnumerable<String> SplitDoubleNullTerminated(Char[] buffer, int iLength = -1)
        {
            if (iLength == -1)
            {
                iLength = buffer.Length;
            }
            StringBuilder sb = new StringBuilder(iLength);
            for (int iIndex = 0; iIndex < iLength && buffer[iIndex] != '\0'; iIndex++)
            {
                sb.Length = 0;
                while (buffer[iIndex] != '\0')
                {
                    sb.Append(buffer[iIndex]);
                    iIndex++;
                }
                yield return sb.ToString();
            }
        }

        public static Char[] JoinDoubleNullTerminated(this IEnumerable<String> strings)
        {
            if (strings == null)
            {
                strings = Enumerable.Empty<String>();
            }
            List<Char[]> charArrays = new List<Char[]>();
            // Starts at 1 for the final terminator; each string adds its length plus 1, so
            // {"ab","c"} needs 6 chars: "ab\0c\0\0". A null sequence gives a single "\0", while a
            // null element throws at ToCharArray.
            Int32 iLength = 1;
            foreach (String value in strings)
            {
                Char[] chars = value.ToCharArray();
                iLength += chars.Length + 1;
                charArrays.Add(chars);
            }
            Char[] buffer = new Char[iLength];
            Int32 iIndex = 0;
            foreach (Char[] chars in charArrays)
            {
                Array.Copy(chars, 0, buffer, iIndex, chars.Length);
                iIndex += chars.Length;
                buffer[iIndex++] = '\0';
            }
            buffer[iIndex++] = '\0';
            return buffer;
        }

        public static String JoinDoubleNullTerminated(params String[] strings)
        {
            // Returns the joined buffer as a String, embedded nulls included.
            return new String(strings.JoinDoubleNullTerminated());
        }

        #endregion

        #endregion
    }
}
