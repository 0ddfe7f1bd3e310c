/*
 * Data contract carrying one file's raw bytes, name, extension and parent folder, tied by id to a
 * project and a run result.
 */
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design.Execution.Scheduling
{
    [DataContract]
    public class ServiceFileInfo
    {
        [DataMember]
        public Guid ProjectId { get; set; }

        [DataMember]
        public Guid RunResultId { get; set; }

        [DataMember]
        public byte[] FileBytes { get; set; }
        [DataMember]
        public string FileExtension { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string ParentFolder { get; set; }
    }
}
