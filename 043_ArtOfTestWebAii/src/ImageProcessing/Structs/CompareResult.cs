/*
 * Holds an image comparison's score and error code, laid out sequentially for marshaling with
 * unmanaged code.
 */
using System.Runtime.InteropServices;

namespace ArtOfTest.WebAii.ImageProcessing.Structs
{
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    public struct CompareResult {
        public double score;
        public int errorCode;
    };
}
