/*
 * Declares P/Invoke entry points into a native OpenCV wrapper DLL for template matching and image
 * comparison, working either from files or from in-memory bytes. The single-result calls are
 * exposed directly. The find-all calls are wrapped: the native side reports each match through a
 * callback, the wrapper collects the matches into a list, and it returns them sorted.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.ImageProcessing.Structs;

namespace Telerik.TestStudio.ImageProcessor.OpenCV
{
    internal static class OpenCvMethods
    {
        /// <summary>
        /// The DLL is loaded from a relative path. CharSet.Unicode marshals the strings as UTF-16,
        /// and StdCall must agree with how the native exports are declared.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(@".\OpenCV\Telerik.TestStudio.OpenCvCppWrapper.dll", EntryPoint = "find_best_match", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal static extern MatchResult FindBestMatch(string sourcePath, string patternPath);

        [System.Runtime.InteropServices.DllImport(@".\OpenCV\Telerik.TestStudio.OpenCvCppWrapper.dll", EntryPoint = "find_all_matches", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern void FindAllMatchesNative(string sourceImagePath, string templateImagePath, double threshold, FindMatchCallback matchCallback, out int errorCode);

        [System.Runtime.InteropServices.DllImport(@".\OpenCV\Telerik.TestStudio.OpenCvCppWrapper.dll", EntryPoint = "find_all_matches_byte", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern void FindAllMatchesByteNative(byte[] firstImage, byte[] secondImage, ulong firstImageSize, ulong secondImageSize, double threshold, FindMatchCallback matchCallback, out int errorCode);

        /// <summary>
        /// This is the signature the native find-all functions call for each match they report.
        /// </summary>
        private delegate void FindMatchCallback(Match match);

        internal static Match[] FindAllMatches(string sourceImagePath, string templateImagePath, double threshold, out int errorCode)
        {
            // Results are ordered by y, then by x, that is row by row. For example, (x5,y1),
            // (x2,y3) and (x1,y1) come back as (1,1), (5,1), (2,3).
            List<Match> matches = new List<Match>();

            // Each Match the native code reports through the callback is appended to matches.
            // errorCode is taken straight from the native out parameter.
            FindAllMatchesNative(sourceImagePath, templateImagePath, threshold, delegate (Match match)
                {
                    matches.Add(match);
                }, out errorCode);

            // Sort matches by x and y.
            return matches.OrderBy(m => m.y).ThenBy(m => m.x).ToArray();
        }

        /// <summary>
        /// This is the byte-buffer counterpart. ImageProcessorPipeClient passes the source image as
        /// firstImage and the pattern as secondImage, with the sizes in the same order.
        /// </summary>
        internal static Match[] FindAllMatches(byte[] firstImage, byte[] secondImage, ulong firstImageSize, ulong secondImageSize, double threshold, out int errorCode)
        {
            List<Match> matches = new List<Match>();

            FindAllMatchesByteNative(firstImage, secondImage, firstImageSize, secondImageSize, threshold,
                delegate(Match match)
                {
                    matches.Add(match);
                }, out errorCode);

            // Sort matches by x and y.
            return matches.OrderBy(m => m.y).ThenBy(m => m.x).ToArray();
        }

        /// <summary>
        /// The comparison exports return a CompareResult directly, so they need no callback or
        /// list.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(@".\OpenCV\Telerik.TestStudio.OpenCvCppWrapper.dll", EntryPoint = "compare_images", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal static extern CompareResult CompareImages(string firstImagePath, string secondImagePath);

        [System.Runtime.InteropServices.DllImport(@".\OpenCV\Telerik.TestStudio.OpenCvCppWrapper.dll", EntryPoint = "compare_images_from_bytes", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal static extern CompareResult CompareImages(byte[] firstImage, byte[] secondImage, ulong firstImageSize, ulong secondImageSize);
    }
}
