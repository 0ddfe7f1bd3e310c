using System;

namespace ArtOfTest.WebAii.Design.Extensibility.BugTracking
{
    /// <summary>
    /// Encapsulate a bug attachement
    /// </summary>
    public class BugAttachment : IBugAttachment
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public BugAttachment()
        {
        }

        /// <summary>
        /// Creates the item and initializes the path
        /// </summary>
        /// <param name="fileName">The path of the file</param>
        public BugAttachment(string fileName)
        {
            // Only the path is set here; size, author, description and upload date keep their
            // default values until assigned.
            this.FileName = fileName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// File name for an attachment
        /// </summary>
        public virtual string FileName { get; set; }

        /// <summary>
        /// Optional field that defines the description of the attachmentment
        /// </summary>
        public virtual string Description { get; set; }

        /// <summary>
        /// The size of the file
        /// </summary>
        public virtual ulong FileSize { get; set; }

        /// <summary>
        /// The author of the file
        /// </summary>
        public virtual string Author { get; set; }

        /// <summary>
        /// The date and time the attachment was uploaded
        /// </summary>
        public virtual DateTime DateUploaded { get; set; }

        #endregion
    }
}
