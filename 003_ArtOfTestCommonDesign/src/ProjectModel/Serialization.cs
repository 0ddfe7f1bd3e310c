/*
 * Static helpers for project model persistence: resolving type names to types through a cache and
 * a version rewrite, compressing strings to Base64 text and back, and checking for
 * SerializableAttribute. GZipString and UnGZipString share one format: a four-byte length prefix
 * followed by the gzip data, all Base64 encoded.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using TypeHelper=System.Type;

namespace ArtOfTest.Common.Design.ProjectModel
{
	using System.IO;
    using System.IO.Compression;

    internal class Serialization
    {
        const string ComponentName = "ProjectModel";

        /// <summary>
        /// Shared by every call and keyed by the rewritten name; only found types are added, so
        /// failed lookups are retried each time.
        /// </summary>
        static Dictionary<string, System.Type> _typesCache;
        static Serialization()
        {
            _typesCache = new Dictionary<string, System.Type>();
        }

        /// <summary>
        /// Tries the cache, then Type.GetType, then the loaded assemblies. Returns null when
        /// nothing matches; an exception is logged, and whatever was found before it is returned.
        /// </summary>
        public static System.Type TryGetType(string typeName)
        {
            System.Type type=null;

            typeName = UpdateVersionIfNeeded(typeName);

            try
            {
                if (!_typesCache.TryGetValue(typeName, out type))
                {
                        type = TypeHelper.GetType(typeName);

                        if (type == null)
                        {
                            foreach (var asm in Loader.LoadedAssemblies)
                            {
                                // Only the text before the first comma is used, so "A.B, Asm,
                                // Version=..." is looked up as "A.B"; the first assembly that has
                                // it wins.
                                type = asm.GetType(typeName.Split(',')[0]);
                                if (type != null)
                                    break;
                            }
                        }


                    // Add it back into the type cache
                    if (type != null)
                        _typesCache.Add(typeName, type);
                }
            }
            catch (Exception ex)
            {
                Logging.LogProvider.LogError(ComponentName, "TryGetType", ex.ToString());
            }

            return type;
        }

        /// <summary>
        /// Replaces every occurrence and returns other strings unchanged.
        /// </summary>
        public static string UpdateVersionIfNeeded(string version)
        {
            // Translators built with version 1.1.800 are marked as incompatible,
            // so the version is changed before trying to load the desired asm

            return version.Replace("Version=1.1.800.0", "Version=1.1.900.0");
        }


        /// <summary>
        /// ASCII gives one byte per character, so the character count in the prefix equals the byte
        /// count; non-ASCII characters are written as '?'. Example: "abc" yields bytes 03 00 00 00,
        /// then the gzip data.
        /// </summary>
        public static string GZipString(string sBuffer)
        {
            MemoryStream ms = null;
            GZipStream zipstream = null;
            string returnValue;
            try
            {
                ms = new MemoryStream();
                int msgLength = sBuffer.Length;

                using (BinaryWriter bw = new BinaryWriter(ms, Encoding.ASCII))
                {
                    bw.Write(msgLength);
                    zipstream = new GZipStream(ms, CompressionMode.Compress);

                    zipstream.Write(Encoding.ASCII.GetBytes(sBuffer), 0, sBuffer.Length);
                    // Closing flushes the final gzip block before the buffer is read; it also
                    // closes ms, but ToArray still works on a closed MemoryStream.
                    zipstream.Close();


                    returnValue = Convert.ToBase64String(ms.ToArray());

                    ms.Close();
                    bw.Close();
                }
            }
            finally
            {
                if (zipstream != null)
                    zipstream.Dispose();

                if (ms != null)
                    ms.Dispose();

            }
            return returnValue;

        }

        public static string UnGZipString(string compbytes)
        {
            string result;
            MemoryStream ms = null;
            GZipStream zipstream = null;
            try
            {
                ms = new MemoryStream(Convert.FromBase64String(compbytes));

                using (BinaryReader br = new BinaryReader(ms, Encoding.ASCII))
                {
                    int msglen = br.ReadInt32();

                    zipstream = new GZipStream(ms, CompressionMode.Decompress);

                    // Sized from the prefix; the loop stops when the buffer is full or the stream
                    // ends, so shorter data leaves trailing zero characters in the result.
                    byte[] inflateBuffer = new byte[msglen];

                    int offset = 0, read;
                    while (offset < inflateBuffer.Length && (read = zipstream.Read(inflateBuffer, offset, inflateBuffer.Length - offset)) > 0)
                        offset += read;
                    zipstream.Close();
                    ms.Close();
                    result = Encoding.ASCII.GetString(inflateBuffer);
                    br.Close();
                }
            }
            finally
            {
                if (zipstream != null)
                    zipstream.Dispose();

                if (ms != null)
                    ms.Dispose();
            }

            return result;
        }


        /// <summary>
        /// Value types return true with no attribute check; reference types need an attribute
        /// assignable to SerializableAttribute, inherited ones included.
        /// </summary>
        public static bool IsTypeMarkedSerializable(Type t)
        {
            if (!t.IsValueType)
            {
                if (t.GetCustomAttributes(true).Where(attr => typeof(SerializableAttribute).IsAssignableFrom(attr.GetType())).Count() == 0)
                    return false;
            }

            return true;
        }
    }
}
