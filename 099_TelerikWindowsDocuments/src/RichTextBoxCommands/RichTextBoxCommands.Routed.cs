namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// The routed commands of the rich-text box that its keyboard gestures and the header and footer editors bind to;
    /// each stands for the box's own command of the same name with "Command" after it.
    /// </summary>
    public partial class RichTextBoxCommands
    {
        public static readonly RichTextBoxRoutedCommand ChangeAllFieldsDisplayMode = new RichTextBoxRoutedCommand("ChangeAllFieldsDisplayMode");
        public static readonly RichTextBoxRoutedCommand ChangeImageWrappingStyle = new RichTextBoxRoutedCommand("ChangeImageWrappingStyle");
        public static readonly RichTextBoxRoutedCommand ChangeLayoutMode = new RichTextBoxRoutedCommand("ChangeLayoutMode");
        public static readonly RichTextBoxRoutedCommand ChangePageMargins = new RichTextBoxRoutedCommand("ChangePageMargins");
        public static readonly RichTextBoxRoutedCommand ChangePageOrientation = new RichTextBoxRoutedCommand("ChangePageOrientation");
        public static readonly RichTextBoxRoutedCommand ChangePaperType = new RichTextBoxRoutedCommand("ChangePaperType");
        public static readonly RichTextBoxRoutedCommand ChangeSectionFooterBottomMargin = new RichTextBoxRoutedCommand("ChangeSectionFooterBottomMargin");
        public static readonly RichTextBoxRoutedCommand ChangeSectionHeaderTopMargin = new RichTextBoxRoutedCommand("ChangeSectionHeaderTopMargin");
        public static readonly RichTextBoxRoutedCommand ChangeTextAlignment = new RichTextBoxRoutedCommand("ChangeTextAlignment");
        public static readonly RichTextBoxRoutedCommand ClearFormatting = new RichTextBoxRoutedCommand("ClearFormatting");
        public static readonly RichTextBoxRoutedCommand ConvertImageToImageInline = new RichTextBoxRoutedCommand("ConvertImageToImageInline");
        public static readonly RichTextBoxRoutedCommand Copy = new RichTextBoxRoutedCommand("Copy");
        public static readonly RichTextBoxRoutedCommand Cut = new RichTextBoxRoutedCommand("Cut");
        public static readonly RichTextBoxRoutedCommand DecrementFontSize = new RichTextBoxRoutedCommand("DecrementFontSize");
        public static readonly RichTextBoxRoutedCommand Delete = new RichTextBoxRoutedCommand("Delete");
        public static readonly RichTextBoxRoutedCommand DeleteAllComments = new RichTextBoxRoutedCommand("DeleteAllComments");
        public static readonly RichTextBoxRoutedCommand DeleteComment = new RichTextBoxRoutedCommand("DeleteComment");
        public static readonly RichTextBoxRoutedCommand EditFooter = new RichTextBoxRoutedCommand("EditFooter");
        public static readonly RichTextBoxRoutedCommand EditHeader = new RichTextBoxRoutedCommand("EditHeader");
        public static readonly RichTextBoxRoutedCommand ExitHeaderFooterEditMode = new RichTextBoxRoutedCommand("ExitHeaderFooterEditMode");
        public static readonly RichTextBoxRoutedCommand GoToNextComment = new RichTextBoxRoutedCommand("GoToNextComment");
        public static readonly RichTextBoxRoutedCommand GoToPreviousComment = new RichTextBoxRoutedCommand("GoToPreviousComment");
        public static readonly RichTextBoxRoutedCommand IncrementFontSize = new RichTextBoxRoutedCommand("IncrementFontSize");
        public static readonly RichTextBoxRoutedCommand InsertColumnBreak = new RichTextBoxRoutedCommand("InsertColumnBreak");
        public static readonly RichTextBoxRoutedCommand InsertComment = new RichTextBoxRoutedCommand("InsertComment");
        public static readonly RichTextBoxRoutedCommand InsertLineBreak = new RichTextBoxRoutedCommand("InsertLineBreak");
        public static readonly RichTextBoxRoutedCommand InsertMergeFieldEmpty = new RichTextBoxRoutedCommand("InsertMergeFieldEmpty");
        public static readonly RichTextBoxRoutedCommand InsertPageBreak = new RichTextBoxRoutedCommand("InsertPageBreak");
        public static readonly RichTextBoxRoutedCommand InsertSectionBreak = new RichTextBoxRoutedCommand("InsertSectionBreak");
        public static readonly RichTextBoxRoutedCommand InsertText = new RichTextBoxRoutedCommand("InsertText");
        public static readonly RichTextBoxRoutedCommand MailMerge = new RichTextBoxRoutedCommand("MailMerge");
        public static readonly RichTextBoxRoutedCommand MoveCaret = new RichTextBoxRoutedCommand("MoveCaret");
        public static readonly RichTextBoxRoutedCommand NewDocument = new RichTextBoxRoutedCommand("NewDocument");
        public static readonly RichTextBoxRoutedCommand OpenDocument = new RichTextBoxRoutedCommand("OpenDocument");
        public static readonly RichTextBoxRoutedCommand Paste = new RichTextBoxRoutedCommand("Paste");
        public static readonly RichTextBoxRoutedCommand PreviewFirstMailMergeDataRecord = new RichTextBoxRoutedCommand("PreviewFirstMailMergeDataRecord");
        public static readonly RichTextBoxRoutedCommand PreviewLastMailMergeDataRecord = new RichTextBoxRoutedCommand("PreviewLastMailMergeDataRecord");
        public static readonly RichTextBoxRoutedCommand PreviewNextMailMergeDataRecord = new RichTextBoxRoutedCommand("PreviewNextMailMergeDataRecord");
        public static readonly RichTextBoxRoutedCommand PreviewPreviousMailMergeDataRecord = new RichTextBoxRoutedCommand("PreviewPreviousMailMergeDataRecord");
        public static readonly RichTextBoxRoutedCommand Print = new RichTextBoxRoutedCommand("Print");
        public static readonly RichTextBoxRoutedCommand PrintPreview = new RichTextBoxRoutedCommand("PrintPreview");
        public static readonly RichTextBoxRoutedCommand Redo = new RichTextBoxRoutedCommand("Redo");
        public static readonly RichTextBoxRoutedCommand Save = new RichTextBoxRoutedCommand("Save");
        public static readonly RichTextBoxRoutedCommand SelectAll = new RichTextBoxRoutedCommand("SelectAll");
        public static readonly RichTextBoxRoutedCommand ShowChangeEditingPermissionsDialog = new RichTextBoxRoutedCommand("ShowChangeEditingPermissionsDialog");
        public static readonly RichTextBoxRoutedCommand ShowFindReplaceDialog = new RichTextBoxRoutedCommand("ShowFindReplaceDialog");
        public static readonly RichTextBoxRoutedCommand ShowFloatingBlockPropertiesDialog = new RichTextBoxRoutedCommand("ShowFloatingBlockPropertiesDialog");
        public static readonly RichTextBoxRoutedCommand ShowFontPropertiesDialog = new RichTextBoxRoutedCommand("ShowFontPropertiesDialog");
        public static readonly RichTextBoxRoutedCommand ShowInsertHyperlinkDialog = new RichTextBoxRoutedCommand("ShowInsertHyperlinkDialog");
        public static readonly RichTextBoxRoutedCommand ShowManageBookmarksDialog = new RichTextBoxRoutedCommand("ShowManageBookmarksDialog");
        public static readonly RichTextBoxRoutedCommand ShowManageStylesDialog = new RichTextBoxRoutedCommand("ShowManageStylesDialog");
        public static readonly RichTextBoxRoutedCommand ShowSpellCheckingDialog = new RichTextBoxRoutedCommand("ShowSpellCheckingDialog");
        public static readonly RichTextBoxRoutedCommand ShowStyleFormattingPropertiesDialog = new RichTextBoxRoutedCommand("ShowStyleFormattingPropertiesDialog");
        public static readonly RichTextBoxRoutedCommand TabBackward = new RichTextBoxRoutedCommand("TabBackward");
        public static readonly RichTextBoxRoutedCommand TabForward = new RichTextBoxRoutedCommand("TabForward");
        public static readonly RichTextBoxRoutedCommand ToggleBold = new RichTextBoxRoutedCommand("ToggleBold");
        public static readonly RichTextBoxRoutedCommand ToggleComments = new RichTextBoxRoutedCommand("ToggleComments");
        public static readonly RichTextBoxRoutedCommand ToggleDifferentFirstPageHeaderFooter = new RichTextBoxRoutedCommand("ToggleDifferentFirstPageHeaderFooter");
        public static readonly RichTextBoxRoutedCommand ToggleDifferentOddAndEvenPagesHeaderFooter = new RichTextBoxRoutedCommand("ToggleDifferentOddAndEvenPagesHeaderFooter");
        public static readonly RichTextBoxRoutedCommand ToggleDocumentProtection = new RichTextBoxRoutedCommand("ToggleDocumentProtection");
        public static readonly RichTextBoxRoutedCommand ToggleFormattingSymbols = new RichTextBoxRoutedCommand("ToggleFormattingSymbols");
        public static readonly RichTextBoxRoutedCommand ToggleHeaderFooterLinkToPrevious = new RichTextBoxRoutedCommand("ToggleHeaderFooterLinkToPrevious");
        public static readonly RichTextBoxRoutedCommand ToggleItalic = new RichTextBoxRoutedCommand("ToggleItalic");
        public static readonly RichTextBoxRoutedCommand ToggleMergeFieldsHighlight = new RichTextBoxRoutedCommand("ToggleMergeFieldsHighlight");
        public static readonly RichTextBoxRoutedCommand ToggleSpellChecking = new RichTextBoxRoutedCommand("ToggleSpellChecking");
        public static readonly RichTextBoxRoutedCommand ToggleSubscript = new RichTextBoxRoutedCommand("ToggleSubscript");
        public static readonly RichTextBoxRoutedCommand ToggleSuperscript = new RichTextBoxRoutedCommand("ToggleSuperscript");
        public static readonly RichTextBoxRoutedCommand ToggleUnderline = new RichTextBoxRoutedCommand("ToggleUnderline");
        public static readonly RichTextBoxRoutedCommand Undo = new RichTextBoxRoutedCommand("Undo");
    }
}
