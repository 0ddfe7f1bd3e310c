namespace ArtOfTest.Common.Serialization
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.IO.Compression;
    using System.Xml.Serialization;

    /// <summary>
    /// Common serialization utility functions
    /// </summary>
	internal static class SerializationUtils
	{
		/// <summary>
		/// Returns a GZip compressed string via base 64 encoding
		/// </summary>
		/// <param name="sBuffer">ASCII string to compress</param>
		/// <returns>Compressed string via GCip</returns>
        public static string GZipString(string sBuffer)
        {			
            // ASCII encoding turns characters outside 0 to 127 into '?', so UnGZipString does not
            // restore them.
            return GZipBytes(Encoding.ASCII.GetBytes(sBuffer));			
        }

        /// <summary>
        /// Compresses a buffer of bytes, prefixing the length
        /// </summary>
        /// <param name="bytes">Raw bytes to compress</param>
        /// <returns>Compressed string</returns>
        public static string GZipBytes(byte[] bytes)
        {
            MemoryStream ms = null;
            GZipStream gZip = null;
            string rValue;

            try
            {
                ms = new MemoryStream();
                // The uncompressed length is written first as a raw 4-byte little-endian int,
                // ahead of the gzip stream. For 1000 input bytes, the data starts with E8 03 00 00
                // and the gzip header follows.
                int lLen = bytes.Length;

                using (BinaryWriter writer = new BinaryWriter(ms, Encoding.ASCII))
                {
                    writer.Write(lLen);
                    gZip = new GZipStream(ms, CompressionMode.Compress);

                    //Perform the compression
                    gZip.Write(bytes, 0, bytes.Length);
                    // The gzip stream must be closed before ToArray so its final block and trailer
                    // are flushed. Closing it also closes ms, and ToArray still works on a closed
                    // MemoryStream.
                    gZip.Close();

                    //Convert the stream to a Base64 String
                    rValue = Convert.ToBase64String(ms.ToArray());
                    ms.Close();
                    writer.Close();
                }
            }
            finally
            {
                if (gZip != null)
                {
                    gZip.Dispose();
                }

                if (ms != null)
                {
                    ms.Dispose();
                }
            }


            return rValue;
        }

        /// <summary>
        /// Uncompress the contents of a GZip string.  Input is assume to be a Base64 encoded string
        /// </summary>
        /// <param name="compbytes">Compressed string</param>
        /// <returns>Uncompressed sting buffer</returns>
        public static byte[] UnGZipBytes(string compbytes)
        {
            MemoryStream ms = null;
            GZipStream gZip = null;
            byte[] rValue;


            try
            {
                ms = new MemoryStream(System.Convert.FromBase64String(compbytes));
                using (BinaryReader reader = new BinaryReader(ms, Encoding.ASCII))
                {
                    //Get the count of chars for the new string buffer
                    int lLen = reader.ReadInt32();

                    // Skips the 4-byte length prefix so that GZipStream sees the gzip header
                    // first.
                    MemoryStream newMs = new MemoryStream(ms.ToArray(), 4, (int)ms.Length - 4);
                    gZip = new GZipStream(newMs, CompressionMode.Decompress);

                    //Allocate the new string buffer
                    byte[] byteBuffer = new byte[lLen];

                    //Perform the decompression
                    int totalRead = 0;
                    int bytesRead;
                    // Loops because Read may return fewer bytes than asked. Data shorter than lLen
                    // leaves the rest of the buffer zero, and data beyond lLen is ignored.
                    while (totalRead < byteBuffer.Length && (bytesRead = gZip.Read(byteBuffer, totalRead, byteBuffer.Length - totalRead)) > 0)
                    {
                        totalRead += bytesRead;
                    }
                    gZip.Close();
                    ms.Close();
                    rValue = byteBuffer;
                    reader.Close();
                }
            }
            finally
            {
                if (gZip != null)
                {
                    gZip.Dispose();
                }

                if (ms != null)
                {
                    ms.Dispose();
                }
            }

            return rValue;
        }

        public static string UnGZipString(string compbytes)
        {
            return Encoding.ASCII.GetString(UnGZipBytes(compbytes));
        }
	}
}
