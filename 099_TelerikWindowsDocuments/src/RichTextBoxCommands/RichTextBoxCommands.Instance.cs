using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// The commands of one rich-text box (the routed commands find theirs here by name, with Command after it):
    /// the commands with classes of their own, and the others as methods of the box run by a
    /// <see cref="DelegateRichTextBoxCommand"/>. The WPF application commands the box handles are mapped to them
    /// (<see cref="ApplicationCommandsMapping"/>). The routed commands without a command here (MoveCaret,
    /// TabForward, TabBackward, NewDocument, OpenDocument, Save, the mail merge, merge field, image, paper,
    /// header and footer link, protection and find commands whose box methods are not yet written) do nothing.
    /// </summary>
    public partial class RichTextBoxCommands
    {
        /// <summary>
        /// The routed application commands and the names of the box commands they run.
        /// </summary>
        private static readonly Dictionary<RoutedUICommand, string> ApplicationCommandNames = new Dictionary<RoutedUICommand, string>
        {
            { ApplicationCommands.Cut, "Cut" },
            { ApplicationCommands.Copy, "Copy" },
            { ApplicationCommands.Paste, "Paste" },
            { ApplicationCommands.Delete, "Delete" },
            { ApplicationCommands.Find, "ShowFindReplaceDialog" },
            { ApplicationCommands.New, "NewDocument" },
            { ApplicationCommands.Open, "OpenDocument" },
            { ApplicationCommands.Save, "Save" },
            { ApplicationCommands.SelectAll, "SelectAll" },
            { ApplicationCommands.Undo, "Undo" },
            { ApplicationCommands.Redo, "Redo" },
            { ApplicationCommands.Print, "Print" }
        };

        public RichTextBoxCommands(RadRichTextBox radRichTextBox)
        {
            if (radRichTextBox == null)
            {
                throw new ArgumentNullException("radRichTextBox");
            }

            this.AssociatedRichTextBox = radRichTextBox;
            RadRichTextBox box = radRichTextBox;

            this.CutCommand = new CutCommand(box);
            this.PasteCommand = new PasteCommand(box);
            this.ChangeFontFamilyCommand = new ChangeFontFamilyCommand(box);
            this.ChangeFontSizeCommand = new ChangeFontSizeCommand(box);
            this.ChangeLayoutModeCommand = new ChangeLayoutModeCommand(box);
            this.ChangeTextAlignmentCommand = new ChangeTextAlignmentCommand(box);
            this.ChangeUnderlineDecorationCommand = new ChangeUnderlineDecorationCommand(box);
            this.ClearFormattingCommand = new ClearFormattingCommand(box);
            this.InsertColumnBreakCommand = new InsertColumnBreakCommand(box);
            this.InsertPageBreakCommand = new InsertPageBreakCommand(box);
            this.InsertLineBreakCommand = new InsertBreakCommand(box);
            this.InsertPictureCommand = new InsertPictureCommand(box);
            this.UpdateFieldCommand = new UpdateFieldCommand(box);
            this.MoveSelectionCommand = new MoveSelectionCommand(box);

            this.CopyCommand = new DelegateRichTextBoxCommand(box, p => box.Copy(), p => !box.Document.Selection.IsEmpty, true);
            this.DeleteCommand = new DelegateRichTextBoxCommand(box, p => box.Delete(p is bool && (bool)p));
            this.UndoCommand = new DelegateRichTextBoxCommand(box, p => box.Undo());
            this.RedoCommand = new DelegateRichTextBoxCommand(box, p => box.Redo());
            this.SelectAllCommand = new DelegateRichTextBoxCommand(box, p => box.Document.Selection.SelectAll(), null, true);
            this.PrintCommand = new DelegateRichTextBoxCommand(box, p => box.Print(p as string ?? "Document", PrintMode.Native), null, true);
            this.InsertTextCommand = new DelegateRichTextBoxCommand(box, p => box.Insert(p as string ?? string.Empty), p => p is string, false);

            this.ToggleBoldCommand = new ToggleBoldCommand(box);
            this.ToggleItalicCommand = new ToggleItalicCommand(box);
            this.ToggleUnderlineCommand = new ToggleUnderlineCommand(box);
            this.ToggleSubscriptCommand = new DelegateRichTextBoxCommand(box, p => box.ToggleSubscript());
            this.ToggleSuperscriptCommand = new DelegateRichTextBoxCommand(box, p => box.ToggleSuperscript());
            this.IncrementFontSizeCommand = new DelegateRichTextBoxCommand(box, p => box.IncrementFontSize());
            this.DecrementFontSizeCommand = new DelegateRichTextBoxCommand(box, p => box.DecrementFontSize());
            this.ChangeStyleNameCommand = new DelegateRichTextBoxCommand(box, p => box.ChangeStyleName((string)p), p => p is string, false);
            this.ChangeAllFieldsDisplayModeCommand = new DelegateRichTextBoxCommand(box, p => box.ChangeAllFieldsDisplayMode((FieldDisplayMode)p), p => p is FieldDisplayMode, false);
            this.ChangeSectionHeaderTopMarginCommand = new DelegateRichTextBoxCommand(box, p => box.ChangeSectionHeaderTopMargin(Convert.ToInt32(p)), p => p is IConvertible, false);
            this.ChangeSectionFooterBottomMarginCommand = new DelegateRichTextBoxCommand(box, p => box.ChangeSectionFooterBottomMargin(Convert.ToInt32(p)), p => p is IConvertible, false);
            this.ChangePageMarginsCommand = new DelegateRichTextBoxCommand(box, p => box.ChangeSectionPageMargin((Padding)p), p => p is Padding, false);
            this.ChangePageOrientationCommand = new DelegateRichTextBoxCommand(box, p => box.ChangeSectionPageOrientation((PageOrientation)p), p => p is PageOrientation, false);
            this.ToggleDifferentOddAndEvenPagesHeaderFooterCommand = new DelegateRichTextBoxCommand(box, p => box.ChangeDifferentOddAndEvenPagesHeaderFooter(p is bool && (bool)p), p => p is bool, false);

            this.InsertSectionBreakCommand = new DelegateRichTextBoxCommand(box, p => box.InsertSectionBreak());
            this.InsertCommentCommand = new DelegateRichTextBoxCommand(box, p => box.InsertComment(p as Comment ?? new Comment()));
            this.DeleteCommentCommand = new DelegateRichTextBoxCommand(box, p => box.DeleteComment());
            this.DeleteAllCommentsCommand = new DelegateRichTextBoxCommand(box, p => box.DeleteAllComments());
            this.GoToNextCommentCommand = new DelegateRichTextBoxCommand(box, p => box.GoToNextComment(), null, true);
            this.GoToPreviousCommentCommand = new DelegateRichTextBoxCommand(box, p => box.GoToPreviousComment(), null, true);

            this.EditHeaderCommand = new DelegateRichTextBoxCommand(box, p => box.FocusHeader(), p => box.Document.LayoutMode == DocumentLayoutMode.Paged, false);
            this.EditFooterCommand = new DelegateRichTextBoxCommand(box, p => box.FocusFooter(), p => box.Document.LayoutMode == DocumentLayoutMode.Paged, false);
            this.ExitHeaderFooterEditModeCommand = new DelegateRichTextBoxCommand(box, p => box.IsInHeaderFooterEditMode = false, p => box.IsInHeaderFooterEditMode, true);

            this.ToggleFormattingSymbolsCommand = new DelegateRichTextBoxCommand(box, p => box.ShowFormattingSymbols = !box.ShowFormattingSymbols, null, true);
            this.ToggleCommentsCommand = new DelegateRichTextBoxCommand(box, p => box.ShowComments = !box.ShowComments, null, true);
            this.ToggleSpellCheckingCommand = new DelegateRichTextBoxCommand(box, p => box.IsSpellCheckingEnabled = !box.IsSpellCheckingEnabled, null, true);

            this.ShowFindReplaceDialogCommand = new DelegateRichTextBoxCommand(box, p => box.ShowFindReplaceDialog(), null, true);
            this.ShowFontPropertiesDialogCommand = new DelegateRichTextBoxCommand(box, p => box.ShowFontPropertiesDialog());
            this.ShowInsertHyperlinkDialogCommand = new DelegateRichTextBoxCommand(box, p => box.ShowInsertHyperlinkDialog());
            this.ShowManageBookmarksDialogCommand = new DelegateRichTextBoxCommand(box, p => box.ShowManageBookmarksDialog());
            this.ShowManageStylesDialogCommand = new DelegateRichTextBoxCommand(box, p => box.ShowManageStylesDialog());
            this.ShowSpellCheckingDialogCommand = new DelegateRichTextBoxCommand(box, p => box.ShowSpellCheckingDialog());
            this.ShowStyleFormattingPropertiesDialogCommand = new DelegateRichTextBoxCommand(box, p => box.ShowStyleFormattingPropertiesDialog());
            this.ShowChangeEditingPermissionsDialogCommand = new DelegateRichTextBoxCommand(box, p => box.ShowChangeEditingPermissionsDialog());
            this.ShowFloatingBlockPropertiesDialogCommand = new DelegateRichTextBoxCommand(box, p => box.ShowFloatingBlockPropertiesDialog());

            this.PreviewFirstMailMergeDataRecordCommand = new DelegateRichTextBoxCommand(box, p => box.PreviewFirstMailMergeDataRecord(), null, true);
            this.PreviewLastMailMergeDataRecordCommand = new DelegateRichTextBoxCommand(box, p => box.PreviewLastMailMergeDataRecord(), null, true);
            this.PreviewNextMailMergeDataRecordCommand = new DelegateRichTextBoxCommand(box, p => box.PreviewNextMailMergeDataRecord(), null, true);
            this.PreviewPreviousMailMergeDataRecordCommand = new DelegateRichTextBoxCommand(box, p => box.PreviewPreviousMailMergeDataRecord(), null, true);

            this.InitializeApplicationCommandsMapping();
        }

        /// <summary>
        /// A copy of other commands (<see cref="RichTextBoxCommandsTranslator"/>).
        /// </summary>
        protected RichTextBoxCommands()
        {
        }

        /// <summary>
        /// The box whose commands these are.
        /// </summary>
        public RadRichTextBox AssociatedRichTextBox { get; protected set; }

        /// <summary>
        /// The box commands the WPF application commands the box handles run.
        /// </summary>
        public Dictionary<RoutedUICommand, RichTextBoxCommandBase> ApplicationCommandsMapping { get; private set; }

        public RichTextBoxCommandBase CutCommand { get; private set; }

        public RichTextBoxCommandBase CopyCommand { get; private set; }

        public RichTextBoxCommandBase PasteCommand { get; private set; }

        public RichTextBoxCommandBase DeleteCommand { get; private set; }

        public RichTextBoxCommandBase UndoCommand { get; private set; }

        public RichTextBoxCommandBase RedoCommand { get; private set; }

        public RichTextBoxCommandBase SelectAllCommand { get; private set; }

        public RichTextBoxCommandBase PrintCommand { get; private set; }

        public RichTextBoxCommandBase InsertTextCommand { get; private set; }

        public MoveSelectionCommand MoveSelectionCommand { get; private set; }

        public RichTextBoxCommandBase ChangeFontFamilyCommand { get; private set; }

        public RichTextBoxCommandBase ChangeFontSizeCommand { get; private set; }

        public RichTextBoxCommandBase ChangeLayoutModeCommand { get; private set; }

        public RichTextBoxCommandBase ChangeTextAlignmentCommand { get; private set; }

        public RichTextBoxCommandBase ChangeUnderlineDecorationCommand { get; private set; }

        public RichTextBoxCommandBase ClearFormattingCommand { get; private set; }

        public RichTextBoxCommandBase InsertColumnBreakCommand { get; private set; }

        public RichTextBoxCommandBase InsertPageBreakCommand { get; private set; }

        public RichTextBoxCommandBase InsertLineBreakCommand { get; private set; }

        public RichTextBoxCommandBase InsertSectionBreakCommand { get; private set; }

        public RichTextBoxCommandBase InsertPictureCommand { get; private set; }

        public RichTextBoxCommandBase UpdateFieldCommand { get; private set; }

        public ToggleBoldCommand ToggleBoldCommand { get; private set; }

        public ToggleItalicCommand ToggleItalicCommand { get; private set; }

        public ToggleUnderlineCommand ToggleUnderlineCommand { get; private set; }

        public RichTextBoxCommandBase ToggleSubscriptCommand { get; private set; }

        public RichTextBoxCommandBase ToggleSuperscriptCommand { get; private set; }

        public RichTextBoxCommandBase IncrementFontSizeCommand { get; private set; }

        public RichTextBoxCommandBase DecrementFontSizeCommand { get; private set; }

        public RichTextBoxCommandBase ChangeStyleNameCommand { get; private set; }

        public RichTextBoxCommandBase ChangeAllFieldsDisplayModeCommand { get; private set; }

        public RichTextBoxCommandBase ChangeSectionHeaderTopMarginCommand { get; private set; }

        public RichTextBoxCommandBase ChangeSectionFooterBottomMarginCommand { get; private set; }

        public RichTextBoxCommandBase ChangePageMarginsCommand { get; private set; }

        public RichTextBoxCommandBase ChangePageOrientationCommand { get; private set; }

        public RichTextBoxCommandBase ToggleDifferentOddAndEvenPagesHeaderFooterCommand { get; private set; }

        public RichTextBoxCommandBase InsertCommentCommand { get; private set; }

        public RichTextBoxCommandBase DeleteCommentCommand { get; private set; }

        public RichTextBoxCommandBase DeleteAllCommentsCommand { get; private set; }

        public RichTextBoxCommandBase GoToNextCommentCommand { get; private set; }

        public RichTextBoxCommandBase GoToPreviousCommentCommand { get; private set; }

        public RichTextBoxCommandBase EditHeaderCommand { get; private set; }

        public RichTextBoxCommandBase EditFooterCommand { get; private set; }

        public RichTextBoxCommandBase ExitHeaderFooterEditModeCommand { get; private set; }

        public RichTextBoxCommandBase ToggleFormattingSymbolsCommand { get; private set; }

        public RichTextBoxCommandBase ToggleCommentsCommand { get; private set; }

        public RichTextBoxCommandBase ToggleSpellCheckingCommand { get; private set; }

        public RichTextBoxCommandBase ShowFindReplaceDialogCommand { get; private set; }

        public RichTextBoxCommandBase ShowFontPropertiesDialogCommand { get; private set; }

        public RichTextBoxCommandBase ShowInsertHyperlinkDialogCommand { get; private set; }

        public RichTextBoxCommandBase ShowManageBookmarksDialogCommand { get; private set; }

        public RichTextBoxCommandBase ShowManageStylesDialogCommand { get; private set; }

        public RichTextBoxCommandBase ShowSpellCheckingDialogCommand { get; private set; }

        public RichTextBoxCommandBase ShowStyleFormattingPropertiesDialogCommand { get; private set; }

        public RichTextBoxCommandBase ShowChangeEditingPermissionsDialogCommand { get; private set; }

        public RichTextBoxCommandBase ShowFloatingBlockPropertiesDialogCommand { get; private set; }

        public RichTextBoxCommandBase PreviewFirstMailMergeDataRecordCommand { get; private set; }

        public RichTextBoxCommandBase PreviewLastMailMergeDataRecordCommand { get; private set; }

        public RichTextBoxCommandBase PreviewNextMailMergeDataRecordCommand { get; private set; }

        public RichTextBoxCommandBase PreviewPreviousMailMergeDataRecordCommand { get; private set; }

        /// <summary>
        /// Maps each application command the box handles (its RegisteredApplicationCommands; all of them before the
        /// box has its commands) to the box command of its name; one without such a command is left out.
        /// </summary>
        public void InitializeApplicationCommandsMapping()
        {
            Dictionary<RoutedUICommand, RichTextBoxCommandBase> mapping = new Dictionary<RoutedUICommand, RichTextBoxCommandBase>();
            IEnumerable<RoutedUICommand> registered = this.AssociatedRichTextBox != null && this.AssociatedRichTextBox.Commands != null
                ? (IEnumerable<RoutedUICommand>)this.AssociatedRichTextBox.RegisteredApplicationCommands
                : ApplicationCommandNames.Keys;

            foreach (RoutedUICommand applicationCommand in registered)
            {
                string name;
                if (applicationCommand == null || !ApplicationCommandNames.TryGetValue(applicationCommand, out name))
                {
                    continue;
                }

                RichTextBoxCommandBase command = this.GetCommandByName(name);
                if (command != null)
                {
                    mapping[applicationCommand] = command;
                }
            }

            this.ApplicationCommandsMapping = mapping;
        }

        /// <summary>
        /// The command of the name (without Command after it); null when there is none.
        /// </summary>
        public RichTextBoxCommandBase GetCommandByName(string name)
        {
            PropertyInfo property = this.GetType().GetProperty(name + "Command", BindingFlags.Public | BindingFlags.Instance);
            return property == null ? null : property.GetValue(this, null) as RichTextBoxCommandBase;
        }

        /// <summary>
        /// Copies every command from one of two sources, chosen by the command's name.
        /// </summary>
        protected void CopyCommandsFrom(RichTextBoxCommands source, RichTextBoxCommands alternativeSource, Func<string, bool> useAlternative)
        {
            foreach (PropertyInfo property in typeof(RichTextBoxCommands).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!typeof(RichTextBoxCommandBase).IsAssignableFrom(property.PropertyType) || !property.CanWrite)
                {
                    continue;
                }

                RichTextBoxCommands from = alternativeSource != null && useAlternative(property.Name) ? alternativeSource : source;
                if (from != null)
                {
                    property.SetValue(this, property.GetValue(from, null), null);
                }
            }
        }
    }

    /// <summary>
    /// The commands of a box while one of its headers or footers is edited: the editing commands are the header or
    /// footer editor's; the commands about the whole document and its pages (layout, printing, page setup, header
    /// and footer editing, comments, mail merge, the dialogs about the document) stay the main editor's.
    /// </summary>
    public class RichTextBoxCommandsTranslator : RichTextBoxCommands
    {
        private static readonly HashSet<string> MainEditorCommandNames = new HashSet<string>
        {
            "PrintCommand",
            "ChangeLayoutModeCommand",
            "ChangePageMarginsCommand",
            "ChangePageOrientationCommand",
            "ChangeSectionHeaderTopMarginCommand",
            "ChangeSectionFooterBottomMarginCommand",
            "ToggleDifferentOddAndEvenPagesHeaderFooterCommand",
            "EditHeaderCommand",
            "EditFooterCommand",
            "ExitHeaderFooterEditModeCommand",
            "ToggleFormattingSymbolsCommand",
            "ToggleCommentsCommand",
            "ToggleSpellCheckingCommand",
            "GoToNextCommentCommand",
            "GoToPreviousCommentCommand",
            "DeleteAllCommentsCommand",
            "ChangeAllFieldsDisplayModeCommand",
            "ShowManageStylesDialogCommand",
            "ShowChangeEditingPermissionsDialogCommand",
            "PreviewFirstMailMergeDataRecordCommand",
            "PreviewLastMailMergeDataRecordCommand",
            "PreviewNextMailMergeDataRecordCommand",
            "PreviewPreviousMailMergeDataRecordCommand"
        };

        public RichTextBoxCommandsTranslator(RichTextBoxCommands activeEditorCommands, RichTextBoxCommands mainEditorCommands)
        {
            if (activeEditorCommands == null)
            {
                throw new ArgumentNullException("activeEditorCommands");
            }

            this.AssociatedRichTextBox = activeEditorCommands.AssociatedRichTextBox;
            this.CopyCommandsFrom(activeEditorCommands, mainEditorCommands, name => MainEditorCommandNames.Contains(name));
            this.InitializeApplicationCommandsMapping();
        }
    }
}
