/*
 * Plain property bags that the image processor pipe server serializes to JSON as request payloads.
 * The path-based variants name image files, and the byte-based variants carry the image data
 * itself.
 */
using System.Diagnostics.CodeAnalysis;

#pragma warning disable 1591

namespace ArtOfTest.WebAii.ImageProcessing.Commands
{
    internal class CompareImageBytesCommand
    {
        public byte[] FirstImageBytes { get; set; }
        public byte[] SecondImageBytes { get; set; }
        /// <summary>
        /// The pipe server fills both sizes from the array lengths.
        /// </summary>
        public ulong FirstImageSize { get; set; }
        public ulong SecondImageSize { get; set; }
    }

    internal class CompareImagesCommand
    {
        public string FirstImagePath { get; set; }
        public string SecondImagePath { get; set; }
    }

    internal class FindAllMatchesCommand
    {
        public string SourcePath { get; set; }
        public string PatternPath { get; set; }
        /// <summary>
        /// The threshold is passed to the image processor unchanged; no range check happens here.
        /// </summary>
        public double Threshold { get; set; }
    }

    internal class FindAllMatchesByteCommand
    {
        public byte[] Source { get; set; }
        public byte[] Pattern { get; set; }
        public double Threshold { get; set; }
    }

    internal class MatchTemplateCommand
    {
        public string SourcePath { get; set; }
        public string PatternPath { get; set; }
    }
}
