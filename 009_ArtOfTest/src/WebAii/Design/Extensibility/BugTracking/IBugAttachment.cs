using System;

namespace ArtOfTest.WebAii.Design.Extensibility.BugTracking
{
    /// <summary>
    /// Interface that represents a bug attachment.
    /// </summary>
    public interface IBugAttachment
    {
        /// <summary>
        /// Gets fileName.
        /// </summary>
        string FileName { get; }
        /// <summary>
        /// Gets author description.
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Gets file size.
        /// </summary>
        ulong FileSize { get; }
        /// <summary>
        /// Gets the author.
        /// </summary>
        string Author { get; }
        /// <summary>
        /// Gets the date uploaded.
        /// </summary>
        DateTime DateUploaded { get; }
    }
}
