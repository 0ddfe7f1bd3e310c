/*
 * Decides whether an edit may go ahead at a selection or caret position under three kinds of
 * restriction: protected permission ranges, read-only ranges and non-deletable ranges. The
 * instance methods turn a table, row, column, paragraph, image, annotation range or pair of
 * positions into a selection or position. They pass it, with the three Respect flags, to the
 * private static CanExecuteRespectingRanges. That method checks permission ranges first, then
 * non-deletable and wrapping read-only ranges for deletes, or plain read-only ranges otherwise;
 * the first failing check returns false.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Model
{
    internal class PermissionChecker
    {
        private readonly RadDocument document;

        public PermissionChecker(RadDocument document)
        {
            this.document = document;
            // All three restrictions start enforced; the internal setters let code in this
            // assembly relax each one on its own, and HasEditingPermissions reads them afresh on
            // each call.
            this.RespectDocumentProtection = true;
            this.RespectNonDeletableRanges = true;
            this.RespectReadOnlyRanges = true;
        }

        /// <summary>
        /// When false, HasEditingPermissions passes Always, so the permission-range check passes
        /// even while protection is enforced.
        /// </summary>
        public bool RespectDocumentProtection { get; internal set; }

        public bool RespectReadOnlyRanges { get; internal set; }

        public bool RespectNonDeletableRanges { get; internal set; }

        public static bool CanExecuteRespectingRanges(RadDocument document,
            CanExecuteBehaviorInProtectedDocument canExecuteBehaviorInProtectedDocument,
            bool respectReadOnlyRanges,
            bool respectNonDeletableRanges,
            bool forDeleteOperation)
        {
            // Uses the document's live selection and caret, with flags supplied by the caller
            // rather than by an instance.
            return PermissionChecker.CanExecuteRespectingRanges(document, canExecuteBehaviorInProtectedDocument, respectReadOnlyRanges, respectNonDeletableRanges, forDeleteOperation, document.Selection, document.CaretPosition);
        }

        public static bool CanExecuteTableCommand(RadDocument document, Table table)
        {
            // The table itself is not checked; the position one inline before its start is, with a
            // new selection in place of the user's.
            DocumentPosition previousPosition = PermissionChecker.GetPreviousPosition(document, table);

            // Enforces protection and read-only ranges regardless of any instance flags;
            // forDeleteOperation is false, so the non-deletable check is skipped despite its flag.
            return PermissionChecker.CanExecuteRespectingRanges(document,
                CanExecuteBehaviorInProtectedDocument.InPermissionRange,
                respectReadOnlyRanges: true,
                respectNonDeletableRanges: true,
                forDeleteOperation: false,
                selection: new DocumentSelection(document),
                position: previousPosition);
        }

        public bool HasEditingPermissionsForTableCells(IEnumerable<TableCell> tableCells, bool forDeleteOperation = false)
        {
            // Distinct checks a table once even when many of its cells are given; no cells means
            // no tables, which returns true.
            var affectedTables = tableCells.Select(tableCell => tableCell.Row.Table).Distinct();
            return this.HasEditingPermissionsForTables(affectedTables, forDeleteOperation);
        }

        public bool HasEditingPermissionsForTableRow(TableRow tableRow, bool forDeleteOperation)
        {
            DocumentSelection selection = new DocumentSelection(this.document);
            // Selecting the whole row makes the check cover every range touching any cell of that
            // row.
            selection.SelectTableRow(tableRow);

            return this.HasEditingPermissions(forDeleteOperation, selection);
        }

        public bool HasEditingPermissionsForTableColumn(TableCell cell, bool forDeleteOperation)
        {
            DocumentSelection selection = new DocumentSelection(this.document);
            // GridColumnIndex picks the column by grid position, so the selection spans that
            // column across the cell's table.
            selection.SelectTableColumn(cell.Row.Table, cell.GridColumnIndex);

            return this.HasEditingPermissions(forDeleteOperation, selection);
        }

        public bool HasEditingPermissionsForTable(bool forDeleteOperation)
        {
            // The table comes from the caret's layout box; with the caret outside any table the
            // answer is false without further checks.
            TableLayoutBox currentTableBox = this.document.CaretPosition.GetCurrentTableBox();
            if (currentTableBox == null)
            {
                return false;
            }

            Table table = currentTableBox.AssociatedTable;
            return this.HasEditingPermissionsForTable(table, forDeleteOperation);
        }

        public bool HasEditingPermissionsForTable(Table table, bool forDeleteOperation = false)
        {
            // Same before-the-table position as CanExecuteTableCommand, but the instance's Respect
            // flags apply.
            DocumentPosition prevPosition = PermissionChecker.GetPreviousPosition(this.document, table);
            return this.HasEditingPermissions(forDeleteOperation, new DocumentSelection(this.document), prevPosition);
        }

        public bool HasEditingPermissionsForTables(IEnumerable<Table> tables, bool forDeleteOperation = false)
        {
            // Stops at the first table that fails; an empty sequence returns true.
            foreach (Table table in tables)
            {
                if (!this.HasEditingPermissionsForTable(table, forDeleteOperation))
                {
                    return false;
                }
            }

            return true;
        }

        public bool HasEditingPermissionForParagraph(Paragraph paragraph, bool forDeleteOperation)
        {
            // Start and end of the paragraph bound the selection, so ranges anywhere inside it are
            // counted.
            DocumentPosition start = new DocumentPosition(this.document);
            start.MoveToStartOfDocumentElement(paragraph);

            DocumentPosition end = new DocumentPosition(this.document);
            end.MoveToEndOfDocumentElement(paragraph);

            DocumentSelection selection = new DocumentSelection(this.document);
            selection.AddSelectionStart(start);
            selection.AddSelectionEnd(end);

            return this.HasEditingPermissions(forDeleteOperation, selection);
        }

        public bool HasEditingPermissionsForImage(ImageInline imageInline, bool forDeleteOperation = false)
        {
            DocumentPosition position = new DocumentPosition(this.document);
            // An image is judged by the position at its inline, with a new selection in place of
            // the user's.
            position.MoveToInline(imageInline);

            return this.HasEditingPermissions(forDeleteOperation, new DocumentSelection(this.document), position);
        }

        public bool HasEditingPermissionsForAnnotationRange(AnnotationRangeStart fieldRangeStart, bool forDeleteOperation)
        {
            DocumentSelection selection = new DocumentSelection(this.document);
            selection.SelectAnnotationRange(fieldRangeStart);

            return this.HasEditingPermissions(forDeleteOperation, selection);
        }

        public bool HasEditingPermissions(bool forDeleteOperation, DocumentPosition first, DocumentPosition second)
        {
            DocumentSelection selection = new DocumentSelection(this.document);
            // Both positions must pass; the second is not checked once the first fails.
            return this.HasEditingPermissions(forDeleteOperation, selection, first) && this.HasEditingPermissions(forDeleteOperation, selection, second);
        }

        public bool HasEditingPermissions(bool forDeleteOperation = false, DocumentSelection selection = null, DocumentPosition position = null)
        {
            // Null arguments fall back to the document's live selection and caret.
            selection = selection ?? this.document.Selection;
            position = position ?? this.document.CaretPosition;

            // Protection maps to InPermissionRange when respected and to Always otherwise; Never
            // is not produced here.
            CanExecuteBehaviorInProtectedDocument canExecuteBehaviorInProtectedDocument = this.RespectDocumentProtection ? CanExecuteBehaviorInProtectedDocument.InPermissionRange : CanExecuteBehaviorInProtectedDocument.Always;

            return PermissionChecker.CanExecuteRespectingRanges(this.document, canExecuteBehaviorInProtectedDocument, this.RespectReadOnlyRanges, this.RespectNonDeletableRanges, forDeleteOperation, selection, position);
        }

        private static DocumentPosition GetPreviousPosition(RadDocument document, Table table)
        {
            DocumentPosition prevPosition = new DocumentPosition(document);
            // Moving to the table's start and one inline back lands on the content just before the
            // table.
            prevPosition.MoveToStartOfDocumentElement(table);
            prevPosition.MoveToPreviousInline();

            return prevPosition;
        }

        private static bool CanExecuteRespectingRanges(
            RadDocument document,
            CanExecuteBehaviorInProtectedDocument canExecuteBehaviorInProtectedDocument,
            bool respectReadOnlyRanges,
            bool respectNonDeletableRanges,
            bool forDeleteOperation,
            DocumentSelection selection = null,
            DocumentPosition position = null)
        {
            // Repeated defaulting lets callers of the public overload pass no selection or
            // position.
            selection = selection ?? document.Selection;
            position = position ?? document.CaretPosition;

            // Permission ranges are checked first for every operation; a failure there ends the
            // check before any range test.
            if (!PermissionChecker.CanExecuteRespectingPermissionRanges(document, canExecuteBehaviorInProtectedDocument, selection, position))
            {
                return false;
            }

            // For example, with a non-empty selection a delete fails if it contains a
            // non-deletable range or HasWrappingReadOnlyRanges is true, while any other edit fails
            // if ContainsReadOnlyRanges is true.
            if (forDeleteOperation)
            {
                if (!PermissionChecker.CanExecuteRespectingNonDeletableRanges(document, respectNonDeletableRanges, selection))
                {
                    return false;
                }

                return PermissionChecker.CanExecuteRespectingWrappingReadOnlyRanges(document, respectReadOnlyRanges, selection, position);
            }
            else
            {
                return PermissionChecker.CanExecuteRespectingReadOnlyRanges(document, respectReadOnlyRanges, selection, position);
            }
        }

        /// <summary>
        /// Checks if the command is enabled based on the wrapping read-only ranges.
        /// </summary>
        /// <param name="document">The document on which we are operating.</param>
        /// <param name="selection">The selection.</param>
        /// <param name="position">The caret position.</param>
        /// <returns>True if the command can be executed.</returns>
        private static bool CanExecuteRespectingWrappingReadOnlyRanges(
            RadDocument document,
            bool respectReadOnlyRanges,
            DocumentSelection selection = null,
            DocumentPosition position = null)
        {
            Telerik.Windows.Documents.Utils.Guard.ThrowExceptionIfNull(document, "document");

            // The flag is tested before any argument is read, so with read-only ranges ignored the
            // selection and position are never touched.
            if (!respectReadOnlyRanges)
            {
                return true;
            }

            selection = selection ?? document.Selection;
            position = position ?? document.CaretPosition;

            // With an empty selection only the inline under the caret matters; no layout box there
            // means nothing to block.
            if (selection.IsEmpty)
            {
                InlineLayoutBox currentInlineBox = position.GetCurrentInlineBox();
                if (currentInlineBox == null)
                {
                    return true;
                }

                return !document.IsInNonEditableRange(currentInlineBox.AssociatedInline);
            }

            // Only HasWrappingReadOnlyRanges decides a non-empty selection here, unlike
            // ContainsReadOnlyRanges used for non-delete edits.
            return !selection.HasWrappingReadOnlyRanges();
        }

        /// <summary>
        /// Checks if the command is enabled based on the read-only ranges.
        /// </summary>
        /// <param name="document">The document on which we are operating.</param>
        /// <param name="selection">The selection.</param>
        /// <param name="position">The caret position.</param>
        /// <param name="respectReadOnlyRanges">Indicates if the read-only ranges are respected.</param>
        /// <returns>True if the command can be executed.</returns>
        private static bool CanExecuteRespectingReadOnlyRanges(
            RadDocument document,
            bool respectReadOnlyRanges,
            DocumentSelection selection = null,
            DocumentPosition position = null)
        {
            Telerik.Windows.Documents.Utils.Guard.ThrowExceptionIfNull(document, "document");

            selection = selection ?? document.Selection;
            position = position ?? document.CaretPosition;

            if (!respectReadOnlyRanges)
            {
                return true;
            }

            // Same caret rule as the wrapping variant: an empty selection is judged by the inline
            // under the caret.
            if (selection.IsEmpty)
            {
                InlineLayoutBox currentInlineBox = position.GetCurrentInlineBox();
                if (currentInlineBox == null)
                {
                    return true;
                }

                return !document.IsInNonEditableRange(currentInlineBox.AssociatedInline);
            }

            // Any read-only range in the selection blocks the edit.
            return !selection.ContainsReadOnlyRanges();
        }

        /// <summary>
        /// Checks if the command is enabled based on the permission ranges.
        /// </summary>
        /// <param name="document">The document on which we are operating.</param>
        /// <param name="selection">The selection.</param>
        /// <param name="position">The caret position.</param>
        /// <param name="canExecuteBehavior">Specifies the document behavior for the selected command.</param>
        /// <returns>True if the command can be executed.</returns>
        private static bool CanExecuteRespectingPermissionRanges(
            RadDocument document,
            CanExecuteBehaviorInProtectedDocument canExecuteBehavior,
            DocumentSelection selection = null,
            DocumentPosition position = null)
        {
            Telerik.Windows.Documents.Utils.Guard.ThrowExceptionIfNull(document, "document");

            selection = selection ?? document.Selection;
            position = position ?? document.CaretPosition;

            if (!document.ProtectionSettings.Enforce)
            {
                // Protection should never restrict editing.
                return true;
            }

            if (canExecuteBehavior == CanExecuteBehaviorInProtectedDocument.Always)
            {
                // The executing command should ignore protection.
                return true;
            }

            if (canExecuteBehavior == CanExecuteBehaviorInProtectedDocument.Never)
            {
                // Disable editing commands if document is protected.
                return false;
            }

            // With an empty selection the caret's inline must lie inside an editable permission
            // range; without a layout box the check passes.
            if (selection.IsEmpty)
            {
                InlineLayoutBox currentInlineBox = position.GetCurrentInlineBox();
                if (currentInlineBox == null)
                {
                    return true;
                }

                return document.IsInEditablePermissionRange(currentInlineBox.AssociatedInline);
            }

            // The selection should not contain protected permission ranges.
            return !selection.ContainsProtectedPermissionRanges();
        }

        private static bool CanExecuteRespectingNonDeletableRanges(RadDocument document, bool respectNonDeletableRanges, DocumentSelection selection = null)
        {
            Telerik.Windows.Documents.Utils.Guard.ThrowExceptionIfNull(document, "document");

            selection = selection ?? document.Selection;

            if (!respectNonDeletableRanges)
            {
                return true;
            }

            // An empty selection always passes, so a caret-only delete is limited only by the
            // permission and read-only checks.
            if (selection.IsEmpty)
            {
                return true;
            }

            // Any non-deletable range inside the selection blocks the delete.
            return !selection.ContainsNonDeletableRanges();
        }
    }
}
