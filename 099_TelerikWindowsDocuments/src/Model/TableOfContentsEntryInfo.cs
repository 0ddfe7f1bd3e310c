namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// An entry of a table of contents: the bookmark it leads to, its text, the TOC style of its paragraph and the
    /// position of the right tab stop before its page number.
    /// </summary>
    public class TableOfContentsEntryInfo
    {
        public string BookmarkName { get; set; }

        public string Text { get; set; }

        public string StyleName { get; set; }

        public double TabStopPosition { get; set; }

        public TableOfContentsEntryInfo Clone()
        {
            return (TableOfContentsEntryInfo)this.MemberwiseClone();
        }
    }
}
