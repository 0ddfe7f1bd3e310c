/*
 * Resolves stored type names back to Type objects and packs strings into compact base64 text.
 * TryGetType first rewrites the version inside the name and checks a static cache. On a miss it
 * tries Type.GetType, and then searches Loader.LoadedAssemblies for the bare type name after
 * passing it through Loader's type and namespace mappings. GZipString and UnGZipString are a
 * matched pair: the first writes a 4-byte length followed by gzip data, and the second expects
 * exactly that layout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.Windows.Forms;
using System.IO;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Logging;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    class Serialization
    {
        #region Cache Support

        /// <summary>
        /// The cache is keyed by the version-updated type name. Only successful lookups are stored,
        /// so a name that cannot be resolved is searched again on every call.
        /// </summary>
        static Dictionary<string, Type> _typesCache = null;

        static Serialization()
        {
            _typesCache = new Dictionary<string, Type>();
        }
        #endregion Cache Support

        #region Public Methods
        public static Type TryGetType(string typeName)
        {
            Type type = null;

            // The version is rewritten first so that the cache key and both lookups use the
            // updated name.
            typeName = UpdateVersionIfNeeded(typeName);

            #region First try to find it in the cache
            try
            {
                if (!_typesCache.TryGetValue(typeName, out type))
                {
                    // Otherwise, locate it and add to cache
                    type = Type.GetType(typeName);

                    // If not found try getting the type using the loaded assemblies
                    // that are loaded in this AppDomain. This addresses versioning strong named assemblies.
                    // Basically this will return the Version from this AppDomaim
                    if (type == null)
                    {
                        string typeNonQualified = typeName.Split(new char[] { ',' })[0].Trim();
                        typeNonQualified = CrossCheckTypeWithTypeMaps(typeNonQualified);

                        // The first assembly in enumeration order that defines the mapped name
                        // wins.
                        foreach (System.Reflection.Assembly tAssm in Loader.LoadedAssemblies)
                        {
                            // Load the type using the fully qualified name
                            type = tAssm.GetType(typeNonQualified);
                            if (type != null)
                            {
                                // We found the assembly that has that type
                                break;
                            }
                        }
                    }

                    if (type != null) _typesCache.Add(typeName, type);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged rather than rethrown, so callers must treat a null result
                // as the failure signal.
                LogProvider.LogError("ProjectModel", "TryGetType", ex.ToString());
            }
            #endregion First try to find it in the cache

            return type;
        }

        static string CrossCheckTypeWithTypeMaps(string type)
        {
            // An exact type mapping takes precedence over any namespace mapping.
            if (Loader.TypeMappings.ContainsKey(type))
            {
                return Loader.TypeMappings[type];
            }
            else
            {
                foreach (string namespaceName in Loader.NamespaceMappings.Keys)
                {
                    // The prefix test ignores case, and the first matching key in dictionary
                    // enumeration order is used. For example, with the mapping 'Old.Ns' →
                    // 'New.Ns', 'Old.Ns.Widget' becomes 'New.Ns.Widget'.
                    if (type.StartsWith(namespaceName, StringComparison.OrdinalIgnoreCase))
                    {
                        return type.Replace(namespaceName, Loader.NamespaceMappings[namespaceName]);
                    }
                }

                return type;
            }
        }
        #endregion Public Methods

        public static string UpdateVersionIfNeeded(string version)
        {
            // This is a literal, case-sensitive replacement, so a name carrying any other version
            // passes through unchanged.
            version = version.Replace("Version=1.1.800.0", "Version=1.1.900.0");
            return version;
        }


        public static string GZipString(string sBuffer)
        {
            MemoryStream outFile = null;
            System.IO.Compression.GZipStream OutStream = null;
            
            try
            {
                outFile = new MemoryStream();

                // Measure the source buffer and store in the stream
                int nSourceLen = sBuffer.Length;
                using (BinaryWriter OutWriter = new BinaryWriter(outFile, System.Text.Encoding.ASCII))
                {
                    // BinaryWriter writes the Int32 little-endian, so the output starts with a
                    // 4-byte length prefix ahead of the gzip data.
                    OutWriter.Write(nSourceLen);
                    OutStream = new System.IO.Compression.GZipStream(outFile, System.IO.Compression.CompressionMode.Compress);

                    // ASCII encoding gives one byte per character, so sBuffer.Length is also the
                    // byte count. Characters outside ASCII are encoded as '?'.
                    OutStream.Write(System.Text.Encoding.ASCII.GetBytes(sBuffer), 0, sBuffer.Length);
                    // Closing the gzip stream flushes its final block and also closes outFile.
                    // MemoryStream.ToArray still works after close, so the base64 text holds the
                    // complete gzip data. For example, 'abc' yields the bytes 03 00 00 00 followed
                    // by the gzip output, all encoded as base64.
                    OutStream.Close();
                    string buffer = Convert.ToBase64String(outFile.ToArray());
                    outFile.Close();
                    OutWriter.Close();

                    return buffer;
                }
            }
            finally
            {
                // The finally block covers an exception thrown before the explicit Close calls.
                // Disposing again after Close has no further effect.
                if (OutStream != null)
                {
                    OutStream.Dispose();
                }

                if (outFile != null)
                {
                    outFile.Dispose();
                }
            }
        }

        public static string UnGZipString(string compbytes)
        {
            string uncompString;

            MemoryStream compfile = null;
            System.IO.Compression.GZipStream DecompressionStream = null;
            
            try
            {
                // The input must be base64 text in the layout GZipString produces. Text that is
                // not valid base64 makes Convert throw FormatException out of this method.
                compfile = new MemoryStream(Convert.FromBase64String(compbytes));

                using (BinaryReader InReader = new BinaryReader(compfile, System.Text.Encoding.ASCII))
                {
                    // Expect total bytes as first int32
                    int total = InReader.ReadInt32();

                    DecompressionStream = new System.IO.Compression.GZipStream(compfile, System.IO.Compression.CompressionMode.Decompress);

                    // The buffer is sized from the length prefix, so the result holds exactly that
                    // many characters. A negative prefix makes the array allocation throw
                    // OverflowException.
                    byte[] uncompData = new byte[total];
                    int offset = 0, read;
                    // Read may return fewer bytes than requested, so the loop repeats until the
                    // buffer is full or the stream ends. If the stream ends early, the remaining
                    // bytes stay zero.
                    while (offset < uncompData.Length && (read = DecompressionStream.Read(uncompData, offset, uncompData.Length - offset)) > 0)
                        offset += read;
                    DecompressionStream.Close();
                    compfile.Close();
                    uncompString = System.Text.Encoding.ASCII.GetString(uncompData);
                    InReader.Close();
                }
            }
            finally
            {
                if (DecompressionStream != null)
                {
                    DecompressionStream.Dispose();
                }

                if (compfile != null)
                {
                    compfile.Dispose();
                }
            }

            return uncompString;
        }
    }
}
