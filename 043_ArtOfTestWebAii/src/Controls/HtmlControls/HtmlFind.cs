/*
 * Extends Find with table lookups driven by cell text. TableCell finds a cell by content, and
 * Table and TableRow reuse it and climb from that cell to the enclosing table or row.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using Html = ArtOfTest.WebAii.Controls.HtmlControls;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Custom find class for use to render all known WebAii.Controls.HtmlControls
    /// </summary>
    public class HtmlFind : Find
    {
        #region Constructor

        public HtmlFind(Element rootElement) : base(rootElement) { }
        #endregion

        public HtmlTable Table(string textContent)
        {
            var cell = TableCell(textContent);
            // A missing cell yields null here rather than an exception from calling Parent on
            // null.
            return cell == null ? null : cell.Parent<HtmlTable>();
        }

        public HtmlTableRow TableRow(string textContent)
        {
            var cell = TableCell(textContent);
            return cell == null ? null : cell.Parent<HtmlTableRow>();
        }

        public HtmlTableCell TableCell(string textContent)
        {
            // The text is prefixed with p: before being passed to ByContent.
            return ByContent<HtmlTableCell>("p:" + textContent);
        }
    }
}
