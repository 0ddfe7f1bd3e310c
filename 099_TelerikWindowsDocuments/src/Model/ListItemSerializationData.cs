
namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents list item and its <see cref="Paragraph"/>.
    /// </summary>
    public class ListItemSerializationData
    {
        /// <summary>
        /// Gets or sets the list id.
        /// </summary>
        /// <value>The list id.</value>
        [XamlSerializableAttribute]
        public int ListID { get; set; }

        /// <summary>
        /// Gets or sets the list level.
        /// </summary>
        /// <value>The list level.</value>
        [XamlSerializableAttribute]
        public int ListLevel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListItemSerializationData"/> class.
        /// </summary>
        public ListItemSerializationData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListItemSerializationData"/> class.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="paragraph">The paragraph.</param>
        public ListItemSerializationData(ListSerializationData list, Paragraph paragraph)
        {
            // Takes the id from the serialization data of the list, not from the paragraph's own
            // ListId.
            this.ListID = list.ID;
            this.ListLevel = paragraph.ListLevel;
        }
    }
}
