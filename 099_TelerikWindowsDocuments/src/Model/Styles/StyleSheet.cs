namespace Telerik.Windows.Documents.Model.Styles
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Windows.Documents.Lists;
    using Telerik.Windows.Documents.Model.Themes;

    /// <summary>
    /// Represents the <see cref="RadDocument"/> style sheet that can be serialized.
    /// </summary>
    /// <remarks>
    /// Stylesheet represents the document style repository in a serialization friendly format.
    /// It is mostly a simple container of styles and list styles with some additional serialization friendly functionalities added.
    /// This is not true for extracting list serialization data from a document that is more involved as we need to keep all the lists associated with the styles.
    /// This is not mandatory but there is an added benefit. Think of a list style with one level defined and 1000 paragraphs following that level list format.
    /// If we keep serialize only the style we could experience significant increase in resulting serialized document size.
    /// Lists will contain every style property of the exact resulting paragraph.
    /// If we do not serialize the lists only the style for all paragraphs we will be much better off.
    /// Loading that information in a brand new document will require a correct list construction.
    /// We cannot apply the default list construction as it will have different IDs than the original serialized document and the styles will no longer line up.
    /// Default construction will also remove all the second level list information that is originally present in the document.
    /// </remarks>
    public class Stylesheet
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Stylesheet"/> class.
        /// </summary>
        public Stylesheet()
        {
            this.Version = "1.0";
            this.ListStyles = new List<ListStyle>();
            this.Lists = new List<ListSerializationData>();
            this.Styles = new List<StyleDefinition>();
        }

        /// <summary>
        /// Gets or sets the version of the stylesheet format.
        /// </summary>
        /// <value>The version.</value>
        [XamlSerializable]
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the list styles serialization data.
        /// </summary>
        /// <value>The list styles.</value>
        [XamlCompositePropertySerializable]
        public List<ListStyle> ListStyles { get; set; }

        /// <summary>
        /// Gets or sets the list serialization data.
        /// </summary>
        /// <value>The lists.</value>
        [XamlCompositePropertySerializable]
        public List<ListSerializationData> Lists { get; set; }

        /// <summary>
        /// Gets or sets the styles serialization data.
        /// </summary>
        /// <value>The styles.</value>
        [XamlCompositePropertySerializable]
        public List<StyleDefinition> Styles { get; set; }

        /// <summary>
        /// Retrieves all Styles from the provided document and saves them in the <see cref="Styles"/> property.
        /// By providing the <paramref name="filter"/> function it is possible to filter the retrieved styles.
        /// By default all styles are retrieved (same as passing an all true function).
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="filter">The filter function applied to the document styles to determine which ones to add to the stylesheet.</param>
        protected virtual void CopyStylesFromDocument(RadDocument document, Func<StyleDefinition, bool> filter = null)
        {
            if (filter == null)
            {
                this.Styles = document.StyleRepository.ToList();
            }
            else
            {
                // Only styles accepted by the filter are kept; PopulateListSerializationData later
                // looks up lists only for these, so a filtered-out style's list is not carried
                // unless a paragraph still uses it.
                this.Styles = document.StyleRepository.Where(s => filter(s)).ToList();
            }

            // The list-serialization manager is built over the filtered set, so conditional table
            // style data is prepared only for the styles that will be serialized.
            DocumentListSerializationManager manager = new DocumentListSerializationManager(this.Styles);

            manager.PopulateConditionalTableStylesData();
        }

        /// <summary>
        /// Extracts a stylesheet from a document. Optionally will extract only the custom (user defined) style definitions.
        /// </summary>
        /// <param name="document">The document that will be the source of the data for the stylesheet.</param>
        /// <param name="customStylesOnly">Defines if only custom (user defined) styles are to be extracted.</param>
        public void ExtractStylesheetFromDocument(RadDocument document, bool customStylesOnly = false)
        {
            // The cast gives the conditional expression a common type; without it a lambda and
            // null have no type to agree on.
            this.CopyStylesFromDocument(document, customStylesOnly ? s => s.IsCustom : null as Func<StyleDefinition, bool>);

            // Runs after the styles are copied, because list data is gathered from the ListId of
            // each style in Styles.
            Stylesheet.PopulateListSerializationData(this, document);
        }

        /// <summary>
        /// Rebuilds Lists and ListStyles from scratch, replacing whatever the sheet held before; a
        /// ListId of -1 means no list.
        /// </summary>
        private static void PopulateListSerializationData(Stylesheet sheet, RadDocument document)
        {
            List<ListSerializationData> lists = new List<ListSerializationData>();
            List<ListStyle> listStyles = new List<ListStyle>();

            foreach (StyleDefinition style in sheet.Styles)
            {
                if (style.ParagraphProperties.ListId != -1)
                {
                    // Assumes every list id found in a style is registered in the document's list
                    // manager; a missing one would leave list null here.
                    DocumentList list = document.ListManager.GetDocumentListById(style.ParagraphProperties.ListId);

                    lists.Add(new ListSerializationData(list.ID, list.Style.ID, list.NewListOnInsert));
                    listStyles.Add(list.Style);
                }
            }

            // find all lists that are not in styles but are associated with paragraphs - eg. inserted list one level higher than the list of the paragraph.
            // This is similar to restarting a numbering scheme - since one level higher list was used it will have its own list id
            // even though it relates to the list in the parent paragraph. This means that the parent list will not acquire the new level and will stop numbering for the new paragraph
            // even though it was inserted between related paragraphs
            foreach (Paragraph paragraph in document.EnumerateChildrenOfType<Paragraph>().Where(p => p.ListId != -1))
            {
                DocumentList list = document.ListManager.GetDocumentListById(paragraph.ListId);

                // Deduplication is by list style, not list id, so two lists sharing one style
                // yield only the first list's entry.
                if (!listStyles.Contains(list.Style))
                {
                    lists.Add(new ListSerializationData(list.ID, list.Style.ID, list.NewListOnInsert));
                    listStyles.Add(list.Style);
                }
            }

            // Both collections are assigned together so each ListSerializationData keeps a
            // matching ListStyle entry by style id.
            sheet.Lists = lists;
            sheet.ListStyles = listStyles;
        }

        /// <summary>
        /// Applies the current style sheet to a <see cref="Telerik.Windows.Controls.RadRichTextBox"/>.
        /// The stylesheet must be initially populated.
        /// </summary>
        /// <param name="richTextBox">The rich text box to be styled.</param>
        public void ApplyStylesheetToRichTextBox(Telerik.Windows.Controls.RadRichTextBox richTextBox)
        {
            // Layout is suspended so the many style and list changes do not each trigger a
            // relayout; ResumeUpdateLayout(true) then refreshes once.
            richTextBox.SuspendUpdateLayout();
            this.ApplyStylesheetToDocument(richTextBox.Document);
            richTextBox.ResumeUpdateLayout(true);
        }

        /// <summary>
        /// Applies the current style sheet to a <see cref="RadDocument"/>.
        /// The stylesheet must be initially populated.
        /// </summary>
        /// <param name="document">The document to be styled.</param>
        public void ApplyStylesheetToDocument(RadDocument document)
        {
            // The three Begin calls are closed in reverse order below; if
            // AddStylesAndRebuildListDataMultiLevel throws, they are left open.
            document.BeginUpdate();
            document.BeginStructureChange();
            document.BeginStylesUpdate();

            Stylesheet.AddStylesAndRebuildListDataMultiLevel(document, this);

            document.EndStylesUpdate();
            document.EndStructureChange(shouldResynchronizeBlockIndexes: false);
            document.EndUpdate();
        }

        /// <summary>
        /// Order matters: list styles are mapped first, then lists by mapped style, then style
        /// ListIds are rewritten to the mapped list ids before styles are added.
        /// </summary>
        private static void AddStylesAndRebuildListDataMultiLevel(RadDocument document, Stylesheet stylesheet)
        {
            // Maps a serialized list style id to the list style used in the target document, which
            // may have a different id.
            var listStylesMapping = new Dictionary<int, ListStyle>();

            if (stylesheet.ListStyles != null)
            {
                foreach (ListStyle listStyle in stylesheet.ListStyles)
                {
                    // Reuses an equal list style already in the document instead of registering a
                    // duplicate.
                    ListStyle styleToUse = document.ListManager.GetAllListStyles().Where(s => listStyle.Equals(s)).FirstOrDefault();

                    if (styleToUse != null)
                    {
                        listStylesMapping[listStyle.ID] = styleToUse;
                    }
                    else
                    {
                        // Looks for a list style with no numbering-style link and the same
                        // non-empty style link, so a style-linked list is replaced rather than
                        // duplicated.
                        ListStyle styleWithSameLinks = document.ListManager.GetAllListStyles().Where(s => s.NumStyleLink == listStyle.NumStyleLink && string.IsNullOrEmpty(s.NumStyleLink) && s.StyleLink == listStyle.StyleLink && !string.IsNullOrEmpty(s.StyleLink)).FirstOrDefault();
                        int oldId = listStyle.ID;

                        if (styleWithSameLinks != null)
                        {
                            // Takes over the existing id so lists and paragraphs that referenced
                            // the replaced style keep pointing at a valid id.
                            listStyle.ID = styleWithSameLinks.ID;

                            document.ListManager.UnRegisterListStyle(styleWithSameLinks);
                            document.ListManager.RegisterListStyleIfNecessary(listStyle);
                        }
                        else if (string.IsNullOrEmpty(listStyle.StyleLink))
                        {
                            document.ListManager.RegisterListStyleIfNecessary(listStyle);
                        }
                        else
                        {
                            document.AddCustomListStyle(listStyle);
                        }

                        // Keyed by the id as it was in the stylesheet, since Lists and Styles
                        // still refer to that id.
                        listStylesMapping[oldId] = listStyle;
                    }
                }
            }

            var listMapping = new Dictionary<int, DocumentList>();

            if (stylesheet.Lists != null)
            {
                foreach (ListSerializationData list in stylesheet.Lists)
                {
                    // Throws KeyNotFoundException if a list refers to a style id absent from
                    // ListStyles; any existing document list with the mapped style is reused.
                    DocumentList listToAssociate = document.ListManager.GetAllDocumentLists().Where(dl => dl.StyleId == listStylesMapping[list.StyleID].ID).FirstOrDefault();

                    if (listToAssociate == null)
                    {
                        listMapping[list.ID] = new DocumentList(listStylesMapping[list.StyleID], document);
                    }
                    else
                    {
                        listMapping[list.ID] = listToAssociate;
                    }
                }
            }

            foreach (StyleDefinition sd in stylesheet.Styles)
            {
                if (sd.Type == StyleType.Paragraph && sd.ParagraphProperties.ListId != -1)
                {
                    // Rewrites the style to the target document's list id; a style ListId with no
                    // entry in Lists throws here.
                    sd.ParagraphProperties.ListId = listMapping[sd.ParagraphProperties.ListId].ID;
                }

                if (sd.Type == StyleType.Table)
                {
                    // Serialized conditional table styles are moved from the flat list into the
                    // keyed collection and the list is cleared, so applying twice does not add
                    // them again.
                    foreach (var cts in sd.ConditionalTableStylesList)
                    {
                        sd.ConditionalTableStylesCollection.Add(cts.Type, cts.Style);
                    }
                    sd.ConditionalTableStylesList.Clear();
                }

                document.StyleRepository.Add(sd);
            }

            //we need to cleanup empty lists in the document when traveling through different styles
            List<DocumentList> documentLists = document.ListManager.GetAllDocumentLists().ToList();

            // Iterates a snapshot because unregistering lists while enumerating the live
            // collection would modify it.
            foreach (DocumentList list in documentLists)
            {
                // Only unlinked, unused lists are removed; lists tied to a numbering or style link
                // are kept even with no paragraphs.
                if (list.ParagraphCount == 0 && list.Style != null && string.IsNullOrEmpty(list.Style.NumStyleLink) && string.IsNullOrEmpty(list.Style.StyleLink))
                {
                    document.ListManager.UnregisterDocumentList(list.ID);
                }
            }
        }
    }
}
