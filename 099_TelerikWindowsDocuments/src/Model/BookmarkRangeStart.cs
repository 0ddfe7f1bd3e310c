namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The start of a bookmark: a named place, or range up to its <see cref="BookmarkRangeEnd"/>,
    /// that hyperlinks and references go to. The markers are not visible, so the caret skips them.
    /// </summary>
    public class BookmarkRangeStart : AnnotationRangeStart
    {
        public BookmarkRangeStart()
        {
        }

        public BookmarkRangeStart(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Bookmarks whose names start with this are the document's own (for fields' targets) and are not shown to
        /// the user.
        /// </summary>
        public const string HiddenPrefix = "_";

        [XamlSerializable]
        public string Name { get; set; }

        public override bool SkipPositionBefore
        {
            get
            {
                return true;
            }
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new BookmarkRangeStart();
        }

        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            base.CopyPropertiesFromOverride(fromElement);
            this.Name = ((BookmarkRangeStart)fromElement).Name;
        }

        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }
    }

    /// <summary>
    /// The end of a bookmark.
    /// </summary>
    public class BookmarkRangeEnd : AnnotationRangeEnd
    {
        public override bool SkipPositionBefore
        {
            get
            {
                return true;
            }
        }

        protected override AnnotationRangeStart CreateRangeStartInstance()
        {
            return new BookmarkRangeStart();
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new BookmarkRangeEnd();
        }

        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }
    }
}
