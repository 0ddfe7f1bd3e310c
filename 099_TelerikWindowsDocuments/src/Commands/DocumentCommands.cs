/*
 * Holds one ready-made, shared instance of each editing command that the document model uses, so
 * callers pick a command by field name instead of constructing one. Commands without settings are
 * built with no arguments. The style-property commands are built from three parts: a static
 * property key taken from the model type, a getter lambda that reads the current value from an
 * element, and a setter lambda that writes a new value back. The using directives bring into scope
 * the command types and the model and WPF types named in those lambdas, such as Color,
 * FlowDirection and Size. No initializer reads another field, so changing the order of the
 * declarations does not change any value.
 */
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Commands.Annotations.Bookmarks;
using Telerik.Windows.Documents.Commands.Annotations.Comments;
using Telerik.Windows.Documents.Commands.Annotations.Revisions;
using Telerik.Windows.Documents.Commands.Annotations.PositionMarkers;
using Telerik.Windows.Documents.Commands.Fields;
using Telerik.Windows.Documents.Commands.Styles;
using Telerik.Windows.Documents.Commands.Styles.Spans;
using Telerik.Windows.Documents.Commands.Styles.Paragraphs;
using Telerik.Windows.Documents.Commands.Styles.Paragraphs.TabStops;
using Telerik.Windows.Documents.Commands.Styles.Sections;
using Telerik.Windows.Documents.Commands.Styles.Tables;
using Telerik.Windows.Documents.Commands.Styles.TableCells;
using Telerik.Windows.Documents.Commands.Styles.TableRows;
using Telerik.Windows.Documents.Commands.Styles.Documents;
using Telerik.Windows.Documents.Commands.DocumentLists;
using Telerik.Windows.Documents.Commands.Lists;
using Telerik.Windows.Documents.Commands.HeadersFooters;
using Telerik.Windows.Documents.Commands.Annotations;
using Telerik.Windows.Documents.Commands.Tables;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.BibliographicReferences;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Lists;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// Because the class is internal, it can be reached only from inside its own assembly. Every
    /// field is static readonly, so each name refers to one object for the life of the application
    /// domain, and that reference cannot be replaced at run time. Any state a command keeps on
    /// itself is therefore shared by every caller that goes through this field. C# runs the static
    /// initializers in textual order before any field is first read.
    /// </summary>
    internal static class DocumentCommands
    {
        /// <summary>
        /// These structural commands take no constructor arguments, so nothing configures the
        /// shared instances here. Anything a command needs, such as the target range or the text to
        /// insert, must come from the call that runs it.
        /// </summary>
        public static readonly SavePositionAndSelectionCommand SavePositionAndSelection = new SavePositionAndSelectionCommand();
        public static readonly UpdateDocumentLayoutCommand UpdateDocumentLayout = new UpdateDocumentLayoutCommand();
        public static readonly DeleteParagraphCommand DeleteParagraph = new DeleteParagraphCommand();
        public static readonly DeleteRangeCommand DeleteRange = new DeleteRangeCommand();
        public static readonly DeleteAnnotationRangeCommand DeleteAnnotationRange = new DeleteAnnotationRangeCommand();
        public static readonly MergeSectionsCommand MergeSections = new MergeSectionsCommand();
        public static readonly MergeParagraphsCommand MergeParagraphs = new MergeParagraphsCommand();
        public static readonly InsertFragmentCommand InsertFragment = new InsertFragmentCommand();
        public static readonly InsertFieldCommand InsertField = new InsertFieldCommand();
        public static readonly InsertTextCommand InsertText = new InsertTextCommand();
        public static readonly InsertSectionBreakCommand InsertSectionBreak = new InsertSectionBreakCommand();
        public static readonly InsertIMETextCommand InsertIMEText = new InsertIMETextCommand();

        /// <summary>
        /// The table-editing commands follow the same no-argument pattern. Each row, column and
        /// cell operation is its own instance rather than one command with a mode switch, so a
        /// caller picks the behaviour by choosing the field.
        /// </summary>
        public static readonly InsertParagraphBeforeTableCommand InsertParagraphBeforeTable = new InsertParagraphBeforeTableCommand();
        public static readonly DeleteTableCommand DeleteTable = new DeleteTableCommand();
        public static readonly DeleteTableRowCommand DeleteTableRow = new DeleteTableRowCommand();
        public static readonly DeleteTableColumnCommand DeleteTableColumn = new DeleteTableColumnCommand();
        public static readonly DeleteTableCellCommand DeleteTableCell = new DeleteTableCellCommand();
        public static readonly InsertTableCellCommand InsertTableCell = new InsertTableCellCommand();
        public static readonly InsertTableCommand InsertTable = new InsertTableCommand();
        public static readonly InsertTableRowCommand InsertTableRow = new InsertTableRowCommand();
        public static readonly InsertTableRowAboveCommand InsertTableRowAbove = new InsertTableRowAboveCommand();
        public static readonly InsertTableRowBelowCommand InsertTableRowBelow = new InsertTableRowBelowCommand();
        public static readonly InsertTableColumnCommand InsertTableColumn = new InsertTableColumnCommand();
        public static readonly InsertTableColumnToTheLeftCommand InsertTableColumnToTheLeft = new InsertTableColumnToTheLeftCommand();
        public static readonly InsertTableColumnToTheRightCommand InsertTableColumnToTheRight = new InsertTableColumnToTheRightCommand();
        /// <summary>
        /// These three commands change how fields are shown and refresh their results or
        /// table-of-contents entries. Like the ones above, they are configured by the caller when
        /// run, not here.
        /// </summary>
        public static readonly ChangeFieldDisplayModeCommand ChangeFieldDisplayMode = new ChangeFieldDisplayModeCommand();
        public static readonly UpdateFieldCommand UpdateField = new UpdateFieldCommand();
        public static readonly TocUpdateEntryInfosCommand TocUpdateEntryInfos = new TocUpdateEntryInfosCommand();

        /// <summary>
        /// The insert and split commands for annotation ranges are general and are not tied to one
        /// kind of annotation. The split command is the generic SplitAnnotationRangeCommand closed
        /// over AnnotationRangeStart.
        /// </summary>
        public static readonly InsertAnnotationRangeCommand InsertAnnotationRange = new InsertAnnotationRangeCommand();
        /// <summary>
        /// This field and SplitRevisionRange further down are two constructed types of the same
        /// generic class, one over AnnotationRangeStart and one over RevisionRangeStart. They are
        /// separate objects, and any static members of the generic class exist once per type
        /// argument, so those members are not shared between the two.
        /// </summary>
        public static readonly SplitAnnotationRangeCommand<AnnotationRangeStart> SplitAnnotationRange = new SplitAnnotationRangeCommand<AnnotationRangeStart>();

        /// <summary>
        /// Hyperlink and comment commands; both are created with no arguments.
        /// </summary>
        public static readonly InsertHyperlinkCommand InsertHyperlink = new InsertHyperlinkCommand();
        public static readonly InsertCommentCommand InsertComment = new InsertCommentCommand();
        public static readonly DeleteCommentCommand DeleteComment = new DeleteCommentCommand();

        /// <summary>
        /// Bookmark insertion and deletion are kept as a pair of separate instances.
        /// </summary>
        public static readonly DeleteBookmarkCommand DeleteBookmark = new DeleteBookmarkCommand();
        public static readonly InsertBookmarkCommand InsertBookmark = new InsertBookmarkCommand();

        /// <summary>
        /// The four revision-range commands cross two choices: inserting or deleting a range, and
        /// whether that range records an insertion or a deletion. Picking the wrong field gives the
        /// opposite tracked change, so the full name matters when wiring a call.
        /// </summary>
        public static readonly InsertDeleteRevisionRangeCommand InsertDeleteRevisionRange = new InsertDeleteRevisionRangeCommand();
        public static readonly InsertInsertRevisionRangeCommand InsertInsertRevisionRange = new InsertInsertRevisionRangeCommand();
        public static readonly DeleteDeleteRevisionRangeCommand DeleteDeleteRevisionRange = new DeleteDeleteRevisionRangeCommand();
        public static readonly DeleteInsertRevisionRangeCommand DeleteInsertRevisionRange = new DeleteInsertRevisionRangeCommand();

        /// <summary>
        /// Merging revision ranges is a separate step from inserting them. Callers that want
        /// adjacent ranges joined have to run this command themselves.
        /// </summary>
        public static readonly MergeRevisionRangesCommand MergeRevisionRanges = new MergeRevisionRangesCommand();

        /// <summary>
        /// Paragraph and table-row revision info each get a change command and a clear command. The
        /// span and element formatting-revision commands follow them.
        /// </summary>
        public static readonly ChangeParagraphRevisionInfoCommand ChangeParagraphRevisionInfo = new ChangeParagraphRevisionInfoCommand();
        public static readonly ClearParagraphRevisionInfoCommand ClearParagraphRevisionInfo = new ClearParagraphRevisionInfoCommand();
        public static readonly ChangeTableRowRevisionInfoCommand ChangeTableRowRevisionInfo = new ChangeTableRowRevisionInfoCommand();
        public static readonly ClearTableRowRevisionInfoCommand ClearTableRowRevisionInfo = new ClearTableRowRevisionInfoCommand();
        public static readonly SpanFormattingRevisionCommand SpanFormattingRevision = new SpanFormattingRevisionCommand();
        public static readonly DocumentElementFormattingRevisionCommand DocumentElementFormattingRevision = new DocumentElementFormattingRevisionCommand();
        /// <summary>
        /// This closes the split command over RevisionRangeStart. It is a distinct instance from
        /// SplitAnnotationRange on the annotation-range line above.
        /// </summary>
        public static readonly SplitAnnotationRangeCommand<RevisionRangeStart> SplitRevisionRange = new SplitAnnotationRangeCommand<RevisionRangeStart>();

        /// <summary>
        /// Position-marker insertion and deletion; both are created with no arguments.
        /// </summary>
        public static readonly InsertPositionMarkerCommand InsertPositionMarker = new InsertPositionMarkerCommand();
        public static readonly DeletePositionMarkerCommand DeletePositionMarker = new DeletePositionMarkerCommand();

        /// <summary>
        /// The span formatting commands take no arguments, unlike the paragraph, table and section
        /// property commands below. Each span property has its own command class instead of a
        /// shared generic one with lambdas.
        /// </summary>
        public static readonly ChangeSpanStyleNameCommand ChangeSpanStyleName = new ChangeSpanStyleNameCommand();
        public static readonly ClearSpanFormattingCommand ClearSpanFormatting = new ClearSpanFormattingCommand();
        public static readonly ChangeSpanBaselineAlignmentCommand ChangeSpanBaselineAlignment = new ChangeSpanBaselineAlignmentCommand();
        public static readonly ChangeSpanFontFamilyCommand ChangeSpanFontFamily = new ChangeSpanFontFamilyCommand();
        public static readonly ChangeSpanFontSizeCommand ChangeSpanFontSize = new ChangeSpanFontSizeCommand();
        public static readonly ChangeSpanFontStyleCommand ChangeSpanFontStyle = new ChangeSpanFontStyleCommand();
        public static readonly ChangeSpanFontWeightCommand ChangeSpanFontWeight = new ChangeSpanFontWeightCommand();
        public static readonly ChangeSpanStrikethroughCommand ChangeSpanStrikethrough = new ChangeSpanStrikethroughCommand();
        public static readonly ChangeSpanForeColorCommand ChangeSpanForeColor = new ChangeSpanForeColorCommand();
        public static readonly ChangeSpanHighlightColorCommand ChangeSpanHighlightColor = new ChangeSpanHighlightColorCommand();
        public static readonly ChangeSpanUnderlineColorCommand ChangeSpanUnderlineColor = new ChangeSpanUnderlineColorCommand();
        public static readonly ChangeSpanUnderlineDecorationCommand ChangeSpanUnderlineDecoration = new ChangeSpanUnderlineDecorationCommand();
        /// <summary>
        /// The incremental font-size command is a separate class from ChangeSpanFontSize above, so
        /// stepping the size and setting an exact size are separate operations.
        /// </summary>
        public static readonly IncrementalChangeSpanFontSizeCommand IncrementalChangeSpanFontSize = new IncrementalChangeSpanFontSizeCommand();
        public static readonly ApplySpanStyleCommand ApplySpanStyle = new ApplySpanStyleCommand();

        /// <summary>
        /// The paragraph style name is changed through its own class. The paragraph properties that
        /// follow all share ChangeParagraphStylePropertyCommand&lt;T&gt;.
        /// </summary>
        public static readonly ChangeParagraphStyleNameCommand ChangeParagraphStyleName = new ChangeParagraphStyleNameCommand();
        /// <summary>
        /// Each ChangeParagraphStylePropertyCommand&lt;T&gt; pairs a Paragraph property key with a
        /// getter and a setter for that same property. T must match the property's type, here
        /// System.Windows.Media.Color for Background. For example, ChangeParagraphLeftIndent with
        /// the value 36.0 leads to the setter running p.LeftIndent = 36.0 on whatever paragraph the
        /// command supplies. A new paragraph property is added by copying a line and changing the
        /// key, the type and both lambdas together.
        /// </summary>
        public static readonly ChangeParagraphStylePropertyCommand<Color> ChangeParagraphBackground = new ChangeParagraphStylePropertyCommand<Color>(Paragraph.BackgroundProperty, p => p.Background, (p, v) => p.Background = v);
        public static readonly ChangeParagraphStylePropertyCommand<double> ChangeParagraphFirstLineIndent = new ChangeParagraphStylePropertyCommand<double>(Paragraph.FirstLineIndentProperty, p => p.FirstLineIndent, (p, v) => p.FirstLineIndent = v);
        /// <summary>
        /// FlowDirection here is the System.Windows enum brought in by the first using directive.
        /// </summary>
        public static readonly ChangeParagraphStylePropertyCommand<FlowDirection> ChangeParagraphFlowDirection = new ChangeParagraphStylePropertyCommand<FlowDirection>(Paragraph.FlowDirectionProperty, p => p.FlowDirection, (p, v) => p.FlowDirection = v);
        public static readonly ChangeParagraphStylePropertyCommand<double> ChangeParagraphLineSpacing = new ChangeParagraphStylePropertyCommand<double>(Paragraph.LineSpacingProperty, p => p.LineSpacing, (p, v) => p.LineSpacing = v);
        /// <summary>
        /// The line-spacing amount (double) and the line-spacing type (enum) are separate commands.
        /// Changing one leaves the other as it was, as far as these lambdas go.
        /// </summary>
        public static readonly ChangeParagraphStylePropertyCommand<LineSpacingType> ChangeParagraphLineSpacingType = new ChangeParagraphStylePropertyCommand<LineSpacingType>(Paragraph.LineSpacingTypeProperty, p => p.LineSpacingType, (p, v) => p.LineSpacingType = v);
        public static readonly ChangeParagraphStylePropertyCommand<double> ChangeParagraphRightIndent = new ChangeParagraphStylePropertyCommand<double>(Paragraph.RightIndentProperty, p => p.RightIndent, (p, v) => p.RightIndent = v);
        public static readonly ChangeParagraphStylePropertyCommand<double> ChangeParagraphLeftIndent = new ChangeParagraphStylePropertyCommand<double>(Paragraph.LeftIndentProperty, p => p.LeftIndent, (p, v) => p.LeftIndent = v);
        public static readonly ChangeParagraphStylePropertyCommand<double> ChangeParagraphSpacingAfter = new ChangeParagraphStylePropertyCommand<double>(Paragraph.SpacingAfterProperty, p => p.SpacingAfter, (p, v) => p.SpacingAfter = v);
        /// <summary>
        /// The automatic-spacing flags are separate bool commands next to the numeric spacing
        /// commands. Setting SpacingAfter does not itself touch AutomaticSpacingAfter in these
        /// lambdas.
        /// </summary>
        public static readonly ChangeParagraphStylePropertyCommand<bool> ChangeParagraphAutomaticSpacingAfter = new ChangeParagraphStylePropertyCommand<bool>(Paragraph.AutomaticSpacingAfterProperty, p => p.AutomaticSpacingAfter, (p, v) => p.AutomaticSpacingAfter = v);
        public static readonly ChangeParagraphStylePropertyCommand<double> ChangeParagraphSpacingBefore = new ChangeParagraphStylePropertyCommand<double>(Paragraph.SpacingBeforeProperty, p => p.SpacingBefore, (p, v) => p.SpacingBefore = v);
        public static readonly ChangeParagraphStylePropertyCommand<bool> ChangeParagraphAutomaticSpacingBefore = new ChangeParagraphStylePropertyCommand<bool>(Paragraph.AutomaticSpacingBeforeProperty, p => p.AutomaticSpacingBefore, (p, v) => p.AutomaticSpacingBefore = v);
        /// <summary>
        /// The text alignment uses RadTextAlignment, the same enum type as the table-cell
        /// text-alignment command further down.
        /// </summary>
        public static readonly ChangeParagraphStylePropertyCommand<RadTextAlignment> ChangeParagraphTextAlignment = new ChangeParagraphStylePropertyCommand<RadTextAlignment>(Paragraph.TextAlignmentProperty, p => p.TextAlignment, (p, v) => p.TextAlignment = v);
        public static readonly ChangeParagraphStylePropertyCommand<bool> ChangeParagraphIsLineBreakingRuleEnabled = new ChangeParagraphStylePropertyCommand<bool>(Paragraph.IsLineBreakingRuleEnabledProperty, p => p.IsLineBreakingRuleEnabled, (p, v) => p.IsLineBreakingRuleEnabled = v);
        /// <summary>
        /// List level, list style, left-indent clearing, formatting clearing and style saving each
        /// have a dedicated no-argument class instead of the generic property command.
        /// </summary>
        public static readonly ChangeParagraphListLevelCommand ChangeParagraphListLevel = new ChangeParagraphListLevelCommand();
        public static readonly ChangeParagraphListStyleCommand ChangeParagraphListStyle = new ChangeParagraphListStyleCommand();
        public static readonly ClearParagraphLeftIndentPropertyCommand ClearParagraphLeftIndentProperty = new ClearParagraphLeftIndentPropertyCommand();
        public static readonly ClearParagraphFormattingCommand ClearParagraphFormatting = new ClearParagraphFormattingCommand();
        public static readonly SaveParagraphStyleCommand SaveParagraphStyle = new SaveParagraphStyleCommand();

        /// <summary>
        /// Tab stops have three operations: add a range, clear, and remove. Each is a no-argument
        /// instance.
        /// </summary>
        public static readonly AddParagraphTabStopRangeCommand AddParagraphTabStopRange = new AddParagraphTabStopRangeCommand();
        public static readonly ClearParagraphTabStopsCommand ClearParagraphTabStops = new ClearParagraphTabStopsCommand();
        public static readonly RemoveParagraphTabStopsCommand RemoveParagraphTabStops = new RemoveParagraphTabStopsCommand();

        /// <summary>
        /// null is passed where every other table command passes a Table property key. This field
        /// has no key linking it to a Table property, and only its lambdas name StyleName, a
        /// string.
        /// </summary>
        public static readonly ChangeTableStylePropertyCommand<string> ChangeTableStyleName = new ChangeTableStylePropertyCommand<string>(null, t => t.StyleName, (t, v) => t.StyleName = v);
        /// <summary>
        /// The remaining table commands pass a key from Table. Their lambdas use t for the table
        /// and v for the new value, with value types ranging from TableBorders and Padding to plain
        /// double.
        /// </summary>
        public static readonly ChangeTableStylePropertyCommand<TableBorders> ChangeTableBorders = new ChangeTableStylePropertyCommand<TableBorders>(Table.BordersProperty, t => t.Borders, (t, v) => t.Borders = v);
        /// <summary>
        /// The key here is Table.CellPaddingProperty, and the lambdas read and write CellPadding.
        /// The field name says DefaultCellPadding, so anyone searching by property name should look
        /// for the key instead.
        /// </summary>
        public static readonly ChangeTableStylePropertyCommand<Padding> ChangeTableDefaultCellPadding = new ChangeTableStylePropertyCommand<Padding>(Table.CellPaddingProperty, t => t.CellPadding, (t, v) => t.CellPadding = v);
        public static readonly ChangeTableStylePropertyCommand<double> ChangeTableCellSpacing = new ChangeTableStylePropertyCommand<double>(Table.CellSpacingProperty, t => t.CellSpacing, (t, v) => t.CellSpacing = v);
        public static readonly ChangeTableStylePropertyCommand<Color> ChangeTableBackground = new ChangeTableStylePropertyCommand<Color>(Table.BackgroundProperty, t => t.Background, (t, v) => t.Background = v);
        public static readonly ChangeTableStylePropertyCommand<double> ChangeTableTableIndent = new ChangeTableStylePropertyCommand<double>(Table.TableIndentProperty, t => t.TableIndent, (t, v) => t.TableIndent = v);
        public static readonly ChangeTableStylePropertyCommand<RadHorizontalAlignment> ChangeTableHorizontalAlignment = new ChangeTableStylePropertyCommand<RadHorizontalAlignment>(Table.HorizontalAlignmentProperty, t => t.HorizontalAlignment, (t, v) => t.HorizontalAlignment = v);
        public static readonly ChangeTableStylePropertyCommand<TableLayoutMode> ChangeTableLayoutMode = new ChangeTableStylePropertyCommand<TableLayoutMode>(Table.LayoutModeProperty, t => t.LayoutMode, (t, v) => t.LayoutMode = v);
        public static readonly ChangeTableStylePropertyCommand<FlowDirection> ChangeTableFlowDirection = new ChangeTableStylePropertyCommand<FlowDirection>(Table.FlowDirectionProperty, t => t.FlowDirection, (t, v) => t.FlowDirection = v);
        /// <summary>
        /// PreferredWidth is typed TableWidthUnit, not double, so the value given to this command
        /// must be that type.
        /// </summary>
        public static readonly ChangeTableStylePropertyCommand<TableWidthUnit> ChangeTablePreferredWidth = new ChangeTableStylePropertyCommand<TableWidthUnit>(Table.PreferredWidthProperty, t => t.PreferredWidth, (t, v) => t.PreferredWidth = v);
        public static readonly ChangeTableStylePropertyCommand<TableLook> ChangeTableTableLook = new ChangeTableStylePropertyCommand<TableLook>(Table.TableLookProperty, t => t.TableLook, (t, v) => t.TableLook = v);

        /// <summary>
        /// The row height command follows the key-plus-lambdas pattern with
        /// TableRow.HeightProperty. The lambda parameter is named r.
        /// </summary>
        public static readonly ChangeTableRowStylePropertyCommand<double> ChangeTableRowHeight = new ChangeTableRowStylePropertyCommand<double>(TableRow.HeightProperty, r => r.Height, (r, v) => r.Height = v);
        /// <summary>
        /// Unlike the row height command above, the repeat-on-every-page command is given only a
        /// getter and a setter, with no property key. Its class is specific to this one property.
        /// </summary>
        public static readonly ChangeTableRowRepeatOnEveryPageStylePropertyCommand ChangeTableRowRepeatOnEveryPage = new ChangeTableRowRepeatOnEveryPageStylePropertyCommand(r => r.RepeatOnEveryPage, (r, v) => r.RepeatOnEveryPage = v);
        /// <summary>
        /// Grid column widths go through a no-argument command, not a property command, because
        /// they belong to the table grid rather than to one row or cell.
        /// </summary>
        public static readonly ChangeTableGridColumnWidthCommand ChangeTableGridColumnWidth = new ChangeTableGridColumnWidthCommand();

        /// <summary>
        /// The table-cell commands use TableCell keys. Their lambdas name the cell r, the same
        /// letter the row commands use, although here it is a TableCell.
        /// </summary>
        public static readonly ChangeTableCellStylePropertyCommand<Color> ChangeTableCellBackground = new ChangeTableCellStylePropertyCommand<Color>(TableCell.BackgroundProperty, r => r.Background, (r, v) => r.Background = v);
        public static readonly ChangeTableCellStylePropertyCommand<TableCellBorders> ChangeTableCellBorders = new ChangeTableCellStylePropertyCommand<TableCellBorders>(TableCell.BordersProperty, r => r.Borders, (r, v) => r.Borders = v);
        public static readonly ChangeTableCellStylePropertyCommand<Padding> ChangeTableCellPadding = new ChangeTableCellStylePropertyCommand<Padding>(TableCell.PaddingProperty, r => r.Padding, (r, v) => r.Padding = v);
        /// <summary>
        /// RadTextAlignment and RadVerticalAlignment are separate commands, so horizontal and
        /// vertical alignment of a cell change independently.
        /// </summary>
        public static readonly ChangeTableCellStylePropertyCommand<RadTextAlignment> ChangeTableCellTextAlignment = new ChangeTableCellStylePropertyCommand<RadTextAlignment>(TableCell.TextAlignmentProperty, r => r.TextAlignment, (r, v) => r.TextAlignment = v);
        public static readonly ChangeTableCellStylePropertyCommand<RadVerticalAlignment> ChangeTableCellVerticalAlignment = new ChangeTableCellStylePropertyCommand<RadVerticalAlignment>(TableCell.VerticalAlignmentProperty, r => r.VerticalAlignment, (r, v) => r.VerticalAlignment = v);
        /// <summary>
        /// Clearing the borders of the selected cells is a no-argument command that works on the
        /// selection, not on a single cell passed through lambdas.
        /// </summary>
        public static readonly ClearSelectedTableCellsBordersCommand ClearSelectedTableCellsBorders = new ClearSelectedTableCellsBordersCommand();

        /// <summary>
        /// The section commands pair Section keys with lambdas. Columns carries a
        /// SectionColumnCollection, so the value passed is a collection object and not a scalar.
        /// </summary>
        public static readonly ChangeSectionStylePropertyCommand<SectionColumnCollection> ChangeSectionColumns = new ChangeSectionStylePropertyCommand<SectionColumnCollection>(Section.ColumnsProperty, s => s.Columns, (s, v) => s.Columns = v);
        /// <summary>
        /// PageSize is a System.Windows Size, which holds a width and a height.
        /// </summary>
        public static readonly ChangeSectionStylePropertyCommand<Size> ChangeSectionPageSize = new ChangeSectionStylePropertyCommand<Size>(Section.PageSizeProperty, s => s.PageSize, (s, v) => s.PageSize = v);
        public static readonly ChangeSectionStylePropertyCommand<Padding> ChangeSectionPageMargin = new ChangeSectionStylePropertyCommand<Padding>(Section.PageMarginProperty, s => s.PageMargin, (s, v) => s.PageMargin = v);
        /// <summary>
        /// This field uses Section.PageMarginProperty, the same key as ChangeSectionPageMargin, but
        /// its lambdas read and write ActualPageMargin instead of PageMargin. The key and the
        /// accessed property differ here.
        /// </summary>
        public static readonly ChangeSectionStylePropertyCommand<Padding> ChangeSectionActualPageMargin = new ChangeSectionStylePropertyCommand<Padding>(Section.PageMarginProperty, s => s.ActualPageMargin, (s, v) => s.ActualPageMargin = v);
        public static readonly ChangeSectionStylePropertyCommand<PageOrientation> ChangeSectionPageOrientation = new ChangeSectionStylePropertyCommand<PageOrientation>(Section.PageOrientationProperty, s => s.PageOrientation, (s, v) => s.PageOrientation = v);
        /// <summary>
        /// Header top and footer bottom margins are typed int, while page margins use Padding. A
        /// value meant for these two commands must be an integer.
        /// </summary>
        public static readonly ChangeSectionStylePropertyCommand<int> ChangeSectionHeaderTopMargin = new ChangeSectionStylePropertyCommand<int>(Section.HeaderTopMarginProperty, s => s.HeaderTopMargin, (s, v) => s.HeaderTopMargin = v);
        public static readonly ChangeSectionStylePropertyCommand<int> ChangeSectionFooterBottomMargin = new ChangeSectionStylePropertyCommand<int>(Section.FooterBottomMarginProperty, s => s.FooterBottomMargin, (s, v) => s.FooterBottomMargin = v);
        /// <summary>
        /// A bool toggles the distinct first-page header and footer for each section. The
        /// document-wide even/odd switch is separate, further down.
        /// </summary>
        public static readonly ChangeSectionStylePropertyCommand<bool> ChangeSectionHasDifferentFirstPageHeaderFooter = new ChangeSectionStylePropertyCommand<bool>(Section.HasDifferentFirstPageHeaderFooterProperty, s => s.HasDifferentFirstPageHeaderFooter, (s, v) => s.HasDifferentFirstPageHeaderFooter = v);
        public static readonly ChangeSectionStylePropertyCommand<SectionBreakType> ChangeSectionPreviousSectionBreakType = new ChangeSectionStylePropertyCommand<SectionBreakType>(Section.PreviousSectionBreakTypeProperty, s => s.PreviousSectionBreakType, (s, v) => s.PreviousSectionBreakType = v);

        /// <summary>
        /// Footnote and endnote numbering can be set per section through these six commands. The
        /// document-level commands further down carry the same three settings with the same value
        /// types.
        /// </summary>
        public static readonly ChangeSectionStylePropertyCommand<ListNumberingFormat> ChangeSectionFootnotesNumberingFormat = new ChangeSectionStylePropertyCommand<ListNumberingFormat>(Section.FootnotesNumberingFormatProperty, s => s.FootnotesNumberingFormat, (s, v) => s.FootnotesNumberingFormat = v);
        public static readonly ChangeSectionStylePropertyCommand<int> ChangeSectionFootnotesFirstNumber = new ChangeSectionStylePropertyCommand<int>(Section.FootnotesFirstNumberProperty, s => s.FootnotesFirstNumber, (s, v) => s.FootnotesFirstNumber = v);
        public static readonly ChangeSectionStylePropertyCommand<NumberingRestartType> ChangeSectionFootnotesNumberingRestartType = new ChangeSectionStylePropertyCommand<NumberingRestartType>(Section.FootnotesNumberingRestartTypeProperty, s => s.FootnotesNumberingRestartType, (s, v) => s.FootnotesNumberingRestartType = v);
        public static readonly ChangeSectionStylePropertyCommand<ListNumberingFormat> ChangeSectionEndnotesNumberingFormat = new ChangeSectionStylePropertyCommand<ListNumberingFormat>(Section.EndnotesNumberingFormatProperty, s => s.EndnotesNumberingFormat, (s, v) => s.EndnotesNumberingFormat = v);
        public static readonly ChangeSectionStylePropertyCommand<int> ChangeSectionEndnotesFirstNumber = new ChangeSectionStylePropertyCommand<int>(Section.EndnotesFirstNumberProperty, s => s.EndnotesFirstNumber, (s, v) => s.EndnotesFirstNumber = v);
        public static readonly ChangeSectionStylePropertyCommand<NumberingRestartType> ChangeSectionEndnotesNumberingRestartType = new ChangeSectionStylePropertyCommand<NumberingRestartType>(Section.EndnotesNumberingRestartTypeProperty, s => s.EndnotesNumberingRestartType, (s, v) => s.EndnotesNumberingRestartType = v);

        /// <summary>
        /// ChangeDocumentElementSimplePropertyCommand takes the element type first and the value
        /// type second, and gets only a getter and a setter with no property key. With int? as the
        /// value type, the setter can write null into FirstPageNumber as well as a number.
        /// </summary>
        public static readonly ChangeDocumentElementSimplePropertyCommand<Section, int?> ChangeSectionFirstPageNumber = new ChangeDocumentElementSimplePropertyCommand<Section, int?>(e => e.FirstPageNumber, (e, v) => e.FirstPageNumber = v);
        /// <summary>
        /// Watermark changes go through a dedicated no-argument command.
        /// </summary>
        public static readonly ChangeWatermarkCommand ChangeWatermark = new ChangeWatermarkCommand();

        /// <summary>
        /// Document-wide notes settings use ChangeDocumentStylePropertyCommand with RadDocument
        /// keys. The lambdas use d for the document.
        /// </summary>
        public static readonly ChangeDocumentStylePropertyCommand<FootnotesPosition> ChangeDocumentFootnotesPosition = new ChangeDocumentStylePropertyCommand<FootnotesPosition>(RadDocument.FootnotesPositionProperty, d => d.FootnotesPosition, (d, v) => d.FootnotesPosition = v);
        public static readonly ChangeDocumentStylePropertyCommand<int> ChangeDocumentFootnotesFirstNumber = new ChangeDocumentStylePropertyCommand<int>(RadDocument.FootnotesFirstNumberProperty, d => d.FootnotesFirstNumber, (d, v) => d.FootnotesFirstNumber = v);
        public static readonly ChangeDocumentStylePropertyCommand<ListNumberingFormat> ChangeDocumentFootnotesNumberingFormat = new ChangeDocumentStylePropertyCommand<ListNumberingFormat>(RadDocument.FootnotesNumberingFormatProperty, d => d.FootnotesNumberingFormat, (d, v) => d.FootnotesNumberingFormat = v);
        public static readonly ChangeDocumentStylePropertyCommand<NumberingRestartType> ChangeDocumentFootnotesNumberingRestartType = new ChangeDocumentStylePropertyCommand<NumberingRestartType>(RadDocument.FootnotesNumberingRestartTypeProperty, d => d.FootnotesNumberingRestartType, (d, v) => d.FootnotesNumberingRestartType = v);
        /// <summary>
        /// The endnotes block repeats the footnotes block, with EndnotesPosition replacing
        /// FootnotesPosition as the position type.
        /// </summary>
        public static readonly ChangeDocumentStylePropertyCommand<EndnotesPosition> ChangeDocumentEndnotesPosition = new ChangeDocumentStylePropertyCommand<EndnotesPosition>(RadDocument.EndnotesPositionProperty, d => d.EndnotesPosition, (d, v) => d.EndnotesPosition = v);
        public static readonly ChangeDocumentStylePropertyCommand<int> ChangeDocumentEndnotesFirstNumber = new ChangeDocumentStylePropertyCommand<int>(RadDocument.EndnotesFirstNumberProperty, d => d.EndnotesFirstNumber, (d, v) => d.EndnotesFirstNumber = v);
        public static readonly ChangeDocumentStylePropertyCommand<ListNumberingFormat> ChangeDocumentEndnotesNumberingFormat = new ChangeDocumentStylePropertyCommand<ListNumberingFormat>(RadDocument.EndnotesNumberingFormatProperty, d => d.EndnotesNumberingFormat, (d, v) => d.EndnotesNumberingFormat = v);
        public static readonly ChangeDocumentStylePropertyCommand<NumberingRestartType> ChangeDocumentEndnotesNumberingRestartType = new ChangeDocumentStylePropertyCommand<NumberingRestartType>(RadDocument.EndnotesNumberingRestartTypeProperty, d => d.EndnotesNumberingRestartType, (d, v) => d.EndnotesNumberingRestartType = v);

        /// <summary>
        /// As with ChangeTableStyleName, null is passed in place of a property key. The only link
        /// to HasDifferentEvenAndOddHeadersFooters is the pair of lambdas.
        /// </summary>
        public static readonly ChangeDocumentStylePropertyCommand<bool> ChangeDocumentHasDifferentEvenAndOddHeadersFooters = new ChangeDocumentStylePropertyCommand<bool>(null, d => d.HasDifferentEvenAndOddHeadersFooters, (d, v) => d.HasDifferentEvenAndOddHeadersFooters = v);
        /// <summary>
        /// These document settings use the simple property command with RadDocument as the element
        /// type, so no style key is involved.
        /// </summary>
        public static readonly ChangeDocumentElementSimplePropertyCommand<RadDocument, FieldDisplayMode> ChangeDocumentFieldsDisplayMode = new ChangeDocumentElementSimplePropertyCommand<RadDocument, FieldDisplayMode>(e => e.FieldsDisplayMode, (e, v) => e.FieldsDisplayMode = v);
        /// <summary>
        /// The bibliographic style value is a BibliographicReferenceStyleBase object, so the setter
        /// assigns a style instance rather than a name or an enum.
        /// </summary>
        public static readonly ChangeDocumentElementSimplePropertyCommand<RadDocument, BibliographicReferenceStyleBase> ChangeDocumentBibliographicStyle = new ChangeDocumentElementSimplePropertyCommand<RadDocument, BibliographicReferenceStyleBase>(e => e.SelectedBibliographicStyle, (e, v) => e.SelectedBibliographicStyle = v);
        public static readonly ChangeDocumentElementSimplePropertyCommand<RadDocument, bool> ChangeDocumentIsStrictLineBreakingRuleEnabled = new ChangeDocumentElementSimplePropertyCommand<RadDocument, bool>(e => e.IsStrictLineBreakingRuleEnabled, (e, v) => e.IsStrictLineBreakingRuleEnabled = v);
        /// <summary>
        /// The no-break-before and no-break-after rules are separate LineBreakingRule values. The
        /// strict flag and the rule language have their own fields next to them.
        /// </summary>
        public static readonly ChangeDocumentElementSimplePropertyCommand<RadDocument, LineBreakingRule> ChangeDocumentNoLineBreaksBeforeRule = new ChangeDocumentElementSimplePropertyCommand<RadDocument, LineBreakingRule>(e => e.NoLineBreaksBeforeRule, (e, v) => e.NoLineBreaksBeforeRule = v);
        public static readonly ChangeDocumentElementSimplePropertyCommand<RadDocument, LineBreakingRule> ChangeDocumentNoLineBreaksAfterRule = new ChangeDocumentElementSimplePropertyCommand<RadDocument, LineBreakingRule>(e => e.NoLineBreaksAfterRule, (e, v) => e.NoLineBreaksAfterRule = v);
        public static readonly ChangeDocumentElementSimplePropertyCommand<RadDocument, LineBreakingRuleLanguage> ChangeDocumentLineBreakingRuleLanguage = new ChangeDocumentElementSimplePropertyCommand<RadDocument, LineBreakingRuleLanguage>(e => e.LineBreakingRuleLanguage, (e, v) => e.LineBreakingRuleLanguage = v);
        /// <summary>
        /// DefaultTabWidth goes back to the style-property pattern with a RadDocument key, unlike
        /// the simple-property document commands just above it.
        /// </summary>
        public static readonly ChangeDocumentStylePropertyCommand<double> ChangeDocumentDefaultTabWidth = new ChangeDocumentStylePropertyCommand<double>(RadDocument.DefaultTabWidthProperty, d => d.DefaultTabWidth, (d, v) => d.DefaultTabWidth = v);

        /// <summary>
        /// List indentation, starting indexes, continuing, restarting and setting numbering are
        /// separate no-argument commands.
        /// </summary>
        public static readonly IncreaseDocumentListLeftIndentCommand IncreaseDocumentListLeftIndent = new IncreaseDocumentListLeftIndentCommand();

        public static readonly ChangeListStyleStartingIndexesCommand ChangeListStyleStartingIndexes = new ChangeListStyleStartingIndexesCommand();
        public static readonly ContinueListNumberingCommand ContinueListNumbering = new ContinueListNumberingCommand();
        public static readonly RestartListNumberingCommand RestartListNumbering = new RestartListNumberingCommand();
        public static readonly SetListNumberingCommand SetListNumbering = new SetListNumberingCommand();

        /// <summary>
        /// The getter builds a new Size from e.Width and e.Height, while the setter assigns e.Size
        /// in one step. For an image 200 wide and 100 high, the getter returns Size(200, 100).
        /// </summary>
        public static readonly ChangeDocumentElementSimplePropertyCommand<ImageInline, Size> ChangeImageSize = new ChangeDocumentElementSimplePropertyCommand<ImageInline, Size>(e => new Size(e.Width, e.Height), (e, v) => e.Size = v);
        /// <summary>
        /// The rotation angle is a double, set directly through the simple property command.
        /// </summary>
        public static readonly ChangeDocumentElementSimplePropertyCommand<ImageInline, double> ChangeImageRotateAngle = new ChangeDocumentElementSimplePropertyCommand<ImageInline, double>(e => e.RotateAngle, (e, v) => e.RotateAngle = v);

        /// <summary>
        /// Floating blocks get separate horizontal and vertical position commands, each typed with
        /// its own position class.
        /// </summary>
        public static readonly ChangeDocumentElementSimplePropertyCommand<FloatingBlock, FloatingBlockHorizontalPosition> ChangeFloatingBlockHorizontalPosition = new ChangeDocumentElementSimplePropertyCommand<FloatingBlock, FloatingBlockHorizontalPosition>(e => e.HorizontalPosition, (e, v) => e.HorizontalPosition = v);
        public static readonly ChangeDocumentElementSimplePropertyCommand<FloatingBlock, FloatingBlockVerticalPosition> ChangeFloatingBlockVerticalPosition = new ChangeDocumentElementSimplePropertyCommand<FloatingBlock, FloatingBlockVerticalPosition>(e => e.VerticalPosition, (e, v) => e.VerticalPosition = v);

        /// <summary>
        /// The element type is DocumentElement, so these lambdas accept any element whose type
        /// derives from DocumentElement. One instance serves Tag changes on all of them.
        /// </summary>
        public static readonly ChangeDocumentElementSimplePropertyCommand<DocumentElement, string> ChangeDocumentElementTag = new ChangeDocumentElementSimplePropertyCommand<DocumentElement, string>(e => e.Tag, (e, v) => e.Tag = v);

        /// <summary>
        /// Header and footer content and their link-to-previous flags have separate commands for
        /// headers and for footers.
        /// </summary>
        public static readonly ChangeSectionHeaderCommand ChangeSectionHeader = new ChangeSectionHeaderCommand();
        public static readonly ChangeSectionFooterCommand ChangeSectionFooter = new ChangeSectionFooterCommand();
        public static readonly ChangeSectionHeaderLinkToPreviousCommand ChangeSectionHeaderLinkToPrevious = new ChangeSectionHeaderLinkToPreviousCommand();
        public static readonly ChangeSectionFooterLinkToPreviousCommand ChangeSectionFooterLinkToPrevious = new ChangeSectionFooterLinkToPreviousCommand();

        /// <summary>
        /// Caption definitions are changed through a dedicated no-argument command.
        /// </summary>
        public static readonly ChangeCaptionDefinitionCommand ChangeCaptionDefinition = new ChangeCaptionDefinitionCommand();

        /// <summary>
        /// The field has the same name as its type, which C# allows. Inside this class the bare
        /// name DelegateCommand can mean either the type or the field, and the compiler chooses
        /// based on how it is used.
        /// </summary>
        public static readonly DelegateCommand DelegateCommand = new DelegateCommand();
    }
}
