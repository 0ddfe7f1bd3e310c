using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;

namespace Telerik.Windows.Controls.GridView.Clipboard
{
    /// <summary>
    /// The selected cells laid out for copying: the columns in display order, the items in
    /// view order, and the value of each selected cell (null where a cell is not selected).
    /// </summary>
    internal class ClipboardData
    {
        public ClipboardData(IList<GridViewColumn> columns, IList<object> items, object[,] values)
        {
            this.Columns = columns;
            this.Items = items;
            this.Values = values;
        }

        public IList<GridViewColumn> Columns { get; private set; }

        public IList<object> Items { get; private set; }

        public object[,] Values { get; private set; }

        public bool IsSelected(int row, int column)
        {
            return this.Values[row, column] != null;
        }
    }
}

namespace Telerik.Windows.Controls.GridView.Clipboard.Writers
{
    /// <summary>
    /// Writes copied cells in one clipboard format. The copy mode adds the column headers and
    /// leaves out rows or columns without selected cells.
    /// </summary>
    internal abstract class WriterBase
    {
        protected WriterBase(ClipboardData data, GridViewClipboardCopyMode copyMode)
        {
            this.Data = data;
            this.CopyMode = copyMode;
        }

        protected ClipboardData Data { get; private set; }

        protected GridViewClipboardCopyMode CopyMode { get; private set; }

        /// <summary>
        /// Reads each selected cell's value, as the CopyingCellClipboardContent handlers leave
        /// it (a cancelled cell is copied empty).
        /// </summary>
        public static ClipboardData GetSelectedItemsAsClipboardData(CellInfoCollection selectedCells)
        {
            var cells = selectedCells.Where(c => c.IsValid).ToList();
            GridViewDataControl grid = selectedCells.Owner;
            var columns = cells.Select(c => c.Column).Distinct().OrderBy(c => c.DisplayIndex).ToList();
            var items = cells.Select(c => c.Item).Distinct().OrderBy(i => grid != null ? grid.Items.IndexOf(i) : 0).ToList();
            var values = new object[items.Count, columns.Count];
            foreach (GridViewCellInfo cell in cells)
            {
                var args = new GridViewCellClipboardEventArgs(cell, cell.Column.GetCellContent(cell.Item));
                if (grid != null)
                {
                    grid.OnCopyingCellClipboardContent(args);
                }

                values[items.IndexOf(cell.Item), columns.IndexOf(cell.Column)] = args.Cancel ? string.Empty : (args.Value ?? string.Empty);
            }

            return new ClipboardData(columns, items, values);
        }

        public abstract string Render();

        /// <summary>
        /// The rows to write as text: the header row first when asked for, then the items.
        /// </summary>
        protected IList<IList<string>> GetTextRows()
        {
            var columns = Enumerable.Range(0, this.Data.Columns.Count)
                .Where(c => !this.CopyMode.HasFlag(GridViewClipboardCopyMode.SkipEmptyColumns) || Enumerable.Range(0, this.Data.Items.Count).Any(r => this.Data.IsSelected(r, c)))
                .ToList();
            var rows = new List<IList<string>>();
            if (this.CopyMode.HasFlag(GridViewClipboardCopyMode.Header))
            {
                rows.Add(columns.Select(c => ToText(this.Data.Columns[c].Header)).ToList());
            }

            if (this.CopyMode.HasFlag(GridViewClipboardCopyMode.Cells))
            {
                for (int r = 0; r < this.Data.Items.Count; r++)
                {
                    if (this.CopyMode.HasFlag(GridViewClipboardCopyMode.SkipEmptyRows) && !columns.Any(c => this.Data.IsSelected(r, c)))
                    {
                        continue;
                    }

                    int row = r;
                    rows.Add(columns.Select(c => ToText(this.Data.Values[row, c])).ToList());
                }
            }

            return rows;
        }

        private static string ToText(object value)
        {
            return Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
        }
    }

    /// <summary>
    /// Tab-separated text, one line per row.
    /// </summary>
    internal class TextWriter : WriterBase
    {
        public TextWriter(ClipboardData data, GridViewClipboardCopyMode copyMode)
            : base(data, copyMode)
        {
        }

        public override string Render()
        {
            return string.Join(Environment.NewLine, this.GetTextRows().Select(row => string.Join("\t", row.ToArray())).ToArray());
        }
    }

    /// <summary>
    /// Comma-separated values; a value with a comma, quote or line break is quoted, its quotes
    /// doubled.
    /// </summary>
    internal class CsvWriter : WriterBase
    {
        public CsvWriter(ClipboardData data, GridViewClipboardCopyMode copyMode)
            : base(data, copyMode)
        {
        }

        public override string Render()
        {
            return string.Join(Environment.NewLine, this.GetTextRows().Select(row => string.Join(",", row.Select(Escape).ToArray())).ToArray());
        }

        private static string Escape(string value)
        {
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
    }

    /// <summary>
    /// An HTML table in the clipboard's HTML format (a header with the offsets of the HTML and
    /// of the copied fragment).
    /// </summary>
    internal class HtmlWriter : WriterBase
    {
        private const string HeaderFormat = "Version:0.9\r\nStartHTML:{0:D10}\r\nEndHTML:{1:D10}\r\nStartFragment:{2:D10}\r\nEndFragment:{3:D10}\r\n";
        private const string FragmentStart = "<!--StartFragment-->";
        private const string FragmentEnd = "<!--EndFragment-->";

        public HtmlWriter(ClipboardData data, GridViewClipboardCopyMode copyMode)
            : base(data, copyMode)
        {
        }

        public override string Render()
        {
            var table = new StringBuilder("<table>");
            foreach (IList<string> row in this.GetTextRows())
            {
                table.Append("<tr>");
                foreach (string cell in row)
                {
                    table.Append("<td>").Append(WebUtility.HtmlEncode(cell)).Append("</td>");
                }

                table.Append("</tr>");
            }

            table.Append("</table>");

            string html = "<html><body>" + FragmentStart + table + FragmentEnd + "</body></html>";
            int headerLength = string.Format(CultureInfo.InvariantCulture, HeaderFormat, 0, 0, 0, 0).Length;
            int startHtml = headerLength;
            int startFragment = startHtml + Encoding.UTF8.GetByteCount(html.Substring(0, html.IndexOf(FragmentStart, StringComparison.Ordinal) + FragmentStart.Length));
            int endFragment = startHtml + Encoding.UTF8.GetByteCount(html.Substring(0, html.IndexOf(FragmentEnd, StringComparison.Ordinal)));
            int endHtml = startHtml + Encoding.UTF8.GetByteCount(html);
            return string.Format(CultureInfo.InvariantCulture, HeaderFormat, startHtml, endHtml, startFragment, endFragment) + html;
        }
    }

    internal static class WriterFactory
    {
        /// <summary>
        /// The writer of a clipboard format: HTML, comma-separated values, else text.
        /// </summary>
        public static WriterBase Create(string format, ClipboardData data, GridViewClipboardCopyMode copyMode, CellInfoCollection selectedCells)
        {
            if (format == DataFormats.Html)
            {
                return new HtmlWriter(data, copyMode);
            }

            if (format == DataFormats.CommaSeparatedValue)
            {
                return new CsvWriter(data, copyMode);
            }

            return new TextWriter(data, copyMode);
        }
    }
}
