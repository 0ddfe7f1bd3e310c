namespace Telerik.TestStudio.Interfaces.Storage
{
    using System.Diagnostics.CodeAnalysis;

    [
    SuppressMessage("Telerik.Documentation", "TDOC0001:DocumentMustHaveSourceReferenceOrDerivedFromType", Justification = "Sam is still working on cleaning up documentation."),
    ]
    public interface IAttachmentDownloadSettings
    {
        // should the download ops attempt to locate attachments and deserialize them in the process 
        // of also doing the accompanying entire file
        bool ShouldGetAttachments { get; set; }

        /// <summary>
        /// Only meaningful when attachments are fetched.
        /// </summary>
        bool ShouldDeserializeAttachments { get; set; }

        // when we're done downloading, don't close the stream or the steram reader or any other stream
        // util the caller is done reading from it. it the caller's responsibility to deallocate the streams
        bool ShouldCloseAttachmentStreams { get; set; }
    }
}
