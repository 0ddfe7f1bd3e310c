using System;
using System.Drawing;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Identifies a frame (FRAME/IFRAME) of a page: id, name, src and index, plus the tag
    /// occurrence it was read from, and its location inside the parent browser.
    /// </summary>
    [Serializable]
    public class FrameInfo : ICloneable
    {
        public FrameInfo(string id, string name, string src, int index)
        {
            Id = id ?? string.Empty;
            Name = name ?? string.Empty;
            Src = src ?? string.Empty;
            Index = index;
        }

        public FrameInfo(string id, string name, int index)
            : this(id, name, string.Empty, index)
        {
        }

        /// <summary>
        /// The frame as the generated elements code (ElementCodeGenerator) names it: its address given as base URL
        /// and query.
        /// </summary>
        public FrameInfo(string id, string name, string baseUrl, string query, int index, bool useQuery, bool usesBaseUrlHost, string testStudioTag)
            : this(id, name, baseUrl + query, index)
        {
            UseQuery = useQuery;
            UsesBaseUrlHost = usesBaseUrlHost;
            TestStudioTag = testStudioTag;
        }

        public string Id { get; set; }

        public string Name { get; set; }

        public string Src { get; set; }

        public int Index { get; set; }

        public string TagName { get; set; }

        public int TagIndex { get; set; }

        /// <summary>
        /// Whether the query of Src counts when frames are matched (a frame recorded for an element
        /// is matched without it).
        /// </summary>
        public bool UseQuery { get; set; } = true;

        /// <summary>
        /// The address of the frame's page without its query (Src up to its '?').
        /// </summary>
        public string BaseURL
        {
            get
            {
                int query = Src.IndexOf('?');
                return query < 0 ? Src : Src.Substring(0, query);
            }
        }

        /// <summary>
        /// The query of Src, from its '?' (empty without one).
        /// </summary>
        public string Query
        {
            get
            {
                int query = Src.IndexOf('?');
                return query < 0 ? string.Empty : Src.Substring(query);
            }
        }

        /// <summary>
        /// Whether the frame's address is taken on the host of its page's address.
        /// </summary>
        public bool UsesBaseUrlHost { get; set; }

        /// <summary>
        /// The tag the recorder put on the frame's element (its testStudioTag attribute).
        /// </summary>
        public string TestStudioTag { get; set; }

        /// <summary>
        /// The frame's bounds relative to its owner browser's content area.
        /// </summary>
        internal RectangleF Bounds { get; set; }

        public Rectangle GetRectangle()
        {
            return Rectangle.Round(Bounds);
        }

        public RectangleF GetRectangleF()
        {
            return Bounds;
        }

        /// <summary>
        /// A frame matches another with the same id, name and src, or, when both were read from a
        /// tag, with the same tag occurrence.
        /// </summary>
        public override bool Equals(object obj)
        {
            FrameInfo other = obj as FrameInfo;
            if (other == null)
            {
                return false;
            }

            return string.Equals(Id, other.Id, StringComparison.Ordinal)
                && string.Equals(Name, other.Name, StringComparison.Ordinal)
                && string.Equals(SrcToMatch(UseQuery && other.UseQuery), other.SrcToMatch(UseQuery && other.UseQuery), StringComparison.OrdinalIgnoreCase)
                && Index == other.Index;
        }

        public override int GetHashCode()
        {
            return (Id + "|" + Name + "|" + SrcToMatch(false).ToLowerInvariant() + "|" + Index).GetHashCode();
        }

        private string SrcToMatch(bool withQuery)
        {
            int query = Src.IndexOf('?');
            return withQuery || query < 0 ? Src : Src.Substring(0, query);
        }

        /// <summary>
        /// What finds the frame among a browser's frames (FramesCollection[FrameInfo]): its name, else its id, else
        /// its src (keyName "Name", "Id" or "Src", a string), else its position (keyName "Index", an int: a frame
        /// that only its position tells apart).
        /// </summary>
        public object GetIndexer(out string keyName)
        {
            if (!string.IsNullOrEmpty(Name))
            {
                keyName = "Name";
                return Name;
            }
            if (!string.IsNullOrEmpty(Id))
            {
                keyName = "Id";
                return Id;
            }
            if (!string.IsNullOrEmpty(Src))
            {
                keyName = "Src";
                return Src;
            }
            keyName = "Index";
            return Index;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public override string ToString()
        {
            return string.Format("FrameInfo(Id='{0}', Name='{1}', Src='{2}', Index={3})", Id, Name, Src, Index);
        }
    }
}
