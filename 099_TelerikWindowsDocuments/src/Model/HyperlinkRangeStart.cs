namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The start of a hyperlink: the inlines up to its <see cref="HyperlinkRangeEnd"/> lead to
    /// <see cref="HyperlinkInfo"/>.
    /// </summary>
    public class HyperlinkRangeStart : FieldRangeStartBase, IHyperlinkRangeMarker
    {
        [XamlCompositePropertySerializable]
        public HyperlinkInfo HyperlinkInfo { get; set; }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new HyperlinkRangeStart();
        }

        /// <summary>
        /// A copy leads to the same place, with its own hyperlink info.
        /// </summary>
        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            base.CopyPropertiesFromOverride(fromElement);
            HyperlinkInfo info = ((HyperlinkRangeStart)fromElement).HyperlinkInfo;
            this.HyperlinkInfo = info == null ? null : new HyperlinkInfo { NavigateUri = info.NavigateUri, Target = info.Target, IsAnchor = info.IsAnchor };
        }

        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }
    }

    /// <summary>
    /// The end of a hyperlink.
    /// </summary>
    public class HyperlinkRangeEnd : FieldRangeEndBase, IHyperlinkRangeMarker
    {
        protected override AnnotationRangeStart CreateRangeStartInstance()
        {
            return new HyperlinkRangeStart();
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new HyperlinkRangeEnd();
        }

        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }
    }
}
