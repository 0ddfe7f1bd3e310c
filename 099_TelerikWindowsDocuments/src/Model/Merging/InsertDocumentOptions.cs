namespace Telerik.Windows.Documents.Model.Merging
{
    /// <summary>
    /// Encloses the properties used to customize the insert document operation.
    /// </summary>
    public class InsertDocumentOptions : MergeDocumentOptionsBase
    {
        /// <summary>
        /// Inserting places content at the current location, ending with a paragraph marker by
        /// default.
        /// </summary>
        public InsertDocumentOptions()
        {
            this.InsertLastParagraphMarker = true;
            this.MergeLocation = InsertLocation.CurrentLocation;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to insert last paragraph marker (true by default).
        /// </summary>
        public bool InsertLastParagraphMarker { get; set; }
    }
}
