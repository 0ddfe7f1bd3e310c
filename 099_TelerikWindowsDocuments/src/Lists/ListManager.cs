/*
 * Keeps a document's registry of list styles and document lists. Both live in dictionaries owned
 * by the RadDocument and keyed by integer ID, and IDs come from a ListIdGenerator that is created
 * on first use. Registration resolves ID clashes by handing out fresh IDs. Adding or removing a
 * list style raises its events in a fixed order: InUseChanging, Adding or Removing, the dictionary
 * change, Added or Removed, then InUseChanged. Layout code asks it for a paragraph's bullet text,
 * bullet formatting and measured bullet size, all starting from the paragraph's ListId and
 * ListLevel. Merge brings in another manager's lists and then points styles that used
 * reinitialized list IDs at their new IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Merging;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Lists
{
    public class ListManager
    {
        /// <summary>
        /// The owning document; the registries read and written here are its collections, so every
        /// change is seen by the document at once.
        /// </summary>
        private readonly RadDocument document;
        /// <summary>
        /// Backing field for the ListIdGenerator property, which creates it on first access; read
        /// it only through that property.
        /// </summary>
        private ListIdGenerator listIdGenerator;

        /// <summary>
        /// Occurs whenever new document list instance is added to the document.
        /// </summary>
        internal event EventHandler<DocumentListAddedEventArgs> DocumentListAdded;

        internal event EventHandler ListStylesInUseChanging;

        internal event EventHandler ListStylesInUseChanged;

        internal event EventHandler<ListStyleAffectedEventArgs> ListStyleAdding;

        internal event EventHandler<ListStyleAffectedEventArgs> ListStyleAdded;

        internal event EventHandler<ListStyleAffectedEventArgs> ListStyleEditing;

        internal event EventHandler<ListStyleAffectedEventArgs> ListStyleEdited;

        internal event EventHandler<ListStyleAffectedEventArgs> ListStyleRemoving;

        internal event EventHandler<ListStyleAffectedEventArgs> ListStyleRemoved;

        /// <summary>
        /// A live view of the document's list-style dictionary, not a copy, so writes here change
        /// the document.
        /// </summary>
        private Dictionary<int, ListStyle> ListStyles
        {
            get
            {
                return this.document.ListStylesInUse;
            }
        }

        /// <summary>
        /// A live view of the document's document-list dictionary, keyed by DocumentList.ID.
        /// </summary>
        private Dictionary<int, DocumentList> DocumentLists
        {
            get
            {
                return this.document.DocumentLists;
            }
        }

        internal ListIdGenerator ListIdGenerator
        {
            get
            {
                if (this.listIdGenerator == null)
                {
                    this.listIdGenerator = new ListIdGenerator();
                }
                return this.listIdGenerator;
            }
        }

        /// <summary>
        /// Filled by RegisterDocumentList with incoming-ID to reassigned-ID pairs when an incoming
        /// list's ID is already taken; it must be assigned before such a clash, and a previous ID
        /// can be recorded only once because Dictionary.Add throws on a repeated key.
        /// </summary>
        internal Dictionary<int, int> UsedDocumentListIdToNewDocumentListIds { get; set; }

        internal RadDocument Document
        {
            get
            {
                return this.document;
            }
        }

        public ListManager(RadDocument document)
        {
            this.document = document;
        }

        /// <summary>
        /// Follows NumStyleLink chains until it reaches a list style without a link. Example: list
        /// style 3 links to numbering style "X", whose ListId is 7; document list 7 has StyleId 5;
        /// list style 5 has an empty NumStyleLink, so it is returned. Any broken step throws.
        /// </summary>
        internal ListStyle GetProperListStyle(int listId)
        {
            var definedListStyle = this.GetListStyleById(listId);
            if (definedListStyle == null)
            {
                throw new ArgumentException("no such style");
            }

            if (string.IsNullOrEmpty(definedListStyle.NumStyleLink))
            {
                return definedListStyle;
            }

            // The link names a style in the document's style repository, which must exist and be
            // of Numbering type.
            var listAbstractDefinitionStyle = document.StyleRepository.GetValueOrNull(definedListStyle.NumStyleLink);
            Guard.ThrowExceptionIfNull(listAbstractDefinitionStyle, "NumStyleLink points to not existing NumberingStyle");
            Guard.ThrowExceptionIfConditionNotSatisfied(listAbstractDefinitionStyle.Type == StyleType.Numbering, "abstractNum(ListStyle) cannot referencestyle type other than Numbering");

            var documentList = this.GetDocumentListById(listAbstractDefinitionStyle.ParagraphProperties.ListId);
            if (documentList == null)
            {
                throw new ArgumentException("referenced document list does not exist.");
            }

            // The recursion ends only when it reaches a list style whose NumStyleLink is empty.
            return this.GetProperListStyle(documentList.StyleId);
        }

        /// <summary>
        /// Measures the bullet text using the formatting the bullet would actually get; paragraphs
        /// whose ListId is not registered measure as BoxMeasurementInfo.Empty.
        /// </summary>
        internal BoxMeasurementInfo GetListItemBoxMeasurementInfo(Paragraph paragraph)
        {
            string bulletText = null;
            var documentList = this.GetDocumentListById(paragraph.ListId);
            if (documentList != null)
            {
                bulletText = this.GetBulletText(paragraph);

                // The span carries no text and is used only to pass the bullet formatting to the
                // measurer.
                Span emptyTextSpan = new Span();
                emptyTextSpan.SpanProperties.CopyPropertiesFrom(this.GetBulletStyleProperties(paragraph));

                BoxMeasurementInfo result = RadTextMeasurer.Measure(bulletText, emptyTextSpan);
                return result;
            }

            return BoxMeasurementInfo.Empty;
        }

        internal SizeF GetListItemSize(Paragraph paragraph)
        {
            return this.GetListItemBoxMeasurementInfo(paragraph).Size;
        }

        /// <summary>
        /// Builds bullet formatting in layers: the list level's span properties come first, then
        /// any property still at its default value is filled from the paragraph-symbol properties.
        /// Returns a blank SpanProperties when the paragraph is not in a registered list.
        /// </summary>
        internal SpanProperties GetBulletStyleProperties(Paragraph paragraph)
        {
            SpanProperties result = new SpanProperties(new StyleDefinition());
            var documentList = this.GetDocumentListById(paragraph.ListId);

            if (documentList != null)
            {
                var listStyle = documentList.ActualStyle;
                // ListLevel is used directly as an index into Levels, so it must be within the
                // style's level count.
                var specificSpanProperties = listStyle.Levels[paragraph.ListLevel].SpanProperties;
                result.CopyPropertiesFrom(specificSpanProperties);

                SpanProperties paragraphSymbolSpanProperties = paragraph.ParagraphProperties.ParagraphSymbolProperties;

                SpanProperties styleSymbolSpanProperties = null;
                if (paragraphSymbolSpanProperties.Style != null)
                {
                    styleSymbolSpanProperties = paragraphSymbolSpanProperties.Style.SpanProperties;
                }

                // Underline-related properties are skipped so the paragraph mark's underline never
                // carries over to the bullet.
                foreach (StylePropertyBase stylePropertyBase in paragraphSymbolSpanProperties.StyleProperties)
                {
                    if (this.BulletShouldIgroneProperty(stylePropertyBase.PropertyDefinition) == false)
                    {
                        StylePropertyBase currentUpdatedProperty = result.GetStyleProperty(stylePropertyBase.PropertyDefinition);

                        // Only properties the list level left at their default value are filled
                        // in; anything set by the level always wins.
                        if (currentUpdatedProperty.ValueSource == RadValueSource.Default)
                        {
                            // First choice: a value set locally on the paragraph symbol.
                            if (stylePropertyBase.ValueSource == RadValueSource.Local)
                            {
                                object targetPropertyValue = stylePropertyBase.GetValueAsObject(null);
                                currentUpdatedProperty.SetValue(targetPropertyValue);
                            }
                            // Second choice, used only if the first step left no local value: the
                            // value from the paragraph symbol's style.
                            if (currentUpdatedProperty.HasLocalValue() == false)
                            {
                                if (styleSymbolSpanProperties != null)
                                {
                                    StylePropertyBase styleSymbolSpanStyleProperty = styleSymbolSpanProperties.GetStyleProperty(stylePropertyBase.PropertyDefinition);
                                    object from = styleSymbolSpanStyleProperty.GetValueAsObject(null);
                                    currentUpdatedProperty.SetValue(from);
                                }
                            }
                            // Last resort: whatever value the paragraph-symbol property reports.
                            if (currentUpdatedProperty.HasLocalValue() == false)
                            {
                                object from = stylePropertyBase.GetValueAsObject(null);
                                currentUpdatedProperty.SetValue(from);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Lists the five underline properties that the bullet never takes from the paragraph
        /// symbol.
        /// </summary>
        private bool BulletShouldIgroneProperty(IStylePropertyDefinition property)
        {
            bool result = (property == Span.UnderlineDecorationProperty) ||
                          (property == Span.UnderlineColorProperty) ||
                          (property == Span.ThemeUnderlineColorProperty) ||
                          (property == Span.ThemeUnderlineColorShadeProperty) ||
                          (property == Span.ThemeUnderlineColorTintProperty);
            return result;
        }

        internal string GetBulletText(Paragraph paragraph)
        {
            return this.GetListItemString(paragraph, false);
        }

        /// <summary>
        /// Handles three cases. If the ID is -1, or the ID is already held by a style that is not
        /// Equal to this one, a fresh ID is assigned and the style is added. If the ID is unused,
        /// the style is added under the result of VerifyListStyleID. If an Equal style already
        /// holds the ID, nothing happens and no events fire.
        /// </summary>
        public void RegisterListStyleIfNecessary(ListStyle listStyle)
        {
            if (listStyle.ID == -1 || (ListStyles.ContainsKey(listStyle.ID) && !ListStyles[listStyle.ID].Equals(listStyle)))
            {
                listStyle.ID = ListIdGenerator.GetNextListStyleID();

                this.OnListStylesInUseChanging();

                this.OnListStyleAdding(listStyle);
                ListStyles[listStyle.ID] = listStyle;
                this.OnListStyleAdded(listStyle);

                this.OnListStylesInUseChanged();
            }
            else if (!ListStyles.ContainsKey(listStyle.ID))
            {
                this.OnListStylesInUseChanging();

                this.OnListStyleAdding(listStyle);
                // The dictionary key is whatever VerifyListStyleID returns; the style's own ID
                // property is not reassigned on this path.
                ListStyles[ListIdGenerator.VerifyListStyleID(listStyle.ID)] = listStyle;
                this.OnListStyleAdded(listStyle);

                this.OnListStylesInUseChanged();
            }
        }

        /// <summary>
        /// Gives the list a unique ID, stores it and raises DocumentListAdded. An ID of -1 gets a
        /// fresh ID, a taken ID is replaced and the swap recorded, and any other ID goes through
        /// VerifyDocumentListID.
        /// </summary>
        internal void RegisterDocumentList(DocumentList documentList)
        {
            if (documentList.ID != -1)
            {
                //the file creator generates advancing ids for the document lists.
                //if our register has an instance with such id reset the id for the new instance
                if (this.DocumentLists.ContainsKey(documentList.ID))
                {
                    var previousId = documentList.ID;
                    int newId = this.ListIdGenerator.GetNextDocumentListID();

                    documentList.ID = newId;
                    // Recording old-to-new lets paragraphs and styles that still hold the incoming
                    // ID be mapped to the reassigned one.
                    this.UsedDocumentListIdToNewDocumentListIds.Add(previousId, newId);
                }
                else
                {
                    documentList.ID = ListIdGenerator.VerifyDocumentListID(documentList.ID);
                }
            }
            else
            {
                documentList.ID = ListIdGenerator.GetNextDocumentListID();
            }
            
            // Dictionary.Add throws if the resulting ID is already present.
            DocumentLists.Add(documentList.ID, documentList);
            this.OnDocumentListAdded(documentList);
        }

        /// <summary>
        /// Removes the style by its ID and releases that ID in the generator, surrounding the
        /// change with the same changing and changed events that registration raises.
        /// </summary>
        public void UnRegisterListStyle(ListStyle listStyle)
        {
            this.OnListStylesInUseChanging();

            this.OnListStyleRemoving(listStyle);
            ListStyles.Remove(listStyle.ID);
            this.ListIdGenerator.RemoveListStyleId(listStyle.ID);

            this.OnListStyleRemoved(listStyle);

            this.OnListStylesInUseChanged();
        }

        /// <summary>
        /// Unlike list-style removal, this raises no events; it only drops the entry and releases
        /// the ID in the generator.
        /// </summary>
        internal void UnregisterDocumentList(int documentListId)
        {
            DocumentLists.Remove(documentListId);
            this.ListIdGenerator.RemoveDocumentListId(documentListId);
        }

        /// <summary>
        /// Returns null rather than throwing for an unknown ID; the layout methods above rely on
        /// this to detect paragraphs that are not in a list.
        /// </summary>
        public DocumentList GetDocumentListById(int id)
        {
            if (this.DocumentLists.ContainsKey(id))
            {
                return this.DocumentLists[id];
            }

            return null;
        }

        public ListStyle GetListStyleById(int id)
        {
            if (ListStyles.ContainsKey(id))
            {
                return ListStyles[id];
            }

            return null;
        }

        public IEnumerable<ListStyle> GetAllListStyles()
        {
            return this.ListStyles.Values;
        }

        public IEnumerable<DocumentList> GetAllDocumentLists()
        {
            return this.DocumentLists.Values;
        }

        /// <summary>
        /// Returns the first match in dictionary enumeration order, or null when no style has that
        /// link.
        /// </summary>
        internal ListStyle GetListSyleByNumStyleLink(string numStyleLink)
        {
            return this.ListStyles.Values.Where(ls => ls.NumStyleLink == numStyleLink).FirstOrDefault();
        }

        /// <summary>
        /// Virtual so a derived manager can change how list numbers and bullets are turned into
        /// text; GetBulletText passes false for getNumberOnly.
        /// </summary>
        internal virtual string GetListItemString(Paragraph paragraph, bool getNumberOnly = false)
        {
            return ListItemStringFormatter.GetListItemString(paragraph, getNumberOnly);
        }

        /// <summary>
        /// Merges the other manager's lists into this one through ListMerger. Style updates are
        /// bracketed by BeginStylesUpdate and EndStylesUpdate so the retargeting below is treated
        /// as one batch.
        /// </summary>
        internal void Merge(ListManager withListManager, MergeContext mergeContext)
        {
            Guard.ThrowExceptionIfNull(withListManager, "withListManager");
            Guard.ThrowExceptionIfNull(mergeContext, "mergeContext");

            this.document.BeginStylesUpdate();

            ListMerger listMerger = new ListMerger(this, withListManager);
            listMerger.Merge(mergeContext);

            int oldListId;
            int newListId;
            // Each pair maps a list ID from before the merge to the ID that list has after it.
            foreach (var kvp in mergeContext.ReinitializedDocumentLists)
            {
                oldListId = kvp.Key;
                newListId = kvp.Value;

                // Only styles recorded for the old ID in OldDocumentListsToStyles are moved to the
                // new ID; all other styles keep their ListId.
                if (mergeContext.OldDocumentListsToStyles.ContainsKey(oldListId))
                {
                    foreach (var styleId in mergeContext.OldDocumentListsToStyles[oldListId])
                    {
                        var style = this.document.StyleRepository.GetValueOrNull(styleId);
                        style.ParagraphProperties.ListId = newListId;
                    }
                }
            }

            this.document.EndStylesUpdate();
        }

        /// <summary>
        /// Each raiser below calls its handlers only when at least one is attached, passing this
        /// manager as the sender.
        /// </summary>
        internal void OnDocumentListAdded(DocumentList addedDocumentList)
        {
            if (this.DocumentListAdded != null)
            {
                this.DocumentListAdded(this, new DocumentListAddedEventArgs(addedDocumentList));
            }
        }

        internal void OnListStylesInUseChanging()
        {
            if (this.ListStylesInUseChanging != null)
            {
                this.ListStylesInUseChanging(this, EventArgs.Empty);
            }
        }

        internal void OnListStylesInUseChanged()
        {
            if (this.ListStylesInUseChanged != null)
            {
                this.ListStylesInUseChanged(this, EventArgs.Empty);
            }
        }

        internal void OnListStyleAdding(ListStyle listStyle)
        {
            if (this.ListStyleAdding != null)
            {
                this.ListStyleAdding(this, new ListStyleAffectedEventArgs(listStyle));
            }
        }

        internal void OnListStyleAdded(ListStyle listStyle)
        {
            if (this.ListStyleAdded != null)
            {
                this.ListStyleAdded(this, new ListStyleAffectedEventArgs(listStyle));
            }
        }

        /// <summary>
        /// The editing and edited pair sends the affected ListStyle in the same way as the adding
        /// and removing pairs.
        /// </summary>
        internal void OnListStyleEditing(ListStyle listStyle)
        {
            if (this.ListStyleEditing != null)
            {
                this.ListStyleEditing(this, new ListStyleAffectedEventArgs(listStyle));
            }
        }

        internal void OnListStyleEdited(ListStyle listStyle)
        {
            if (this.ListStyleEdited != null)
            {
                this.ListStyleEdited(this, new ListStyleAffectedEventArgs(listStyle));
            }
        }

        internal void OnListStyleRemoving(ListStyle listStyle)
        {
            if (this.ListStyleRemoving != null)
            {
                this.ListStyleRemoving(this, new ListStyleAffectedEventArgs(listStyle));
            }
        }

        internal void OnListStyleRemoved(ListStyle listStyle)
        {
            if (this.ListStyleRemoved != null)
            {
                this.ListStyleRemoved(this, new ListStyleAffectedEventArgs(listStyle));
            }
        }
    }
}
