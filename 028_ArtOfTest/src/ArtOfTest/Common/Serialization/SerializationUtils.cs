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
    /// <summary>
    /// Compresses text or bytes into a Base64 string holding a 4-byte length prefix followed by
    /// gzip data. UnGZipBytes and UnGZipString reverse it.
    /// </summary>
    static class SerializationUtils
    {
        public static string GZipString(string sBuffer)
        {
            // The text is encoded as ASCII, so only 7-bit characters come back unchanged from
            // UnGZipString.
            return GZipBytes(System.Text.ASCIIEncoding.ASCII.GetBytes(sBuffer));
        }

        /// <summary>
        /// Output layout before Base64 is the Int32 length of the uncompressed data in
        /// little-endian order, then the gzip stream. For example, 10 input bytes give the prefix
        /// 0A 00 00 00.
        /// </summary>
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
                    // The length goes first so the reader can allocate the exact output buffer
                    // before decompressing.
                    bw.Write(length);
                    decompressionStream = new System.IO.Compression.GZipStream(sourceStream, System.IO.Compression.CompressionMode.Compress);
                    decompressionStream.Write(bytes, 0, bytes.Length);
                    // Closing the GZipStream flushes the final block and footer, so it must happen
                    // before ToArray. It also closes sourceStream, but ToArray still works on a
                    // closed MemoryStream.
                    decompressionStream.Close();
                    string toReturn = System.Convert.ToBase64String(sourceStream.ToArray());
                    sourceStream.Close();
                    bw.Close();
                    return toReturn;
                    
                }
            }
            finally
            {
                // These run again when an exception skips the closes above. Disposing these
                // streams twice has no effect.
                if (decompressionStream != null)
                    decompressionStream.Dispose();
                if (sourceStream != null)
                    sourceStream.Dispose();
            }
        }

        /// <summary>
        /// Expects the exact layout written by GZipBytes. Input that is not Base64 throws
        /// FormatException from Convert.
        /// </summary>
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
                    // Skips the 4 prefix bytes already consumed by the reader, so only the gzip
                    // data is decompressed.
                    decompressionStream = new System.IO.Compression.GZipStream(new MemoryStream((ms.ToArray()), 4, (int)ms.Length - 4), System.IO.Compression.CompressionMode.Decompress);
                    byte[] dbuffer = new byte[length];
                    int totalRead = 0;
                    // Read may return fewer bytes than requested, so this loops until the buffer
                    // is full. If the stream ends early, the rest of the buffer stays zero and the
                    // full-length array is still returned.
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

        /// <summary>
        /// Inverse of GZipString, decoding the bytes as ASCII.
        /// </summary>
        public static string UnGZipString(string compbytes)
        {
            return System.Text.ASCIIEncoding.ASCII.GetString(UnGZipBytes(compbytes));
        }

        
    }

    /// <summary>
    /// XmlStore creates one of these whenever an object's XmlBlob is null, both when saving and
    /// when loading.
    /// </summary>
    [Serializable]
    public class XmlBlob
    {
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

    /// <summary>
    /// Lets a List&lt;T&gt; be saved as an IXmlPersistable. Every list member forwards to the inner
    /// list.
    /// </summary>
    class XmlPersistableList<T> : IList<T>, IXmlPersistable where T : IXmlPersistable
    {
        List<T> _list;
        XmlBlob _xmlBlob;

        public XmlPersistableList()
        {
            _list = new List<T>();
        }

        public XmlPersistableList(IEnumerable<T> collection)
        {
            _list = new List<T>(collection);
        }

        public XmlPersistableList(int capacity)
        {
            _list = new List<T>(capacity);
        }

        string IXmlPersistable.RootName
        {
            // Becomes the name of the root element when the list is saved on its own.
            get { return "XmlPersistableList"; }
        }

        Version IXmlPersistable.CurrentVersion
        {
            // Uses the version of the executing assembly, so saved files record the build that
            // wrote them.
            get { return new Version(ArtOfTest.Common.Design.VersionConstants.DesignerVersion); }
        }

        public virtual void SaveTo(XmlStoreNode store)
        {
            store.AddValue<List<T>>(DataKeys.InternalList, _list);
        }

        public virtual void LoadFrom(XmlStoreNode store)
        {
            // Replaces the inner list rather than merging, so items added before loading are
            // discarded.
            _list = store.GetValue<List<T>>(DataKeys.InternalList);
        }

        XmlBlob IXmlPersistable.XmlBlob
        {
            get
            {
                return _xmlBlob;
            }
            set
            {
                _xmlBlob = value;
            }
        }

        #region IList<T> Members
        public int IndexOf(T item)
        {
            return _list.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            _list.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _list.RemoveAt(index);
        }

        public T this[int index]
        {
            get
            {
                return _list[index];
            }
            set
            {
                _list[index] = value;
            }
        }
        #endregion

        #region ICollection<T> Members

        public void Add(T item)
        {
            _list.Add(item);
        }

        public void Clear()
        {
            _list.Clear();
        }

        public bool Contains(T item)
        {
            return _list.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _list.Count; }
        }

        /// <summary>
        /// The cast is needed because List&lt;T&gt; implements IsReadOnly explicitly. For a
        /// List&lt;T&gt; it is false.
        /// </summary>
        public bool IsReadOnly
        {
            get { return ((IList<T>)_list).IsReadOnly; }
        }

        public bool Remove(T item)
        {
            return _list.Remove(item);
        }

        #endregion

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)_list).GetEnumerator();
        }

        #endregion

        /// <summary>
        /// These names are element keys in saved files. Renaming one stops older files from loading
        /// that value.
        /// </summary>
        class DataKeys
        {
            public static readonly string InternalList = "InternalList";
        }
    }
}
