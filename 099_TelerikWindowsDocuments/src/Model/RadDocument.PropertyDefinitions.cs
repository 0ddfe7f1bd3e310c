/*
 * Declares the document-wide style properties of RadDocument and the enumerators that walk its
 * sections and nested documents. Each property definition pairs a name with a DocumentProperties
 * field accessor and a default value, and each one is flagged as affecting layout, so changing any
 * of them calls for a new layout. EnumerateSelectedSections reads the layout box tree, so it
 * depends on the caret and selection positions already having paragraph and section boxes.
 * EnumerateBodies finds comment and note bodies through their end markers, then adds the header
 * and footer documents from GetAllHeaderFooterDocuments.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Describes a document that can be edited in RadDocument.
    /// </summary>
    public partial class RadDocument : DocumentElement, ISupportShouldSerialize, ISupportInitialize, INotifyPropertyChanged
    {
        /// <summary>
        /// The maximum document size, in device-independent units (1/96th inch per unit).
        /// </summary>
        public static readonly SizeF MAX_DOCUMENT_SIZE = LayoutUtils.MaxSize;
        private static readonly int defaultContentChangedInterval = 30;

        internal static readonly double DefaultBreakFontSize = 11;
        /// <summary>
        /// Created once in a static field, so every document shares this one FontFamily instance
        /// instead of building a new one each time.
        /// </summary>
        internal static readonly FontFamily DefaultBreakFontFamily = new FontFamily("Lucida Sans Unicode");

        #region Dependency Properties

        /// <summary>
        /// Identifies the DefaultTabWidth property.
        /// </summary>
        public static readonly StylePropertyDefinition<double?, DocumentProperties> DefaultTabWidthProperty =
            new StylePropertyDefinition<double?, DocumentProperties>("DefaultTabWidth", StylePropertyOptions.AffectsLayout, p => p.defaultTabWidthProperty, 48);

        /// <summary>
        /// Identifies the sectionDefaultPageSize dependency property.
        /// </summary>
        public static readonly StylePropertyDefinition<Size?, DocumentProperties> SectionDefaultPageSizeProperty =
            new StylePropertyDefinition<Size?, DocumentProperties>("SectionDefaultPageSize", StylePropertyOptions.AffectsLayout, p => p.sectionDefaultPageSizeProperty, DocumentDefaultSettings.DEFAULT_PAGE_SIZE);

        /// <summary>
        /// Identifies the sectionDefaultPageMargin dependency property.
        /// </summary>
        public static readonly StylePropertyDefinition<Padding?, DocumentProperties> SectionDefaultPageMarginProperty =
            new StylePropertyDefinition<Padding?, DocumentProperties>("SectionDefaultPageMargin", StylePropertyOptions.AffectsLayout, p => p.sectionDefaultPageMarginProperty, DocumentDefaultSettings.DEFAULT_PAGE_MARGIN);

        /// <summary>
        /// Identifies the sectionDefaultPageOrientation dependency property.
        /// </summary>
        public static readonly StylePropertyDefinition<PageOrientation?, DocumentProperties> SectionDefaultPageOrientationProperty =
            new StylePropertyDefinition<PageOrientation?, DocumentProperties>("SectionDefaultPageOrientation", StylePropertyOptions.AffectsLayout, p => p.sectionDefaultPageOrientationProperty, PageOrientation.Portrait);

        /// <summary> Identifies the FootnotesNumberingFormatProperty dependency property. </summary>
        public static readonly StylePropertyDefinition<ListNumberingFormat?, DocumentProperties> FootnotesNumberingFormatProperty =
            new StylePropertyDefinition<ListNumberingFormat?, DocumentProperties>("FootnotesNumberingFormat", StylePropertyOptions.AffectsLayout, p => p.footnotesNumberingFormatProperty, ListNumberingFormat.Decimal);

        /// <summary> Identifies the FootnotesFirstNumberProperty dependency property. </summary>
        public static readonly StylePropertyDefinition<int?, DocumentProperties> FootnotesFirstNumberProperty =
            new StylePropertyDefinition<int?, DocumentProperties>("FootnotesFirstNumber", StylePropertyOptions.AffectsLayout, p => p.footnotesFirstNumberProperty, 1);

        /// <summary> Identifies the FootnotesNumberingRestartTypeProperty dependency property. </summary>
        public static readonly StylePropertyDefinition<NumberingRestartType?, DocumentProperties> FootnotesNumberingRestartTypeProperty =
            new StylePropertyDefinition<NumberingRestartType?, DocumentProperties>("FootnotesNumberingRestartType", StylePropertyOptions.AffectsLayout, p => p.footnotesNumberingRestartTypeProperty, NumberingRestartType.Continuous);

        /// <summary> Identifies the FootnotesPositionProperty dependency property. </summary>
        public static readonly StylePropertyDefinition<FootnotesPosition?, DocumentProperties> FootnotesPositionProperty =
            new StylePropertyDefinition<FootnotesPosition?, DocumentProperties>("FootnotesPosition", StylePropertyOptions.AffectsLayout, p => p.footnotesPositionProperty, FootnotesPosition.PageBottom);

        /// <summary> Identifies the EndnotesNumberingFormatProperty dependency property. </summary>
        public static readonly StylePropertyDefinition<ListNumberingFormat?, DocumentProperties> EndnotesNumberingFormatProperty =
            new StylePropertyDefinition<ListNumberingFormat?, DocumentProperties>("EndnotesNumberingFormat", StylePropertyOptions.AffectsLayout, p => p.endnotesNumberingFormatProperty, ListNumberingFormat.LowerRoman);

        /// <summary> Identifies the EndnotesFirstNumberProperty dependency property. </summary>
        public static readonly StylePropertyDefinition<int?, DocumentProperties> EndnotesFirstNumberProperty =
            new StylePropertyDefinition<int?, DocumentProperties>("EndnotesFirstNumber", StylePropertyOptions.AffectsLayout, p => p.endnotesFirstNumberProperty, 1);

        /// <summary> Identifies the EndnotesNumberingRestartTypeProperty dependency property. </summary>
        public static readonly StylePropertyDefinition<NumberingRestartType?, DocumentProperties> EndnotesNumberingRestartTypeProperty =
            new StylePropertyDefinition<NumberingRestartType?, DocumentProperties>("EndnotesNumberingRestartType", StylePropertyOptions.AffectsLayout, p => p.endnotesNumberingRestartTypeProperty, NumberingRestartType.Continuous);

        /// <summary> Identifies the EndnotesPositionProperty dependency property. </summary>
        public static readonly StylePropertyDefinition<EndnotesPosition?, DocumentProperties> EndnotesPositionProperty =
            new StylePropertyDefinition<EndnotesPosition?, DocumentProperties>("EndnotesPosition", StylePropertyOptions.AffectsLayout, p => p.endnotesPositionProperty, EndnotesPosition.DocumentEnd);

        #endregion

        /// <summary>
        /// Gets the header and footer documents of all sections.
        /// </summary>
        internal IEnumerable<RadDocument> GetAllHeaderFooterDocuments()
        {
            // Results follow the order of Sections, and within each section the order that the
            // section's own method returns. A document with no sections yields nothing.
            foreach (Section section in this.Sections)
            {
                // Delegates to the section's method of the same name and only flattens the
                // results. Iteration is lazy, so nothing is read until the caller enumerates.
                foreach (RadDocument document in section.GetAllHeaderFooterDocuments())
                {
                    yield return document;
                }
            }
        }

        /// <summary>
        /// Gets all selection ranges sections.
        /// </summary>
        public IEnumerable<Section> EnumerateSelectedSections()
        {
            // With an empty selection, exactly one section is yielded: the one that owns the
            // caret's current section box.
            if (this.Selection.IsEmpty)
            {
                yield return this.CaretPosition.GetCurrentSectionBox().AssociatedSection;
            }
            else
            {
                // Declared once outside the loop and overwritten for each range, so no value
                // carries over from one range to the next.
                ParagraphLayoutBox paragraphStart = null;
                ParagraphLayoutBox paragraphEnd = null;
                Section sectionStart = null;
                Section sectionCurrent = null;
                Section sectionEnd = null;

                // Each range is handled on its own and no duplicates are removed. For example, two
                // ranges inside section 2 yield section 2 twice, and callers that need distinct
                // sections must filter the results.
                foreach (SelectionRange range in this.Selection.Ranges)
                {
                    // Both ends of the range are mapped to layout boxes, not model elements,
                    // because the owning section is found by climbing the box tree.
                    paragraphStart = range.StartPosition.GetCurrentParagraphBox();
                    paragraphEnd = range.EndPosition.GetCurrentParagraphBox();
                    // The paragraph box can sit under intermediate boxes, such as those of table
                    // cells, so the loop climbs parent by parent until it reaches the enclosing
                    // SectionLayoutBox.
                    LayoutBox parent = paragraphStart.Parent;

                    while (!(parent is SectionLayoutBox))
                    {
                        parent = parent.Parent;
                    }

                    // The section box exposes its model element only as the base type, so the cast
                    // recovers the Section for comparison and for sibling traversal.
                    sectionStart = (Section)parent.AssociatedDocumentElement;
                    parent = paragraphEnd.Parent;

                    // Same climb as above, this time starting from the paragraph box at the range
                    // end.
                    while (!(parent is SectionLayoutBox))
                    {
                        parent = parent.Parent;
                    }

                    sectionEnd = (Section)parent.AssociatedDocumentElement;

                    // Reference equality here means the range begins and ends in the same section,
                    // so that section is yielded once.
                    if (sectionStart == sectionEnd)
                    {
                        yield return sectionEnd;
                    }
                    else
                    {
                        // Walks forward through the model's siblings, relying on the end section
                        // coming after the start section in the same parent.
                        sectionCurrent = sectionStart;

                        // Example: a range from section 1 to section 3 yields sections 1 and 2
                        // inside this loop, and section 3 on the line after it. The loop stops
                        // before the end section, so the end section is never yielded twice.
                        while (sectionCurrent != sectionEnd)
                        {
                            yield return sectionCurrent;
                            // NextSibling is cast to Section, so every sibling between the start
                            // and end sections is expected to be a Section.
                            sectionCurrent = (Section)sectionCurrent.NextSibling;
                        }

                        // Needed because the loop condition excludes the end section.
                        yield return sectionEnd;
                    }
                }
            }
        }

        /// <summary>
        /// Gets all comments and notes.
        /// </summary>
        public IEnumerable<RadDocument> EnumerateBodies()
        {
            // Comment bodies are found through their CommentRangeEnd markers. End markers with no
            // comment, or a comment with no body, are skipped rather than yielding null.
            foreach (CommentRangeEnd commentRangeEnd in this.EnumerateChildrenOfType<CommentRangeEnd>())
            {
                if (commentRangeEnd.Comment != null && commentRangeEnd.Comment.Body != null)
                {
                    yield return commentRangeEnd.Comment.Body;
                }
            }

            // Notes come after all comments and are found through any end marker that derives from
            // NoteRangeEndBase. The same null checks on the note and on its body apply.
            foreach (NoteRangeEndBase noteRangeEnd in this.EnumerateChildrenOfType<NoteRangeEndBase>())
            {
                if (noteRangeEnd.Note != null && noteRangeEnd.Note.Body != null)
                {
                    yield return noteRangeEnd.Note.Body;
                }
            }

            // Header and footer documents come last, so the full order is comments, then notes,
            // then headers and footers, section by section.
            foreach (RadDocument document in this.GetAllHeaderFooterDocuments())
            {
                yield return document;
            }
        }
    }
}
