/*
 * Expands alternating run-length data into a char array. Even positions skip that many codes, and
 * odd positions emit that many consecutive codes. For example, [65, 3, 2, 1] gives 'A', 'B', 'C',
 * then skips to 70 and emits 'F'.
 */
using System.Collections.Generic;

namespace Telerik.Windows.Documents.Utils
{
    internal class RleHelper
    {
        internal static char[] DecodeRle(int[] rleData)
        {
            List<char> result = new List<char>();
            int pos = 0;
            for (int i = 0; i < rleData.Length; i++)
            {
                bool isSequence = i % 2 == 1;
                if (isSequence)
                {
                    for (int j = 0; j < rleData[i]; j++)
                    {
                        result.Add((char)pos++);
                    }
                }
                else
                {
                    pos += rleData[i];
                }
            }

            return result.ToArray();
        }
    }
}
