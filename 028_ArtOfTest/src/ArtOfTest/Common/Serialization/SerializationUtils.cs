/*
 * Compresses byte arrays or ASCII strings with GZip into Base64 text and back. The encoded form is
 * a 4-byte length of the uncompressed data, written by BinaryWriter, followed by the GZip data.
 * UnGZipBytes reads that length to size its buffer, then skips those 4 bytes before decompressing.
 * XmlBlob is a serializable holder for a list of strings.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using ArtOfTest.Common;
using System.Xml.Serialization;
using System.Xml.Xsl;



namespace ArtOfTest.Common.Serialization
{
    static class SerializationUtils
    {
        public static string GZipString(string sBuffer)
        {
            // UnGZipString decodes with the same ASCII encoding, so the two calls mirror each
            // other.
            return GZipBytes(System.Text.ASCIIEncoding.ASCII.GetBytes(sBuffer));
        }

        public static string GZipBytes(byte[] bytes)
        {
            MemoryStream sourceStream = null;
            System.IO.Compression.GZipStream decompressionStream = null;

            try
            {
                sourceStream = new MemoryStream();

                int length = bytes.Length;
                 
                using(BinaryWriter bw = new BinaryWriter(sourceStream, System.Text.ASCIIEncoding.ASCII))
                {
                    // The length prefix goes to the raw stream before the GZip wrapper exists, so
                    // it stays uncompressed. For example, 10 input bytes give the prefix value 10,
                    // followed by the GZip data.
                    bw.Write(length);
                    decompressionStream = new System.IO.Compression.GZipStream(sourceStream, System.IO.Compression.CompressionMode.Compress);
                    decompressionStream.Write(bytes, 0, bytes.Length);
                    // Closing the GZip stream flushes its last block and footer, so the bytes are
                    // complete before ToArray. MemoryStream.ToArray still works after the stream
                    // is closed.
                    decompressionStream.Close();
                    string toReturn = System.Convert.ToBase64String(sourceStream.ToArray());
                    sourceStream.Close();
                    bw.Close();
                    return toReturn;
                    
                }
            }
            finally
            {
                if (decompressionStream != null)
                    decompressionStream.Dispose();
                if (sourceStream != null)
                    sourceStream.Dispose();
            }
        }

        public static byte[] UnGZipBytes(string compbytes)
        {
            MemoryStream ms = null;
            System.IO.Compression.GZipStream decompressionStream = null;

            try
            {
                ms  = new MemoryStream(System.Convert.FromBase64String(compbytes));
                
                using(BinaryReader reader = new BinaryReader(ms, System.Text.ASCIIEncoding.ASCII))
                {
                    int length = reader.ReadInt32();
                    // The compressed part is copied into a new stream starting at offset 4, past
                    // the length prefix.
                    decompressionStream = new System.IO.Compression.GZipStream(new MemoryStream((ms.ToArray()), 4, (int)ms.Length - 4), System.IO.Compression.CompressionMode.Decompress);
                    byte[] dbuffer = new byte[length];
                    int totalRead = 0;
                    // Read may return fewer bytes than asked for, so it loops until the buffer is
                    // full or the data ends. If the data ends early, the rest of the buffer stays
                    // zero; a stored length of 0 gives an empty array.
                    while (totalRead < dbuffer.Length)
                    {
                        int read = decompressionStream.Read(dbuffer, totalRead, dbuffer.Length - totalRead);
                        if (read == 0)
                            break;
                        totalRead += read;
                    }
                    decompressionStream.Close();
                    ms.Close();
                    byte[] toReturn = dbuffer;
                    reader.Close();
                    return toReturn;
                    
                }
            }
            finally
            {
                if (decompressionStream != null)
                    decompressionStream.Dispose();
                if (ms != null)
                    ms.Dispose();
            }
        }

        public static string UnGZipString(string compbytes)
        {
            return System.Text.ASCIIEncoding.ASCII.GetString(UnGZipBytes(compbytes));
        }

        
    }

    [Serializable]
    public class XmlBlob
    {
        /// <summary>
        /// Created with the instance, so Unknowns never returns null and callers add to this same
        /// list.
        /// </summary>
        List<String> _unknowns = new List<string>();

        /// <summary>
        /// Used to record XML tags or attributes that have no corresponding IXmlPersistable type.
        /// When saving, the XmlBlob will be saved after more complete data is saved.
        /// </summary>
        internal List<string> Unknowns
        {
            get { return _unknowns; }
        }
    }
}
