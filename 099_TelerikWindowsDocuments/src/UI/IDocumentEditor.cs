using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Edits a document: the document editor of a document and the rich-text box, which passes the edits
    /// to the editor of the document it shows, implement it.
    /// </summary>
    public interface IDocumentEditor
    {
        bool Insert(string text);

        bool Delete(bool deletePrevious);

        void DeleteHyperlink();

        void DeleteHyperlink(HyperlinkRangeStart rangeStart);

        bool SetListNumbering(int numbersToSkip);

        void ChangeForeColor(Color newColor);

        void ChangeHighlightColor(Color newColor);

        void ChangeParagraphListStyle(ListStyle style);

        void ChangeParagraphTextAlignment(RadTextAlignment alignment);

        void ChangeSectionHeader(Section section, HeaderFooterType headerType, Header header);

        void ChangeSectionFooter(Section section, HeaderFooterType footerType, Footer footer);

        void UpdatePermissionRanges(IEnumerable<PermissionRangeInfo> permissionsToAdd, IEnumerable<PermissionRangeInfo> permissionsToRemove);

        void ResizeTableColumn(Table table, int columnIndex, double columnWidth);

        void ChangeTableRowHeight(TableRow tableRow, double height);

        void MoveSelection(DocumentPosition movePosition, bool deleteSelection);

        void ChangeImageSize(ImageInline image, Size size);

        void ChangeImageRotateAngle(ImageInline image, double angle);
    }

    /// <summary>
    /// Receives the text the user types: plain text, text composed by an input method, and hyperlinks
    /// recognised while typing.
    /// </summary>
    internal interface ITextInputCommandsHandler
    {
        bool InsertText(string text);

        bool InsertIMEText(InsertIMETextCommandContext context);

        void InsertHyperlink(HyperlinkInfo info);
    }
}
