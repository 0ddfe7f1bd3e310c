namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents a data container for a list used by the RadRichTextBox to properly serialize paragraphs.
    /// </summary>
    public class ListSerializationData
    {
        /// <summary>
        /// Gets or sets the Id of the list.
        /// </summary>
        [XamlSerializable]
        public int ID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Id of the list style applied to the corresponding list.
        /// </summary>
        [XamlSerializable]
        public int StyleID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref=" ListSerializationData"/> should be applied to newly created paragraphs (with similiar list id).
        /// </summary>
        [XamlSerializable(false)]
        public bool NewListOnInsert
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListSerializationData"/> class.
        /// </summary>
        public ListSerializationData()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListSerializationData"/> class.
        /// </summary>
        /// <param name="listID">The ID of the list.</param>
        /// <param name="listStyleID">The ID of the list style.</param>
        /// <param name="newListOnInsert">If set to <c>true</c> [new list on insert].</param>
        public ListSerializationData(int listID, int listStyleID, bool newListOnInsert)
        {
            this.ID = listID;
            this.StyleID = listStyleID;
            this.NewListOnInsert = newListOnInsert;
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object.</param>
        public override bool Equals(object obj)
        {
            // Any other type, or null, is never equal.
            ListSerializationData listSerializationData = obj as ListSerializationData;

            if (listSerializationData == null)
            {
                return false;
            }

            // Two data objects are equal only when list id, style id and NewListOnInsert all
            // match.
            bool result = this.ID == listSerializationData.ID &&
                          this.StyleID == listSerializationData.StyleID &&
                          this.NewListOnInsert == listSerializationData.NewListOnInsert;

            return result;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // Uses the same three fields as Equals so equal objects hash alike.
            return TelerikHelper.GetCombinedHashCode(this.ID, this.StyleID, this.NewListOnInsert);
        }
    }
}
