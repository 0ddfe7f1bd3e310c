/*
 * One match position, x and y, with its score, laid out sequentially for marshaling with unmanaged
 * code.
 */
using System.Runtime.InteropServices;

namespace ArtOfTest.WebAii.ImageProcessing.Structs
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct Match {
        public int x;
        public int y;
        public double score;
    };
}
