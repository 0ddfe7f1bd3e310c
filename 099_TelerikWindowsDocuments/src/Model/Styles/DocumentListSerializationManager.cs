/*
 * Rebuilds each style's ConditionalTableStylesList from its ConditionalTableStylesCollection,
 * adding one ConditionalTableStyleInfo for each key with the value stored under it, so the keyed
 * data is also available as a flat list.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// Provide all supporting functionality to serialize DocumentList.
    /// </summary>
    internal class DocumentListSerializationManager
    {
        public List<StyleDefinition> Styles { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentListSerializationManager"/> class.
        /// </summary>
        public DocumentListSerializationManager(List<StyleDefinition> styles)
        {
            this.Styles = styles;
        }

        public void PopulateConditionalTableStylesData()
        {
            foreach (StyleDefinition style in this.Styles)
            {
                // Clearing first means repeated calls replace the list instead of adding duplicate
                // entries.
                style.ConditionalTableStylesList.Clear();
                foreach (ConditionalTableStyleTypes key in style.ConditionalTableStylesCollection.Keys)
                {
                    style.ConditionalTableStylesList.Add(new ConditionalTableStyleInfo(key, style.ConditionalTableStylesCollection[key]));
                }
            }
        }
    }
}
