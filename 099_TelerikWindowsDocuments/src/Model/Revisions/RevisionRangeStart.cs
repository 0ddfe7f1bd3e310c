namespace Telerik.Windows.Documents.Model.Revisions
{
    /// <summary>
    /// Represents a container of <see cref="RevisionInfo"/>.
    /// </summary>
    public abstract class RevisionRangeStart : AnnotationRangeStart
    {
        /// <summary>
        /// Creates paired end marker instance.
        /// </summary>
        /// <returns>End marker instance that is paired with current start.</returns>
        public abstract RevisionRangeEnd CreatePairedEnd();

        /// <summary>
        /// Gets a value indicating whether position would skip this element when a caret position is advancing.
        /// </summary>
        /// <value>
        /// <c>True</c> if position would skip this element when a caret position is advancing; otherwise, <c>false</c>.
        /// </value>
        public override bool SkipPositionBefore
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the revision markers can be copied, i.e. included into a <see cref="DocumentFragment"/>.
        /// </summary>
        /// <value>
        /// <c>True</c> if the marker supports copying; otherwise, <c>false</c>.
        /// </value>
        public override bool IsCopyable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the revision info that describes current start marker.
        /// </summary>
        /// <value>
        /// The revision info.
        /// </value>
        [XamlCompositePropertySerializable]
        public RevisionInfo RevisionInfo { get; set; }

        /// <summary>
        /// Copy properties from the specified <see cref="DocumentEndPart"/> to the current <see cref="DocumentEndPart"/>.
        /// </summary>
        /// <param name="fromElement">From <see cref="DocumentEndPart"/>.</param>
        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            // The cast assumes the source is a RevisionRangeStart; any other type throws
            // InvalidCastException.
            base.CopyPropertiesFromOverride(fromElement);

            RevisionRangeStart fromRevisionRangeStart = (RevisionRangeStart)fromElement;

            if (fromRevisionRangeStart.RevisionInfo != null)
            {
                // A deep copy keeps the copy's info independent of the source; a null source info
                // leaves the copy's own value as it is.
                this.RevisionInfo = fromRevisionRangeStart.RevisionInfo.CreateDeepCopy();
            }
        }
    }
}
