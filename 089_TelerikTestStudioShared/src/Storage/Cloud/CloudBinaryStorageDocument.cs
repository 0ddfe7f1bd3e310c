/*
 * Carries one binary document for cloud storage: its content type, file name and data stream, all
 * settable with no checks or defaults.
 */
using System.IO;
using Telerik.TestStudio.Interfaces.Storage;

namespace Telerik.TestStudio.Shared.Storage.Cloud
{
    public class CloudBinaryStorageDocument : IBinaryStorageDocument
    {
        public string ContentType
        {
            get;
            set;
        }

        public string Filename
        {
            get;
            set;
        }

        public Stream StreamData
        {
            get;
            set;
        }
    }
}
