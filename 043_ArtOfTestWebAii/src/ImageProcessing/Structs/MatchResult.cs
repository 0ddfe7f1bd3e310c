/*
 * A single match's x, y and score together with an error code, laid out sequentially so the fields
 * marshal to unmanaged code in declared order.
 */
using System.Runtime.InteropServices;

namespace ArtOfTest.WebAii.ImageProcessing.Structs
{
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    public struct MatchResult {
        public int         x;
        public int         y;
        public double      score;
        public int         errorCode;
    };
}
