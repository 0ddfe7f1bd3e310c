using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Code;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.UI.Extensibility;
using Border = Telerik.Windows.Documents.Model.Border;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a rich text editor control.
    /// </summary>
    public partial class RadRichTextBox : Control, IDocumentEditorPresenterContainer, IDocumentEditor, ITextInputCommandsHandler
    {
        internal void RemoveCustomStyleDefinition( StyleDefinition styleDefinition )
        {
            // A character style that has a linked style is not removed on its own. Removal goes
            // through its linked paragraph style.
            if ( styleDefinition.Type == StyleType.Character && !string.IsNullOrEmpty( styleDefinition.LinkedStyleName ) )
            {
                return;
            }

            // A paragraph style with a link removes its linked style first and then itself, so the
            // repository is never left holding one half of the pair. This applies whether or not
            // the style is custom.
            if ( styleDefinition.Type == StyleType.Paragraph && !string.IsNullOrEmpty( styleDefinition.LinkedStyleName ) )
            {
                this.Document.StyleRepository.Remove( styleDefinition.LinkedStyle );
                this.Document.StyleRepository.Remove( styleDefinition );
                return;
            }

            // An unlinked style is removed only if it is custom. Built-in unlinked styles stay in
            // the repository.
            if ( styleDefinition.IsCustom && string.IsNullOrEmpty( styleDefinition.LinkedStyleName ) )
            {
                this.Document.StyleRepository.Remove( styleDefinition );
            }
        }

        /// <summary>
        /// Shows the image editor dialog.
        /// </summary>
        public void ShowImageEditorDialog()
        {
            this.ShowImageEditorDialog( ( string )null );
        }

        /// <summary>
        /// This replaces the selected image or floating image block with newImage and then selects
        /// whatever was inserted.
        /// </summary>
        internal void ReplaceCurrentImage( ImageInline newImage )
        {
            Inline currentInline = this.Document.Selection.GetSelectedSingleInline();

            // A floating block is copied with its settings and given the new image, so its
            // wrapping and position carry over and only the picture changes.
            if ( currentInline is FloatingImageBlock )
            {
                FloatingImageBlock floatingImageBlock = currentInline as FloatingImageBlock;

                FloatingImageBlock newFloatingImageBlock = new FloatingImageBlock( floatingImageBlock );
                newFloatingImageBlock.ImageInline = newImage;

                this.InsertInline( newFloatingImageBlock );

                // After InsertInline the caret sits right after the inserted element, so the
                // previous inline is the one just inserted, and selecting it keeps it selected for
                // further edits.
                this.Document.Selection.AddDocumentElementToSelection( this.Document.CaretPosition.GetPreviousInline() );

                return;
            }

            ImageInline currentImage = currentInline as ImageInline;

            // When nothing is selected as a single inline, the image under the caret is used. It
            // is selected first so that InsertInline replaces it instead of inserting next to it.
            // If there is no image there either, newImage is simply inserted at the caret.
            if ( currentImage == null )
            {
                currentImage = this.document.CaretPosition.GetCurrentInlineBox().AssociatedDocumentElement as ImageInline;

                if ( currentImage != null )
                {
                    this.Document.Selection.Clear();
                    this.Document.Selection.AddDocumentElementToSelection( currentImage );
                }
            }

            this.InsertInline( newImage );

            this.Document.Selection.AddDocumentElementToSelection( this.Document.CaretPosition.GetPreviousInline() );
        }

        /// <summary>
        /// The old element is selected explicitly so that InsertInline replaces it, whatever the
        /// current selection was.
        /// </summary>
        internal void ReplaceCurrentImageOrFloatingBlock( Inline oldImage, Inline newImage )
        {
            this.Document.Selection.Clear();
            this.Document.Selection.AddDocumentElementToSelection( oldImage );

            this.InsertInline( newImage );

            this.Document.Selection.AddDocumentElementToSelection( this.Document.CaretPosition.GetPreviousInline() );
        }

        /// <summary>
        /// Dialogs inherit this control's theme when one is set. Otherwise they use the
        /// application-wide theme, so they match the editor either way. Values that are not
        /// DependencyObjects are ignored.
        /// </summary>
        internal void SynchronizeTheme( object uiElement )
        {
            if ( uiElement is DependencyObject )
            {
                if ( StyleManager.GetTheme( this ) != null )
                {
                    StyleManager.SetThemeFromParent( ( DependencyObject )uiElement, this );
                }
                else
                {
                    StyleManager.SetTheme( ( DependencyObject )uiElement, StyleManager.ApplicationTheme );
                }
            }
        }

        /// <summary>
        /// Shows the insert date time dialog.
        /// </summary>
        public void ShowInsertDateTimeDialog()
        {
            // When a dialog property is null, the Show method does nothing.
            if ( this.InsertDateTimeDialog != null )
            {
                this.SynchronizeTheme( this.InsertDateTimeDialog );

                this.InsertDateTimeDialog.ShowDialog( this.InsertField, this.InsertInline, this );
            }
        }

        /// <summary>
        /// Shows the protect document dialog.
        /// </summary>
        public void ShowProtectDocumentDialog()
        {
            if ( this.ProtectDocumentDialog != null )
            {
                this.SynchronizeTheme( this.ProtectDocumentDialog );

                Action<DocumentProtectionMode, string> protectDocumentAction = this.Document.ProtectDocument;
                this.ProtectDocumentDialog.ShowDialog( protectDocumentAction, this );
            }
        }

        /// <summary>
        /// Shows the unprotect document dialog.
        /// </summary>
        public void ShowUnprotectDocumentDialog()
        {
            if ( this.UnprotectDocumentDialog != null )
            {
                this.SynchronizeTheme( this.UnprotectDocumentDialog );

                Func<string, bool> unprotectDocumentAction = this.Document.UnprotectDocument;
                this.UnprotectDocumentDialog.ShowDialog( unprotectDocumentAction, this );
            }
        }

        /// <summary>
        /// Shows the change editing permissions dialog.
        /// </summary>
        public void ShowChangeEditingPermissionsDialog()
        {
            if ( this.ChangeEditingPermissionsDialog != null )
            {
                this.SynchronizeTheme( this.ChangeEditingPermissionsDialog );

                // Permissions are read from, and written back through, ActiveEditor rather than
                // this control, so that the dialog acts on whichever editor currently has focus.
                var context = new ChangeEditingPermissionsDialogContext( this.ActiveEditor.Document.GetCurrentPermissions(),
                    this.Users, ( ( IDocumentEditor )this.ActiveEditor ).UpdatePermissionRanges, this );
                this.ChangeEditingPermissionsDialog.ShowDialog( context, this );
            }
        }

        /// <summary>
        /// Inserts the table row.
        /// </summary>
        public void InsertTableRow()
        {
            this.documentEditor.InsertTableRow();
        }

        /// <summary>
        /// Inserts the table row above.
        /// </summary>
        public void InsertTableRowAbove()
        {
            this.documentEditor.InsertTableRowAbove();
        }

        /// <summary>
        /// Inserts the table row below.
        /// </summary>
        public void InsertTableRowBelow()
        {
            this.documentEditor.InsertTableRowBelow();
        }

        /// <summary>
        /// Deletes the table row.
        /// </summary>
        public void DeleteTableRow()
        {
            this.documentEditor.DeleteTableRow();
        }

        /// <summary>
        /// Deletes the table row.
        /// </summary>
        /// <param name="row">The row.</param>
        public void DeleteTableRow(TableRow row)
        {
            this.documentEditor.DeleteTableRow(row);
        }

        /// <summary>
        /// Merges the table cells.
        /// </summary>
        public void MergeTableCells()
        {
            // Merging, unmerging, column changes, grid width changes and watermark changes all go
            // through ShouldExecuteUntrackableCommand first. When it returns false, the command is
            // skipped without any change. The name passed in is the localized command name.
            if ( !this.ShouldExecuteUntrackableCommand( LocalizationManager.GetString( "Documents_Commands_MergeTableCellsCommand_Name" ) ) )
            {
                return;
            }

            this.documentEditor.MergeTableCells();
        }

        /// <summary>
        /// Unmerges the table cells.
        /// </summary>
        public void UnmergeTableCells()
        {
            if ( !this.ShouldExecuteUntrackableCommand( LocalizationManager.GetString( "Documents_Commands_UnmergeTableCellsCommand_Name" ) ) )
            {
                return;
            }

            this.documentEditor.UnmergeTableCells();
        }

        /// <summary>
        /// Changes the width of the table.
        /// </summary>
        /// <param name="tableWidth">Width of the table.</param>
        public void ChangeTablePreferredWidth( TableWidthUnit tableWidth )
        {
            this.documentEditor.ChangeTablePreferredWidth( tableWidth );
        }

        /// <summary>
        /// Changes the flow direction of the table.
        /// </summary>
        /// <param name="flowDirection">The flow direction.</param>
        public void ChangeTableFlowDirection( FlowDirection flowDirection )
        {
            this.documentEditor.ChangeTableFlowDirection( flowDirection );
        }

        /// <summary>
        /// Changes the table indent.
        /// </summary>
        /// <param name="indent">The indent.</param>
        public void ChangeTableIndent( double indent )
        {
            this.documentEditor.ChangeTableIndent( indent );
        }

        /// <summary>
        /// Changes the horizontal alignment of the table.
        /// </summary>
        /// <param name="alignment">The alignment.</param>
        public void ChangeTableHorizontalAlignment( RadHorizontalAlignment alignment )
        {
            this.documentEditor.ChangeTableHorizontalAlignment( alignment );
        }

        /// <summary>
        /// Changes the height of the table row.
        /// </summary>
        /// <param name="tableRow">The table row.</param>
        /// <param name="height">The height.</param>
        public void ChangeTableRowHeight( TableRow tableRow, double height )
        {
            this.documentEditor.ChangeTableRowHeight( tableRow, height );
        }

        /// <summary>
        /// Changes the layout mode of the table.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="tableLayoutMode">The table layout mode.</param>
        public void ChangeTableLayoutMode( Table table, TableLayoutMode tableLayoutMode )
        {
            this.documentEditor.ChangeTableLayoutMode( table, tableLayoutMode );
        }

        /// <summary>
        /// Resizes the table column.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="columnWidth">Width of the column.</param>
        public void ResizeTableColumn( Table table, int columnIndex, double columnWidth )
        {
            if ( !this.ShouldExecuteUntrackableCommand( LocalizationManager.GetString( "Documents_Commands_ChangeTableGridColumnWidthCommand_Name" ) ) )
            {
                return;
            }

            // The plain double width is wrapped in a TableWidthUnit built from that single value.
            TableWidthUnit width = new TableWidthUnit( columnWidth );
            this.documentEditor.ChangeTableGridColumnWidth( table, columnIndex, width );
        }

        /// <summary>
        /// Both column widths change under one undo group, so a single undo reverts the whole drag
        /// of a column border. The check runs once, before the group opens.
        /// </summary>
        internal void ResizeTableColumns( Table table, int firstColumnIndex, double firstColumnWidth, int secondColumnIndex, double secondColumnWidth )
        {
            if ( !this.ShouldExecuteUntrackableCommand( LocalizationManager.GetString( "Documents_Commands_ChangeTableGridColumnWidthCommand_Name" ) ) )
            {
                return;
            }

            using ( new UndoGroupScope( this.Document, LocalizationManager.GetString( "Documents_Commands_ChangeTableGridColumnWidthCommand_Name" ) ) )
            {
                this.documentEditor.ChangeTableGridColumnWidth( table, firstColumnIndex, new TableWidthUnit( firstColumnWidth ) );

                this.documentEditor.ChangeTableGridColumnWidth( table, secondColumnIndex, new TableWidthUnit( secondColumnWidth ) );
            }
        }

        /// <summary>
        /// Changes the table grid column width.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="width">The width.</param>
        public void ChangeTableGridColumnWidth( Table table, int columnIndex, TableWidthUnit width )
        {
            if ( !this.ShouldExecuteUntrackableCommand( LocalizationManager.GetString( "Documents_Commands_ChangeTableGridColumnWidthCommand_Name" ) ) )
            {
                return;
            }

            this.documentEditor.ChangeTableGridColumnWidth( table, columnIndex, width );
        }

        /// <summary>
        /// Changes the background color of the table cell.
        /// </summary>
        /// <param name="color">The color.</param>
        public void ChangeTableCellBackground( Color color )
        {
            this.documentEditor.ChangeTableCellBackground( color );
        }

        /// <summary>
        /// Changes the table cell borders.
        /// </summary>
        /// <param name="border">The border.</param>
        public void ChangeTableCellBorders( Border border )
        {
            this.documentEditor.ChangeTableCellBorders( border );
        }

        /// <summary>
        /// Changes the table cell padding.
        /// </summary>
        /// <param name="padding">The padding.</param>
        public void ChangeTableCellPadding( Padding padding )
        {
            this.documentEditor.ChangeTableCellPadding( padding );
        }

        /// <summary>
        /// Changes the table cell borders.
        /// </summary>
        /// <param name="tableCellBorders">The table cell borders.</param>
        public void ChangeTableCellBorders( TableCellBorders tableCellBorders )
        {
            this.documentEditor.ChangeTableCellBorders( tableCellBorders );
        }

        /// <summary>
        /// Changes the table borders.
        /// </summary>
        /// <param name="borders">The borders.</param>
        public void ChangeTableBorders( TableBorders borders )
        {
            this.documentEditor.ChangeTableBorders( borders );
        }

        /// <summary>
        /// Changes the default padding of the table cells.
        /// </summary>
        /// <param name="padding">The padding.</param>
        public void ChangeTableDefaultCellPadding( Padding padding )
        {
            this.documentEditor.ChangeTableDefaultCellPadding( padding );
        }

        /// <summary>
        /// Changes the cell spacing of the table.
        /// </summary>
        /// <param name="cellSpacing">The spacing.</param>
        public void ChangeTableCellSpacing( double cellSpacing )
        {
            this.documentEditor.ChangeTableCellSpacing( cellSpacing );
        }

        /// <summary>
        /// Sets the table cell content alignment.
        /// </summary>
        /// <param name="textAlignment">The text alignment.</param>
        /// <param name="verticalAlignment">The vertical alignment.</param>
        public void ChangeTableCellContentAlignment( RadTextAlignment textAlignment, RadVerticalAlignment verticalAlignment )
        {
            this.documentEditor.ChangeTableCellContentAlignment( textAlignment, verticalAlignment );
        }

        /// <summary>
        /// Changes the horizontal alignment of the table cell content.
        /// </summary>
        /// <param name="textAlignment">The text alignment.</param>
        public void ChangeTableCellHorizontalContentAlignment( RadTextAlignment textAlignment )
        {
            this.documentEditor.ChangeTableCellHorizontalContentAlignment( textAlignment );
        }

        /// <summary>
        /// Changes the vertical alignment of the table cell content.
        /// </summary>
        /// <param name="verticalAlignment">The vertical alignment.</param>
        public void ChangeTableCellVerticalContentAlignment( RadVerticalAlignment verticalAlignment )
        {
            this.documentEditor.ChangeTableCellVerticalContentAlignment( verticalAlignment );
        }

        /// <summary>
        /// Changes the table look.
        /// </summary>
        /// <param name="tableLook">The table look.</param>
        public void ChangeTableLook( TableLook tableLook )
        {
            this.documentEditor.ChangeTableLook( tableLook );
        }

        /// <summary>
        /// Inserts the table column.
        /// </summary>
        public void InsertTableColumn()
        {
            if ( !this.ShouldExecuteUntrackableCommand( LocalizationManager.GetString( "Documents_Commands_InsertTableColumnCommand_Name" ) ) )
            {
                return;
            }

            this.documentEditor.InsertTableColumn();
        }

        /// <summary>
        /// Inserts the table column to the left.
        /// </summary>
        public void InsertTableColumnToTheLeft()
        {
            if ( !this.ShouldExecuteUntrackableCommand( LocalizationManager.GetString( "Documents_Commands_InsertTableColumnToTheLeftCommand_Name" ) ) )
            {
                return;
            }

            this.documentEditor.InsertTableColumnToTheLeft();
        }

        /// <summary>
        /// Inserts the table column to the right.
        /// </summary>
        public void InsertTableColumnToTheRight()
        {
            if ( !this.ShouldExecuteUntrackableCommand( LocalizationManager.GetString( "Documents_Commands_InsertTableColumnToTheRightCommand_Name" ) ) )
            {
                return;
            }

            this.documentEditor.InsertTableColumnToTheRight();
        }

        /// <summary>
        /// Deletes the table column.
        /// </summary>
        public void DeleteTableColumn()
        {
            if ( !this.ShouldExecuteUntrackableCommand( LocalizationManager.GetString( "Documents_Commands_DeleteTableColumnCommand_Name" ) ) )
            {
                return;
            }

            this.documentEditor.DeleteTableColumn();
        }

        /// <summary>
        /// Inserts the table.
        /// </summary>
        /// <param name="rows">The rows.</param>
        /// <param name="columns">The columns.</param>
        public void InsertTable( int rows, int columns )
        {
            // These overloads insert a paragraph before the table by default.
            this.InsertTable( rows, columns, true );
        }

        /// <summary>
        /// Inserts the table.
        /// </summary>
        public void InsertTable( int rows, int columns, bool shouldInsertParagraphBeforeTable )
        {
            this.documentEditor.InsertTable( rows, columns, shouldInsertParagraphBeforeTable );
        }

        /// <summary>
        /// Inserts the table.
        /// </summary>
        public void InsertTable( Table table )
        {
            this.InsertTable( table, true );
        }

        /// <summary>
        /// Inserts the table.
        /// </summary>
        public void InsertTable( Table table, bool shouldInsertParagraphBeforeTable )
        {
            this.documentEditor.InsertTable( table, shouldInsertParagraphBeforeTable );
        }

        /// <summary>
        /// Deletes the table.
        /// </summary>
        public void DeleteTable()
        {
            this.documentEditor.DeleteTable();
        }

        /// <summary>
        /// Deletes the table.
        /// </summary>
        public void DeleteTable( Table table )
        {
            this.documentEditor.DeleteTable( table );
        }

        /// <summary>
        /// Repeats the table row on every page.
        /// </summary>
        /// <param name="tableRow">The table row.</param>
        public void ChangeTableRowRepeatOnEveryPage( TableRow tableRow )
        {
            this.documentEditor.ChangeTableRowRepeatOnEveryPage( tableRow );
        }

        /// <summary>
        /// Sets the watermark text.
        /// </summary>
        /// <param name="settings">The text watermark settings.</param>
        public void SetWatermarkText( WatermarkTextSettings settings )
        {
            DocumentWatermarkSettings documentSettings = new DocumentWatermarkSettings();
            documentSettings.Type = WatermarkType.TextWatermark;
            documentSettings.TextSettings = settings;

            this.SetWatermark( documentSettings );
        }

        /// <summary>
        /// Sets the watermark image.
        /// </summary>
        /// <param name="settings">The image watermark settings.</param>
        public void SetWatermarkImage( WatermarkImageSettings settings )
        {
            DocumentWatermarkSettings documentSettings = new DocumentWatermarkSettings();
            documentSettings.Type = WatermarkType.ImageWatermark;
            documentSettings.ImageSettings = settings;

            this.SetWatermark( documentSettings );
        }

        /// <summary>
        /// Disables the watermark.
        /// </summary>
        public void DisableWatermark()
        {
            // Default settings mean no watermark, so this call goes through the same SetWatermark
            // path and is checked the same way.
            this.SetWatermark( new DocumentWatermarkSettings() );
        }

        /// <summary>
        /// Sets the watermark with a predefined type.
        /// </summary>
        /// <param name="predefinedType">The predefined watermark type.</param>
        public void SetWatermark( PredefinedWatermarkType predefinedType )
        {
            DocumentWatermarkSettings settings = new DocumentWatermarkSettings();
            settings.SetPredefinedWatermark( predefinedType );

            this.SetWatermark( settings );
        }

        /// <summary>
        /// Sets the watermark of the document.
        /// </summary>
        /// <param name="watermarkSettings">The watermark settings.</param>
        public void SetWatermark( DocumentWatermarkSettings watermarkSettings )
        {
            if ( !this.ShouldExecuteUntrackableCommand( LocalizationManager.GetString( "Documents_Commands_ChangeWatermarkCommand_Name" ) ) )
            {
                return;
            }

            this.documentEditor.SetWatermark( watermarkSettings );
        }

        /// <summary>
        /// Inserts a code block.
        /// </summary>
        /// <param name="code">The text of the code to insert.</param>
        /// <param name="settings">Defines how the code will be formatted.</param>
        public void InsertCodeBlock( String code, CodeFormattingSettings settings )
        {
            // The current flags are saved and restored in finally, so the editor's protection
            // settings come back even if the insert throws.
            bool oldRespectNonDeletableRanges = this.documentEditor.RespectNonDeletableRanges;
            bool oldRespectReadOnlyRanges = this.documentEditor.RespectReadOnlyRanges;

            try
            {
                // Both non-deletable and read-only ranges are ignored during the insert, which
                // lets the code block go in even where the caret sits inside such a range.
                this.documentEditor.RespectNonDeletableRanges = false;
                this.documentEditor.RespectReadOnlyRanges = false;

                this.documentEditor.InsertCodeBlock( code, settings );
            }
            finally
            {
                this.documentEditor.RespectNonDeletableRanges = oldRespectNonDeletableRanges;
                this.documentEditor.RespectReadOnlyRanges = oldRespectReadOnlyRanges;
            }
        }

        /// <summary>
        /// Deletes a code block.
        /// </summary>
        /// <param name="rangeStart">The beginning of the code block to delete.</param>
        public void DeleteCodeBlock( CodeAnnotationRangeStart rangeStart )
        {
            // Only read-only ranges are lifted here. Non-deletable ranges are still respected
            // while the block is deleted.
            bool oldRespectReadOnlyRanges = this.documentEditor.RespectReadOnlyRanges;

            try
            {
                this.documentEditor.RespectReadOnlyRanges = false;

                this.documentEditor.DeleteCodeBlock( rangeStart );
            }
            finally
            {
                this.documentEditor.RespectReadOnlyRanges = oldRespectReadOnlyRanges;
            }
        }

        /// <summary>
        /// Go to next revision.
        /// </summary>
        public void GoToNextRevision()
        {
            // When the document has no revisions, the user is told so and nothing else happens.
            // Every revision command below starts with this check, so with no revisions
            // AcceptRevision and RejectRevision do not reach the editor.
            if ( !this.Document.GetAllRevisions().Any() )
            {
                MessageBox.Show( LocalizationManager.GetString( "Documents_TrackChanges_NoChanges" ), String.Empty, MessageBoxButton.OK );

                return;
            }

            Revision result = this.Document.GoToNextRevision();
            // A null result means the search reached the end. If the user confirms, the search
            // restarts once from the first position, and the second result is not checked again.
            if ( result == null )
            {
                MessageBoxResult dialogResult = MessageBox.Show( LocalizationManager.GetString( "Documents_TrackChanges_ContinueSearchingFromBeginning" ), String.Empty, MessageBoxButton.OKCancel );
                if ( dialogResult == MessageBoxResult.OK )
                {
                    this.Document.CaretPosition.MoveToFirstPositionInDocument();
                    result = this.Document.GoToNextRevision();
                }
            }
        }

        /// <summary>
        /// Go to previous revision.
        /// </summary>
        public void GoToPreviousRevision()
        {
            if ( !this.Document.GetAllRevisions().Any() )
            {
                MessageBox.Show( LocalizationManager.GetString( "Documents_TrackChanges_NoChanges" ), String.Empty, MessageBoxButton.OK );

                return;
            }

            Revision result = this.Document.GoToPreviousRevision();
            // This mirrors the forward search. Once the start is reached, the search can wrap once
            // from the last position.
            if ( result == null )
            {
                MessageBoxResult dialogResult = MessageBox.Show( LocalizationManager.GetString( "Documents_TrackChanges_ContinueSearchingFromEnd" ), String.Empty, MessageBoxButton.OKCancel );
                if ( dialogResult == MessageBoxResult.OK )
                {
                    this.Document.CaretPosition.MoveToLastPositionInDocument();
                    result = this.Document.GoToPreviousRevision();
                }
            }
        }

        /// <summary>
        /// Accept revision.
        /// </summary>
        /// <param name="revision">The revision.</param>
		public void AcceptRevision( Revision revision )
        {
            if ( !this.Document.GetAllRevisions().Any() )
            {
                MessageBox.Show( LocalizationManager.GetString( "Documents_TrackChanges_NoChanges" ), String.Empty, MessageBoxButton.OK );

                return;
            }

            this.documentEditor.AcceptRevision( revision );
        }

        /// <summary>
        /// Reject revision.
        /// </summary>
        /// <param name="revision">The revision to reject.</param>
        public void RejectRevision( Revision revision )
        {
            if ( !this.Document.GetAllRevisions().Any() )
            {
                MessageBox.Show( LocalizationManager.GetString( "Documents_TrackChanges_NoChanges" ), String.Empty, MessageBoxButton.OK );

                return;
            }

            this.documentEditor.RejectRevision( revision );
        }

        /// <summary>
        /// Accept all revisions.
        /// </summary>
        public void AcceptAllRevisions()
        {
            if ( !this.Document.GetAllRevisions().Any() )
            {
                MessageBox.Show( LocalizationManager.GetString( "Documents_TrackChanges_NoChanges" ), String.Empty, MessageBoxButton.OK );

                return;
            }

            this.documentEditor.AcceptAllRevisions();
        }

        /// <summary>
        /// Reject all revisions.
        /// </summary>
        public void RejectAllRevisions()
        {
            if ( !this.Document.GetAllRevisions().Any() )
            {
                MessageBox.Show( LocalizationManager.GetString( "Documents_TrackChanges_NoChanges" ), String.Empty, MessageBoxButton.OK );

                return;
            }

            this.documentEditor.RejectAllRevisions();
        }

        /// <summary>
        /// Inserts footnote on the caret position.
        /// </summary>
        public void InsertFootnote()
        {
            this.documentEditor.InsertFootnote();
            // InsertFootnote and InsertEndnote both leave the caret right after the note
            // reference, which SelectInsertedNote relies on.
            this.SelectInsertedNote();
        }

        /// <summary>
        /// Inserts existing footnote on the caret position.
        /// </summary>
        /// <param name="footnote">The footnote to insert.</param>
        public void InsertFootnote( Note footnote )
        {
            this.documentEditor.InsertFootnote( footnote );
            this.SelectInsertedNote();
        }

        /// <summary>
        /// Inserts endnote on the caret position.
        /// </summary>
        public void InsertEndnote()
        {
            this.documentEditor.InsertEndnote();
            this.SelectInsertedNote();
        }

        /// <summary>
        /// Inserts existing endnote on the caret position.
        /// </summary>
        /// <param name="endnote">The endnote to insert.</param>
        public void InsertEndnote( Note endnote )
        {
            this.documentEditor.InsertEndnote( endnote );
            this.SelectInsertedNote();
        }

        internal void SelectInsertedNote()
        {
            // If the inline before the caret is not a note end, nothing is selected or scrolled.
            NoteRangeEndBase noteEnd = this.Document.CaretPosition.GetPreviousInline() as NoteRangeEndBase;
            if ( noteEnd != null )
            {
                Note note = noteEnd.Note;
                // The caret in the note body is moved to its end so that typing continues after
                // any existing note text.
                note.Body.CaretPosition.MoveToLastPositionInDocument();

                this.ScrollToNote( note );
                this.SetSelectedNote( note );
            }
        }

        /// <summary>
        /// Selects the note.
        /// </summary>
        /// <param name="note">The note to select.</param>
        public void SetSelectedNote( Note note )
        {
            this.SelectedNote = note;
            // The layout is refreshed so that the newly selected note is shown as selected.
            this.UpdateEditorLayout();
        }

        /// <summary>
        /// Goes to the next footnote.
        /// </summary>
        public void GoToNextFootnote()
        {
            this.Document.GoToNextFootnote();
        }

        /// <summary>
        /// Goes to the previous footnote.
        /// </summary>
        public void GoToPreviousFootnote()
        {
            this.Document.GoToPreviousFootnote();
        }

        /// <summary>
        /// Goes to the next endnote.
        /// </summary>
        public void GoToNextEndnote()
        {
            this.Document.GoToNextEndnote();
        }

        /// <summary>
        /// Goes to the previous endnote.
        /// </summary>
        public void GoToPreviousEndnote()
        {
            this.Document.GoToPreviousEndnote();
        }

        /// <summary>
        /// Changes the editor footnote's number format.
        /// </summary>
        /// <param name="listNumberingFormat">New numbering format.</param>
        public void ChangeSectionFootnotesNumberingFormat( Documents.Lists.ListNumberingFormat listNumberingFormat )
        {
            this.documentEditor.ChangeSectionFootnotesNumberingFormat( listNumberingFormat );
        }

        /// <summary>
        /// Changes the editor footnote's first number.
        /// </summary>
        /// <param name="firstNumber">First number.</param>
        public void ChangeSectionFootnotesFirstNumber( int firstNumber )
        {
            this.documentEditor.ChangeSectionFootnotesFirstNumber( firstNumber );
        }

        /// <summary>
        /// Changes the editor footnote's numbering restart type.
        /// </summary>
        /// <param name="numberingRestartType">New numbering restart type.</param>
        public void ChangeSectionFootnotesNumberingRestartType( NumberingRestartType numberingRestartType )
        {
            this.documentEditor.ChangeSectionFootnotesNumberingRestartType( numberingRestartType );
        }

        /// <summary>
        /// Changes the editor endnote's number format.
        /// </summary>
        /// <param name="listNumberingFormat">New numbering format.</param>
        public void ChangeSectionEndnotesNumberingFormat( Documents.Lists.ListNumberingFormat listNumberingFormat )
        {
            this.documentEditor.ChangeSectionEndnotesNumberingFormat( listNumberingFormat );
        }

        /// <summary>
        /// Changes the editor endnote's first number.
        /// </summary>
        /// <param name="firstNumber">First number.</param>
        public void ChangeSectionEndnotesFirstNumber( int firstNumber )
        {
            this.documentEditor.ChangeSectionEndnotesFirstNumber( firstNumber );
        }

        /// <summary>
        /// Changes the editor endnote's numbering restart type.
        /// </summary>
        /// <param name="numberingRestartType">New numbering restart type.</param>
        public void ChangeSectionEndnotesNumberingRestartType( NumberingRestartType numberingRestartType )
        {
            this.documentEditor.ChangeSectionEndnotesNumberingRestartType( numberingRestartType );
        }

        /// <summary>
        /// Changes the document's footnote number format.
        /// </summary>
        /// <param name="listNumberingFormat">New numbering format.</param>
        public void ChangeDocumentFootnotesNumberingFormat( Documents.Lists.ListNumberingFormat listNumberingFormat )
        {
            this.documentEditor.ChangeDocumentFootnotesNumberingFormat( listNumberingFormat );
        }

        /// <summary>
        /// Changes the document's footnote first number.
        /// </summary>
        /// <param name="firstNumber">First number.</param>
        public void ChangeDocumentFootnotesFirstNumber( Int32 firstNumber )
        {
            this.documentEditor.ChangeDocumentFootnotesFirstNumber( firstNumber );
        }

        /// <summary>
        /// Changes the document's footnote's numbering restart type.
        /// </summary>
        /// <param name="numberingRestartType">New numbering restart type.</param>
        public void ChangeDocumentFootnotesNumberingRestartType( NumberingRestartType numberingRestartType )
        {
            this.documentEditor.ChangeDocumentFootnotesNumberingRestartType( numberingRestartType );
        }

        /// <summary>
        /// Changes the document's footnote's position.
        /// </summary>
        /// <param name="footnotesPosition">New position.</param>
        public void ChangeDocumentFootnotesPosition( FootnotesPosition footnotesPosition )
        {
            this.documentEditor.ChangeDocumentFootnotesPosition( footnotesPosition );
        }

        /// <summary>
        /// Changes the document's endnote's number format.
        /// </summary>
        /// <param name="listNumberingFormat">New numbering format.</param>
        public void ChangeDocumentEndnotesNumberingFormat( Documents.Lists.ListNumberingFormat listNumberingFormat )
        {
            this.documentEditor.ChangeDocumentEndnotesNumberingFormat( listNumberingFormat );
        }

        /// <summary>
        /// Changes the document's endnote first number.
        /// </summary>
        /// <param name="firstNumber">First number.</param>
        public void ChangeDocumentEndnotesFirstNumber( int firstNumber )
        {
            this.documentEditor.ChangeDocumentEndnotesFirstNumber( firstNumber );
        }

        /// <summary>
        /// Changes the document's endnote's numbering restart type.
        /// </summary>
        /// <param name="numberingRestartType">New numbering restart type.</param>
        public void ChangeDocumentEndnotesNumberingRestartType( NumberingRestartType numberingRestartType )
        {
            this.documentEditor.ChangeDocumentEndnotesNumberingRestartType( numberingRestartType );
        }

        /// <summary>
        /// Changes the document's endnote's position.
        /// </summary>
        /// <param name="endnotesPosition">New position.</param>
        public void ChangeDocumentEndnotesPosition( EndnotesPosition endnotesPosition )
        {
            this.documentEditor.ChangeDocumentEndnotesPosition( endnotesPosition );
        }

        void ITextInputCommandsHandler.InsertHyperlink( HyperlinkInfo info )
        {
            // This suspends span style tracking the same way as text input, so inserting the
            // hyperlink leaves CurrentSpanStyle as it was. No CommandExecuting event is raised
            // here, so this path cannot be cancelled.
            this.Document.SuspendCurrentSpanStyleUpdate();

            this.documentEditor.InsertHyperlink( info );

            this.Document.ResumeCurrentSpanStyleUpdate();
        }

        Boolean ITextInputCommandsHandler.InsertText( String text )
        {
            CommandExecutingEventArgs e = new CommandExecutingEventArgs( this.Commands.InsertTextCommand, text );
            // Handlers of CommandExecuting can cancel the input. In that case nothing is inserted,
            // CommandExecuted is not raised, and the caller gets false.
            this.OnCommandExecuting( e );
            if ( e.Cancel )
            {
                return false;
            }

            // The span style is suspended while text goes in so the insertion does not overwrite
            // CurrentSpanStyle, which is passed in as the style for the new text. Resume is not in
            // a finally block, so if InsertFromUI throws, the update stays suspended.
            this.Document.SuspendCurrentSpanStyleUpdate();

            // AcceptsReturn is passed through so the editor decides whether a newline in the typed
            // text can start a new paragraph.
            Boolean isSuccessful = this.documentEditor.InsertFromUI( text, this.CurrentSpanStyle, this.AcceptsReturn );

            this.Document.ResumeCurrentSpanStyleUpdate();

            // CommandExecuted is raised whether or not the insertion succeeded. Only a cancel in
            // CommandExecuting skips it.
            CommandExecutedEventArgs ev = new CommandExecutedEventArgs( this.Commands.InsertTextCommand, text );
            this.OnCommandExecuted( ev );

            return isSuccessful;
        }

        Boolean ITextInputCommandsHandler.InsertIMEText( InsertIMETextCommandContext context )
        {
            // IME input is reported as InsertTextCommand with the composed text, so handlers see
            // typed and IME text as the same command.
            CommandExecutingEventArgs e = new CommandExecutingEventArgs( this.Commands.InsertTextCommand, context.Text );
            this.OnCommandExecuting( e );
            if ( e.Cancel )
            {
                return false;
            }

            this.Document.SuspendCurrentSpanStyleUpdate();

            // This goes through the editor's explicit ITextInputCommandsHandler implementation,
            // not InsertFromUI, so IME composition is handled by its own path.
            Boolean isSuccessful = ( ( ITextInputCommandsHandler )this.documentEditor ).InsertIMEText( context );

            this.Document.ResumeCurrentSpanStyleUpdate();

            CommandExecutedEventArgs ev = new CommandExecutedEventArgs( this.Commands.InsertTextCommand, context.Text );
            this.OnCommandExecuted( ev );

            return isSuccessful;
        }

        #region Events

        /// <inheritdoc/>
        public event EventHandler SelectionChanged
        {
            // The backing delegate for this event is a plain field, so add, remove and raise are
            // not synchronized.
            add
            {
                this.bgi += value;
            }
            remove
            {
                this.bgi -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="SelectionChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnSelectionChanged( EventArgs e )
        {
            if ( this.bgi != null )
            {
                this.bgi.Invoke( this, e );
            }
        }

        /// <inheritdoc/>
        public event EventHandler DocumentChanging
        {
            add
            {
                this.bgj += value;
            }
            remove
            {
                this.bgj -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="DocumentChanging"/> event.
        /// </summary>
        protected virtual void OnDocumentChanging()
        {
            if ( this.bgj != null )
            {
                this.bgj.Invoke( this, EventArgs.Empty );
            }
        }

        /// <summary>
        /// Occurs when the UserInfo field of the document has been changed.
        /// </summary>
        public event EventHandler UserInfoChanged
        {
            add
            {
                this.bgk += value;
            }
            remove
            {
                this.bgk -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="UserInfoChanged"/> event.
        /// </summary>
        protected virtual void OnUserInfoChanged()
        {
            if ( this.bgk != null )
            {
                this.bgk.Invoke( this, EventArgs.Empty );
            }
        }

        #endregion
    }
}
