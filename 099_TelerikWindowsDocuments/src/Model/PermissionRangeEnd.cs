namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represent the end of an editing permission range.
    /// </summary>
    public class PermissionRangeEnd : AnnotationRangeEnd
    {
        /// <summary>
        /// When overridden in a derived class, this method should create an instance of the other constructor type.
        /// </summary>
        /// <remarks>
        /// The implementation of this method is recommended to return an empty document model instance.
        /// </remarks>
        /// <returns>Created instance.</returns>
        protected override AnnotationRangeStart CreateRangeStartInstance()
        {
            return new PermissionRangeStart();
        }

        /// <summary>
        /// Gets a value indicating whether this DocumentElement should be skipped by a <see cref="DocumentPosition"/>.
        /// </summary>
        public override bool SkipPositionBefore
        {
            get
            {
                // Unlike the start marker, the end is not skipped, so positions may stop just
                // before it.
                return false;
            }
        }

        /// <summary>
        /// Indicates whether this element should be copied when copying large range that contains the element.
        /// </summary>
        public override bool IsCopyable
        {
            get
            {
                // Not copied with larger ranges, so copied content does not carry permission
                // markers.
                return false;
            }
        }

        /// <summary>
        /// When overridden in a derived class, copies the content from the passed element to the current one.
        /// </summary>
        /// <param name="fromElement">The element from which to copy.</param>
        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }

        /// <summary>
        /// When overridden in a derived class, this method creates a new instance of the same type as the current one.
        /// </summary>
        /// <returns>The created instance.</returns>
        protected override DocumentElement CreateNewElementInstance()
        {
            return new PermissionRangeEnd();
        }
    }
}
