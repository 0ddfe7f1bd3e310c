/*
 * A binary attachment: content type, file name and a stream of its data.
 */
using System;
using System.IO;

namespace Telerik.TestStudio.Interfaces.Storage
{
    public interface IBinaryStorageDocument
    {
        String ContentType { get; set; }
        String Filename { get; set; }
        Stream StreamData { get; set; }
    }
}
