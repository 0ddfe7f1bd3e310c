/*
 * Applies page-layout and note settings to the editor's document, at section level and at document
 * level: margins, orientation, size, header and footer options, note numbering, watermark, first
 * page number and columns. Each non-private method that runs a command first asks the permission
 * checker and returns silently if editing is not allowed. It then opens an undo group scope under
 * a localized command name, builds a command context from the document, the new value and an
 * optional section list, and executes one DocumentCommands command inside that scope. Public
 * overloads pass null sections, and the internal overloads forward whatever sections they receive.
 * Orientation and size changes also run a follow-up pass in the same scope that turns continuous
 * section breaks around the affected sections into next-page breaks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Commands.Styles;
using Telerik.Windows.Documents.Commands.Styles.Documents;
using Telerik.Windows.Documents.Commands.Styles.Sections;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Provides method for document editing but unlike the <see cref="RadDocumentEditor" /> it updates only the
    /// <see cref="RadDocumentEditor.Document" /> object model as opposite to updating the UI and the object model
    /// respectively.
    /// </summary>
    public partial class RadDocumentEditor : IDocumentEditor, ITextInputCommandsHandler
    {
        // Section
        internal void ChangeSectionActualPageMargin(Padding sectionMargin, IEnumerable<Section> sections)
        {
            // Without editing permissions the method returns before any undo scope is opened, so
            // nothing is recorded or changed; the same guard starts every command-running method
            // in this class part except the private break-correction helper.
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            // The scope is disposed when the using block ends, so the command run inside it is
            // recorded under this display text; ChangeSectionPageMargin below uses the same text
            // with a different command.
            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_SectionChangeMarginCommand_Name")))
            {
                // The sections argument goes into the context as given, including when it is null.
                ChangeSectionStylePropertyCommandContext<Padding> context = new ChangeSectionStylePropertyCommandContext<Padding>(this.Document, sectionMargin, sections);
                DocumentCommands.ChangeSectionActualPageMargin.Execute(context);
            }
        }

        /// <summary>
        /// Changes the section page margin.
        /// </summary>
        /// <param name="sectionMargin">The new margin.</param>
        public void ChangeSectionPageMargin(Padding sectionMargin)
        {
            // Delegates with null sections, so the internal overload hands no explicit section
            // list to the command context.
            this.ChangeSectionPageMargin(sectionMargin, null);
        }

        internal void ChangeSectionPageMargin(Padding sectionMargin, IEnumerable<Section> sections)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_SectionChangeMarginCommand_Name")))
            {
                ChangeSectionStylePropertyCommandContext<Padding> context = new ChangeSectionStylePropertyCommandContext<Padding>(this.Document, sectionMargin, sections);
                // Executes the ChangeSectionPageMargin command, which is a separate command from
                // ChangeSectionActualPageMargin above even though both share one undo display
                // text.
                DocumentCommands.ChangeSectionPageMargin.Execute(context);
            }
        }

        /// <summary>
        /// Changes the section page orientation.
        /// </summary>
        /// <param name="sectionPageOrientation">The new page orientation.</param>
        public void ChangeSectionPageOrientation(PageOrientation sectionPageOrientation)
        {
            // Delegates with null sections; the internal overload then resolves the current
            // selection for the break check.
            this.ChangeSectionPageOrientation(sectionPageOrientation, null);
        }

        internal void ChangeSectionPageOrientation(PageOrientation sectionPageOrientation, IEnumerable<Section> sections)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_SectionChangePageOrientationCommand_Name")))
            {
                // The break-correction pass needs a concrete sequence because
                // ConstructSectionsToCheck calls First and Last on it, so null falls back to the
                // sections of the current selection.
                IEnumerable<Section> sectionsToUpdate = sections ?? CommandHelper.GetSelectedSections(this.Document);
                // The context receives the caller's sections argument as given, possibly null,
                // while sectionsToUpdate is used only for the break check below.
                ChangeSectionStylePropertyCommandContext<PageOrientation> context = new ChangeSectionStylePropertyCommandContext<PageOrientation>(this.Document, sectionPageOrientation, sections);
                DocumentCommands.ChangeSectionPageOrientation.Execute(context);

                // Runs after the orientation command and inside the same scope, so the break-type
                // correction is grouped with the orientation change in one undo step.
                this.EnsureSectionBreakCorrectness(sectionsToUpdate);
            }
        }

        /// <summary>
        /// Changes the section page size.
        /// </summary>
        /// <param name="newSize">The new size.</param>
        public void ChangeSectionPageSize(Size newSize)
        {
            // Delegates with null sections; the internal overload then resolves the current
            // selection for the break check.
            this.ChangeSectionPageSize(newSize, null);
        }

        internal void ChangeSectionPageSize(Size newSize, IEnumerable<Section> sections)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_SectionChangePageSizeCommand_Name")))
            {
                // Null falls back to the selected sections, because the break check that follows
                // needs a non-empty sequence to call First and Last on.
                IEnumerable<Section> sectionsToUpdate = sections ?? CommandHelper.GetSelectedSections(this.Document);
                // As with orientation, the command context gets the caller's sections, possibly
                // null, and not the resolved sectionsToUpdate.
                ChangeSectionStylePropertyCommandContext<Size> context = new ChangeSectionStylePropertyCommandContext<Size>(this.Document, newSize, sections);
                DocumentCommands.ChangeSectionPageSize.Execute(context);

                // Runs after the size command inside the same undo scope, so the size change and
                // the break-type correction are grouped together.
                this.EnsureSectionBreakCorrectness(sectionsToUpdate);
            }
        }

        /// <summary>
        /// Widens the changed sections by their immediate neighbours and asks SectionBreakHelper
        /// which of those have a continuous break type it treats as invalid. If any do, it sets
        /// their previous section break type to NextPage in one command. It has no permission check
        /// or undo scope of its own and relies on the caller's.
        /// </summary>
        private void EnsureSectionBreakCorrectness(IEnumerable<Section> selectedSections)
        {
            IEnumerable<Section> sectionsToCheck = ConstructSectionsToCheck(selectedSections);
            IEnumerable<Section> sectionsToUpdate = SectionBreakHelper.GetSectionsWithInvalidContinuousSectionBreakType(sectionsToCheck);
            // When the helper returns no sections, no command is executed at all.
            if (sectionsToUpdate.Any())
            {
                // When a page layout-like property change occurs, continuous section breaks are no longer appropriate - replace them with next page.
                ChangeSectionStylePropertyCommandContext<SectionBreakType> context = new ChangeSectionStylePropertyCommandContext<SectionBreakType>(this.Document, SectionBreakType.NextPage, sectionsToUpdate);
                // Only the sections the helper returned are changed, not the whole widened range.
                DocumentCommands.ChangeSectionPreviousSectionBreakType.Execute(context);
            }
        }

        /// <summary>
        /// Returns the given sections plus the section just before the first one and the section
        /// just after the last one, found through sibling layout boxes. Example: in A, B, C, D with
        /// B and C given, the result is A, B, C, D. With only A given there is no previous sibling,
        /// so the result is A, B. An empty input makes First throw InvalidOperationException.
        /// </summary>
        private static IEnumerable<Section> ConstructSectionsToCheck(IEnumerable<Section> selectedSections)
        {
            Section previousSection = null;
            // The previous sibling of the first section's first layout box counts only if it is a
            // SectionLayoutBox; null or any other box type leaves previousSection null.
            SectionLayoutBox previousLayoutSection = DocumentStructureCollection.GetPreviousSibling(selectedSections.First().FirstLayoutBox) as SectionLayoutBox;
            if (previousLayoutSection != null)
            {
                previousSection = previousLayoutSection.AssociatedSection;
            }

            Section nextSection = null;
            // The same rule applies at the end: only a SectionLayoutBox following the last
            // section's last layout box yields a next section.
            SectionLayoutBox nextLayoutSection = DocumentStructureCollection.GetNextSibling(selectedSections.Last().LastLayoutBox) as SectionLayoutBox;
            if (nextLayoutSection != null)
            {
                nextSection = nextLayoutSection.AssociatedSection;
            }

            IEnumerable<Section> sectionsToCheck;
            if (previousSection != null)
            {
                // Union keeps first-seen order and drops duplicates, so the previous section comes
                // first and is not repeated if it is already among the selected ones.
                sectionsToCheck = Enumerable.Repeat(previousSection, 1);
                sectionsToCheck = sectionsToCheck.Union(selectedSections);
            }
            else
            {
                sectionsToCheck = selectedSections;
            }

            if (nextSection != null)
            {
                // The next section is appended last; Union again skips it if it is already
                // present.
                sectionsToCheck = sectionsToCheck.Union(Enumerable.Repeat(nextSection, 1));
            }
            // The result is a deferred LINQ sequence, so it is re-evaluated against
            // selectedSections each time it is enumerated.
            return sectionsToCheck;
        }

        /// <summary>
        /// Changes the DifferentFirstPageHeaderFooter property of the section.
        /// </summary>
        /// <param name="value">Whenever a document has different header and footer for the first page.</param>
        public void ChangeDifferentFirstPageHeaderFooter(bool value)
        {
            // Delegates with null sections to the internal overload.
            this.ChangeDifferentFirstPageHeaderFooter(value, null);
        }

        internal void ChangeDifferentFirstPageHeaderFooter(bool value, IEnumerable<Section> sections)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_SectionChangeDifferentFirstPageHeaderFooterCommand_Name")))
            {
                // Unlike the orientation and size changes, this change runs no section-break
                // correction afterwards.
                ChangeSectionStylePropertyCommandContext<bool> context = new ChangeSectionStylePropertyCommandContext<bool>(this.Document, value, sections);
                DocumentCommands.ChangeSectionHasDifferentFirstPageHeaderFooter.Execute(context);
            }
        }

        /// <summary>
        /// Changes the header top margin of the section.
        /// </summary>
        /// <param name="sectionHeaderTopMargin">The header top margin value.</param>
        public void ChangeSectionHeaderTopMargin(int sectionHeaderTopMargin)
        {
            // Delegates with null sections to the internal overload.
            this.ChangeSectionHeaderTopMargin(sectionHeaderTopMargin, null);
        }

        internal void ChangeSectionHeaderTopMargin(int sectionHeaderTopMargin, IEnumerable<Section> sections)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_SectionChangeHeaderTopMarginCommand_Name")))
            {
                // The header margin is an int, not a Padding, and it reaches the command without
                // any range check here.
                ChangeSectionStylePropertyCommandContext<int> context = new ChangeSectionStylePropertyCommandContext<int>(this.Document, sectionHeaderTopMargin, sections);
                DocumentCommands.ChangeSectionHeaderTopMargin.Execute(context);
            }
        }

        /// <summary>
        /// Changes the footer bottom margin of the section.
        /// </summary>
        /// <param name="sectionFooterBottomMargin">The footer bottom margin value.</param>
        public void ChangeSectionFooterBottomMargin(int sectionFooterBottomMargin)
        {
            // Delegates with null sections to the internal overload.
            this.ChangeSectionFooterBottomMargin(sectionFooterBottomMargin, null);
        }

        internal void ChangeSectionFooterBottomMargin(int sectionFooterBottomMargin, IEnumerable<Section> sections)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_SectionChangeFooterBottomMarginCommand_Name")))
            {
                // As with the header margin, the int value reaches the command without any range
                // check in this method.
                ChangeSectionStylePropertyCommandContext<int> context = new ChangeSectionStylePropertyCommandContext<int>(this.Document, sectionFooterBottomMargin, sections);
                DocumentCommands.ChangeSectionFooterBottomMargin.Execute(context);
            }
        }

        /// <summary>
        /// Changes the footnotes numbering format of the section.
        /// </summary>
        /// <param name="numberingFormat">The footnotes numbering format.</param>
        public void ChangeSectionFootnotesNumberingFormat(ListNumberingFormat numberingFormat)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_FootnoteCommand_Name")))
            {
                // This context constructor takes no sections, so it is built from the document and
                // the value alone; all footnote methods here share one undo display text.
                ChangeSectionStylePropertyCommandContext<ListNumberingFormat> context = new ChangeSectionStylePropertyCommandContext<ListNumberingFormat>(this.Document, numberingFormat);
                DocumentCommands.ChangeSectionFootnotesNumberingFormat.Execute(context);
            }
        }

        /// <summary>
        /// Changes the footnotes first number of the section.
        /// </summary>
        /// <param name="firstNumber">The first footnote number.</param>
        public void ChangeSectionFootnotesFirstNumber(int firstNumber)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_FootnoteCommand_Name")))
            {
                // No range check is made on firstNumber here, so zero or negative values reach the
                // command as given.
                ChangeSectionStylePropertyCommandContext<int> context = new ChangeSectionStylePropertyCommandContext<int>(this.Document, firstNumber);
                DocumentCommands.ChangeSectionFootnotesFirstNumber.Execute(context);
            }
        }

        /// <summary>
        /// Changes the footnotes numbering restart type of the section.
        /// </summary>
        /// <param name="numberingRestartType">The footnotes numbering restart type.</param>
        public void ChangeSectionFootnotesNumberingRestartType(NumberingRestartType numberingRestartType)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_FootnoteCommand_Name")))
            {
                // Same shape as the other footnote section setters: no sections list, and the
                // footnote undo display text.
                ChangeSectionStylePropertyCommandContext<NumberingRestartType> context = new ChangeSectionStylePropertyCommandContext<NumberingRestartType>(this.Document, numberingRestartType);
                DocumentCommands.ChangeSectionFootnotesNumberingRestartType.Execute(context);
            }
        }

        /// <summary>
        /// Changes the endnotes numbering format of the section.
        /// </summary>
        /// <param name="numberingFormat">The endnotes numbering format.</param>
        public void ChangeSectionEndnotesNumberingFormat(ListNumberingFormat numberingFormat)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_EndnoteCommand_Name")))
            {
                // The endnote section setters mirror the footnote ones but use the endnote undo
                // display text.
                ChangeSectionStylePropertyCommandContext<ListNumberingFormat> context = new ChangeSectionStylePropertyCommandContext<ListNumberingFormat>(this.Document, numberingFormat);
                DocumentCommands.ChangeSectionEndnotesNumberingFormat.Execute(context);
            }
        }

        /// <summary>
        /// Changes the endnotes first number of the section.
        /// </summary>
        /// <param name="firstNumber">The first endnote number.</param>
        public void ChangeSectionEndnotesFirstNumber(int firstNumber)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_EndnoteCommand_Name")))
            {
                // firstNumber is passed through unchecked, as in the footnote version.
                ChangeSectionStylePropertyCommandContext<int> context = new ChangeSectionStylePropertyCommandContext<int>(this.Document, firstNumber);
                DocumentCommands.ChangeSectionEndnotesFirstNumber.Execute(context);
            }
        }

        /// <summary>
        /// Changes the endnotes numbering restart type of the section.
        /// </summary>
        /// <param name="numberingRestartType">The endnotes numbering restart type.</param>
        public void ChangeSectionEndnotesNumberingRestartType(NumberingRestartType numberingRestartType)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_EndnoteCommand_Name")))
            {
                // Built from the document and the value only, like the other note setters.
                ChangeSectionStylePropertyCommandContext<NumberingRestartType> context = new ChangeSectionStylePropertyCommandContext<NumberingRestartType>(this.Document, numberingRestartType);
                DocumentCommands.ChangeSectionEndnotesNumberingRestartType.Execute(context);
            }
        }

        /// <summary>
        /// Sets a predefined document watermark.
        /// </summary>
        /// <param name="predefinedType">One of the predefined document watermark types.</param>
        public void SetWatermark(PredefinedWatermarkType predefinedType)
        {
            // A fresh settings object is filled from the predefined type and handed to the
            // overload below, which does the permission check, so this method does not check
            // permissions itself.
            DocumentWatermarkSettings watermarkSettings = new DocumentWatermarkSettings();
            watermarkSettings.SetPredefinedWatermark(predefinedType);

            this.SetWatermark(watermarkSettings);
        }

        /// <summary>
        /// Sets the document watermark settings. Pass <see langword="null" /> to clear the watermark.
        /// </summary>
        /// <param name="watermarkSettings">The document watermark settings.</param>
        public void SetWatermark(DocumentWatermarkSettings watermarkSettings)
        {
            // Null settings pass this guard and go into the context unchanged, which the summary
            // describes as clearing the watermark.
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ChangeWatermarkCommand_Name")))
            {
                // The watermark context takes the whole settings object rather than a single
                // property value.
                ChangeWatermarkCommandContext context = new ChangeWatermarkCommandContext(this.Document, watermarkSettings);
                DocumentCommands.ChangeWatermark.Execute(context);
            }
        }

        /// <summary>
        /// Changes the first section page number.
        /// </summary>
        public void ChangeSectionFirstPageNumber(int? firstPageNumber)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_SectionChangeFirstPageNumberCommand_Name")))
            {
                // Only the first selected section is changed, even when the selection spans
                // several; if the selection yields no sections, First throws.
                Section section = CommandHelper.GetSelectedSections(this.Document).First();
                // This uses the single-section ChangeSectionPropertyCommandContext instead of the
                // style context used elsewhere, and the nullable value is passed through as is.
                ChangeSectionPropertyCommandContext<int?> context = new ChangeSectionPropertyCommandContext<int?>(this.Document, section, firstPageNumber);
                DocumentCommands.ChangeSectionFirstPageNumber.Execute(context);
            }
        }

        /// <summary>
        /// Changes the section columns.
        /// </summary>
        public void ChangeSectionColumns(SectionColumnCollection sectionColumns)
        {
            // Delegates with null sections to the internal overload.
            this.ChangeSectionColumns(sectionColumns, null);
        }

        internal void ChangeSectionColumns(SectionColumnCollection sectionColumns, IEnumerable<Section> sections)
        {
            // The null check comes before the permission check, so a null collection throws even
            // when editing is not permitted.
            Guard.ThrowExceptionIfNull(sectionColumns, "sectionColumns");

            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ChangeSectionColumnsCommand_Name")))
            {
                ChangeSectionStylePropertyCommandContext<SectionColumnCollection> context = new ChangeSectionStylePropertyCommandContext<SectionColumnCollection>(this.Document, sectionColumns, sections);
                DocumentCommands.ChangeSectionColumns.Execute(context);
            }
        }

        /// <summary>
        /// Changes the section columns.
        /// </summary>
        /// <param name="sectionColumnsLayout">The section columns layout.</param>
        public void ChangeSectionColumns(SectionColumnsLayout sectionColumnsLayout)
        {
            // Delegates with null sections to the internal overload, which builds the column
            // collection from the layout.
            this.ChangeSectionColumns(sectionColumnsLayout, null);
        }

        internal void ChangeSectionColumns(SectionColumnsLayout sectionColumnsLayout, IEnumerable<Section> sections)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_ChangeSectionColumnsCommand_Name")))
            {
                // The sections are resolved here because the factory below needs a concrete
                // section to build the columns from.
                IEnumerable<Section> sectionsToUpdate = sections ?? CommandHelper.GetSelectedSections(this.Document);
                // A single collection built from the first target section is passed for all
                // targets, so later sections get columns derived from the first one.
                SectionColumnCollection sectionColumns = SectionColumnCollectionFactory.Create(sectionColumnsLayout, sectionsToUpdate.First());
                // As in the orientation and size methods, the context gets the caller's sections,
                // possibly null, and not sectionsToUpdate.
                ChangeSectionStylePropertyCommandContext<SectionColumnCollection> context = new ChangeSectionStylePropertyCommandContext<SectionColumnCollection>(this.Document, sectionColumns, sections);
                DocumentCommands.ChangeSectionColumns.Execute(context);
            }
        }

        // Document
        /// <summary>
        /// Changes the DifferentEvenAndOddPagesHeaderFooter property of the document.
        /// </summary>
        /// <param name="value">Whenever a document has different header and footer for the even and odd pages.</param>
        public void ChangeDifferentOddAndEvenPagesHeaderFooter(bool value)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_SectionChangeDifferentEvenAndOddPagesHeaderFooterCommand_Name")))
            {
                // Document-level methods use ChangeDocumentStylePropertyCommandContext, which
                // carries only the document and the value, with no section list.
                ChangeDocumentStylePropertyCommandContext<bool> context = new ChangeDocumentStylePropertyCommandContext<bool>(this.Document, value);
                DocumentCommands.ChangeDocumentHasDifferentEvenAndOddHeadersFooters.Execute(context);
            }
        }

        /// <summary>
        /// Changes the footnotes numbering format of the document.
        /// </summary>
        /// <param name="numberingFormat">The footnotes numbering format.</param>
        public void ChangeDocumentFootnotesNumberingFormat(ListNumberingFormat numberingFormat)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_FootnoteCommand_Name")))
            {
                // Uses the same footnote undo display text as the section-level footnote setters,
                // with a document-level command.
                ChangeDocumentStylePropertyCommandContext<ListNumberingFormat> context = new ChangeDocumentStylePropertyCommandContext<ListNumberingFormat>(this.Document, numberingFormat);
                DocumentCommands.ChangeDocumentFootnotesNumberingFormat.Execute(context);
            }
        }

        /// <summary>
        /// Changes the footnotes first number of the document.
        /// </summary>
        /// <param name="firstNumber">The first footnote number.</param>
        public void ChangeDocumentFootnotesFirstNumber(int firstNumber)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_FootnoteCommand_Name")))
            {
                // firstNumber reaches the document-level command unchecked, as in the section
                // version.
                ChangeDocumentStylePropertyCommandContext<int> context = new ChangeDocumentStylePropertyCommandContext<int>(this.Document, firstNumber);
                DocumentCommands.ChangeDocumentFootnotesFirstNumber.Execute(context);
            }
        }

        /// <summary>
        /// Changes the footnotes numbering restart type of the document.
        /// </summary>
        /// <param name="numberingRestartType">The footnotes numbering restart type.</param>
        public void ChangeDocumentFootnotesNumberingRestartType(NumberingRestartType numberingRestartType)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_FootnoteCommand_Name")))
            {
                // Same shape as the other document-level footnote setters.
                ChangeDocumentStylePropertyCommandContext<NumberingRestartType> context = new ChangeDocumentStylePropertyCommandContext<NumberingRestartType>(this.Document, numberingRestartType);
                DocumentCommands.ChangeDocumentFootnotesNumberingRestartType.Execute(context);
            }
        }

        /// <summary>
        /// Changes the footnotes position of the document.
        /// </summary>
        /// <param name="footnotesPosition">The footnotes position.</param>
        public void ChangeDocumentFootnotesPosition(FootnotesPosition footnotesPosition)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_FootnoteCommand_Name")))
            {
                // Only the document-level API sets a footnotes position; there is no section-level
                // counterpart in this class part.
                ChangeDocumentStylePropertyCommandContext<FootnotesPosition> context = new ChangeDocumentStylePropertyCommandContext<FootnotesPosition>(this.Document, footnotesPosition);
                DocumentCommands.ChangeDocumentFootnotesPosition.Execute(context);
            }
        }

        /// <summary>
        /// Changes the endnotes numbering format of the document.
        /// </summary>
        /// <param name="numberingFormat">The endnotes numbering format.</param>
        public void ChangeDocumentEndnotesNumberingFormat(ListNumberingFormat numberingFormat)
        {
            if (!this.permissionChecker.HasEditingPermissions())
            {
                return;
            }

            using (UndoGroupScope scope = new UndoGroupScope(this.Document, GetDisplayText("Documents_Commands_EndnoteCommand_Name")))
            {
                // Uses the endnote undo display text with the document-level endnote numbering
                // format command.
                ChangeDocumentStylePropertyCommandContext<ListNumberingFormat> context = new ChangeDocumentStylePropertyCommandContext<ListNumberingFormat>(this.Document, numberingFormat);
                DocumentCommands.ChangeDocumentEndnotesNumberingFormat.Execute(context);
            }
        }
    }
}
