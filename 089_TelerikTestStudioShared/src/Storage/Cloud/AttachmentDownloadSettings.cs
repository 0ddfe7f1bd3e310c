/*
 * Holds three caller-chosen flags for an attachment download: whether to fetch attachments,
 * whether to deserialize them, and whether to close their streams; the constructor sets all three
 * and the setters let them change later.
 */
using Telerik.TestStudio.Interfaces.Storage;

namespace Telerik.TestStudio.Shared.Storage.Cloud
{
    public class AttachmentDownloadSettings : IAttachmentDownloadSettings
    {
        public bool ShouldGetAttachments
        {
            get;
            set;
        }

        public bool ShouldDeserializeAttachments
        {
            get;
            set;
        }

        public bool ShouldCloseAttachmentStreams
        {
            get;
            set;
        }

        public AttachmentDownloadSettings(bool getAttachments, bool deserializeAttachments, bool closeAttachmentStreams)
        {
            this.ShouldGetAttachments = getAttachments;
            this.ShouldDeserializeAttachments = deserializeAttachments;
            this.ShouldCloseAttachmentStreams = closeAttachmentStreams;
        }
    }
}
