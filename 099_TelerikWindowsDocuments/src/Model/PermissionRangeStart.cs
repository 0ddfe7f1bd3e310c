using System.Windows.Markup;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents an editing permission range.
    /// </summary>
    [ContentProperty("Info")]
    public class PermissionRangeStart : AnnotationRangeStart
    {
        /// <summary>
        /// Gets or sets the data related to this permission range.
        /// </summary>
        [XamlSerializable]
        public PermissionRangeInfo Info { get; set; }

        /// <summary>
        /// Gets a value indicating whether this DocumentElement should be skipped by a <see cref="DocumentPosition"/>.
        /// </summary>
        public override bool SkipPositionBefore
        {
            get
            {
                // DocumentPosition skips the position before a permission start, so the caret does
                // not stop in front of it.
                return true;
            }
        }

        /// <summary>
        /// Permission starts are left out of copies of larger ranges, matching PermissionRangeEnd.
        /// </summary>
        public override bool IsCopyable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// When overridden in a derived class, copies the content from the passed element to the current one.
        /// </summary>
        /// <param name="fromElement">The element from which to copy.</param>
        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            base.CopyPropertiesFromOverride(fromElement);

            PermissionRangeStart permissionRangeStart = (PermissionRangeStart)fromElement;

            // A null Info stays null on the copy; otherwise the copy gets its own
            // PermissionRangeInfo, so later changes do not reach the source.
            if (permissionRangeStart.Info != null)
            {
                this.Info = permissionRangeStart.Info.CreateDeepCopy();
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
            return new PermissionRangeStart();
        }
    }
}
