namespace Telerik.Windows.Documents.Model.Revisions
{
    /// <summary>
    /// Represents a revision that is attached to a concrete <see cref="DocumentElement"/>.
    /// </summary>
    public class DocumentElementRevisionInfo
    {
        /// <summary>
        /// Gets or sets whether the revision is deleted.
        /// </summary>
        /// <value>
        /// <c>True</c> if revision is deleted; otherwise, <c>false</c>.
        /// </value>
        [XamlSerializable]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets whether the revision is inserted.
        /// </summary>
        /// <value>
        /// <c>True</c> if revision is inserted; otherwise, <c>false</c>.
        /// </value>
        [XamlSerializable]
        public bool IsInserted { get; set; }

        /// <summary>
        /// Gets or sets the revision info about the revision.
        /// </summary>
        /// <value>
        /// The revision info.
        /// </value>
        [XamlCompositePropertySerializable]
        public RevisionInfo RevisionInfo { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentElementRevisionInfo"/> class.
        /// </summary>
        public DocumentElementRevisionInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentElementRevisionInfo"/> class.
        /// </summary>
        /// <param name="info">The <see cref="Model.Revisions.RevisionInfo "/> to use.</param>
        public DocumentElementRevisionInfo(RevisionInfo info)
        {
            this.RevisionInfo = info;
        }

        /// <summary>
        /// Creates and returns deep copy of the current instance.
        /// </summary>
        /// <returns>Deep copy of current instance.</returns>
        public DocumentElementRevisionInfo CreateDeepCopy()
        {
            // The revision info is deep-copied, and null stays null, so edits to the copy never
            // reach the original.
            return new DocumentElementRevisionInfo
            {
                IsDeleted = this.IsDeleted,
                IsInserted = this.IsInserted,
                RevisionInfo = this.RevisionInfo != null ? this.RevisionInfo.CreateDeepCopy() : null
            };
        }
    }
}
