/*
 * Writes a grid export as an HTML table, turning the table, each row and each cell into table, tr
 * and td tags. Every element first goes through RaiseExportingEventAndGetData, which raises
 * ElementExporting so a handler can cancel it, replace its value or set visual parameters, and
 * then turns those parameters into inline style and attribute text. After that the writer emits
 * the begin tag, the value (HTML-escaped when ShouldEncodeValue is true), the end tag, and finally
 * raises ElementExported. Group indent cells and a colspan on group header cells keep every row at
 * the same width.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    internal class GridViewHtmlExportWriter : GridViewExportWriter
    {
        public GridViewHtmlExportWriter(Stream stream, Encoding encoding)
            : base(stream, encoding)
        {
        }

        /// <summary>
        /// Renders the group header row.
        /// </summary>
        /// <param name="group">The group.</param>
        protected override void RenderGroupHeaderRow(QueryableCollectionViewGroup group)
        {
            string groupValue = string.Empty;

            // Group levels are 1-based, so level 1 uses descriptor 0; a level with no descriptor
            // gives null, neither branch below matches, and the header text stays empty.
            var groupDescritor = this.Source.GroupDescriptors.ElementAtOrDefault(group.Level - 1);

            var columnDescriptor = groupDescritor as ColumnGroupDescriptor;
            if (columnDescriptor != null)
            {
                object value = group.Key;

                // For a combo box column the group key is replaced by the value GetConvertedValue
                // returns for the first item in the group; an empty group keeps the raw key.
                var comboColumn = columnDescriptor.Column as GridViewComboBoxColumn;
                if (comboColumn != null)
                {
                    var item = group.Items.FirstOrDefault();
                    if (item != null)
                    {
                        value = comboColumn.GetConvertedValue(item);
                    }
                }

                // The format string goes through PrepareStringFormat before the group value is
                // passed to string.Format as the single argument.
                groupValue = string.Format(
                   BindingToExpressionHelper.PrepareStringFormat(columnDescriptor.EffectiveGroupHeaderFormatString), value);
            }
            else
            {
                var dataDescriptor = groupDescritor as GroupDescriptor;
                if (dataDescriptor != null)
                {
                    // When no column's EffectiveGroupMemberPath matches the descriptor's Member,
                    // the header text is empty.
                    var column = this.GetColumnByGroupDescriptor(dataDescriptor);
                    groupValue = column != null ?
                        string.Format(BindingToExpressionHelper.PrepareStringFormat(column.EffectiveGroupHeaderFormatString), group.Key)
                        : string.Empty;
                }
            }

            GridViewElementExportingEventArgs args =
                new GridViewElementExportingEventArgs(ExportElement.GroupHeaderRow, this.Options.Format, group, group);

            // A null result means a handler cancelled the row, so nothing is written for it and no
            // ElementExported event is raised.
            ExportData data = this.RaiseExportingEventAndGetData(args);
            if (data == null)
            {
                return;
            }

            this.RenderBeginTagWithAttributes(args.Element, data);

            // One indent cell per level, so each nested group header is shifted one cell to the
            // right.
            this.RenderIndentCells(group.Level);

            // The colspan fills the rest of the row; with 5 columns and 2 group descriptors, a
            // level-1 header has 1 indent cell and colspan 5 + 2 - 1 = 6, which matches a data
            // row's 2 indent cells plus 5 data cells.
            GridViewElementExportingEventArgs innerArgs =
                new GridViewElementExportingEventArgs(ExportElement.GroupHeaderCell, this.Options.Format, groupValue, group);

            (innerArgs.VisualParameters as GridViewHtmlVisualExportParameters).Attributes.Add(
                "colspan",
                (this.Columns.Count + this.Source.GroupDescriptors.Count - group.Level).ToString());

            ExportData innerData = this.RaiseExportingEventAndGetData(innerArgs);
            if (innerData != null)
            {
                // Formatting through "{0}" turns a null value into an empty string.
                string value = string.Format("{0}", innerData.Value);
                if (innerData.ShouldEncodeValue)
                {
                    value = this.GetEscapedString(value, this.Options.Format);
                }

                this.RenderBeginTagWithAttributes(innerArgs.Element, innerData);

                this.Write(value);

                this.Source.OnElementExported(new GridViewElementExportedEventArgs(ExportElement.GroupHeaderCell, this.Options.Format, group, this));
            }

            this.RenderEndTag(innerArgs.Element);

            this.RenderEndTag(args.Element);

            this.Source.OnElementExported(new GridViewElementExportedEventArgs(ExportElement.GroupHeaderRow, this.Options.Format, group, this));
        }

        /// <summary>
        /// Returns the first column whose effective group member path equals the descriptor's
        /// Member, or null when there is no match or the descriptor is null.
        /// </summary>
        private GridViewColumn GetColumnByGroupDescriptor(GroupDescriptor groupDescriptor)
        {
            if (groupDescriptor != null)
            {
                return this.Columns.OfType<GridViewColumn>().Where(c => c.EffectiveGroupMemberPath == groupDescriptor.Member)
                    .FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Renders the data cells.
        /// </summary>
        /// <param name="item">The item.</param>
        protected override void RenderDataCells(object item)
        {
            // Each column raises its own Cell event, with the column as context and the content
            // the column returns for the item as the value.
            foreach (IExportableColumn column in this.Columns)
            {
                GridViewElementExportingEventArgs args =
                    new GridViewElementExportingEventArgs(ExportElement.Cell, this.Options.Format, column.GetCellContent(item), column);

                ExportData data = this.RaiseExportingEventAndGetData(args);
                if (data != null)
                {
                    // IConvertible values are formatted with the export culture, so 1234.5 becomes
                    // "1234,5" under de-DE; other values use their own ToString.
                    string rawValue = string.Format(
                        "{0}",
                        data.Value is IConvertible ? ((IConvertible)data.Value).ToString(this.Options.ActualCulture)
                        : data.Value);

                    string value = data.ShouldEncodeValue
                        ? this.GetEscapedString(rawValue, this.Options.Format) : rawValue;

                    this.RenderBeginTagWithAttributes(args.Element, data);
                    this.Write("{0}", value);
                    this.RenderEndTag(args.Element);

                    this.Source.OnElementExported(new GridViewElementExportedEventArgs(ExportElement.Cell, this.Options.Format, column, this));
                }
            }
        }

        /// <summary>
        /// The caller has already raised the row's exporting event and passes its data in; the row
        /// gets as many indent cells as there are group descriptors so data cells line up under the
        /// deepest group header.
        /// </summary>
        protected override void RenderDataRow(object item, GridViewElementExportingEventArgs args, ExportData data)
        {
            this.RenderBeginTagWithAttributes(args.Element, data);

            this.RenderIndentCells(this.Source.GroupDescriptors.Count);

            this.RenderDataCells(item);

            this.RenderEndTag(args.Element);

            this.Source.OnElementExported(new GridViewElementExportedEventArgs(ExportElement.Row, this.Options.Format, item, this));
        }

        protected override void RenderTableBegin()
        {
            // The default border and border-collapse are added before the event is raised, so a
            // handler can see and replace them.
            var args = new GridViewElementExportingEventArgs(ExportElement.Table, this.Options.Format, null, this);
            (args.VisualParameters as GridViewHtmlVisualExportParameters).Attributes.Add("border", "1");
            (args.VisualParameters as GridViewHtmlVisualExportParameters).Styles.Add("border-collapse", "collapse");
            var data = this.RaiseExportingEventAndGetData(args);
            if (data != null)
            {
                this.RenderBeginTagWithAttributes(args.Element, data);
            }
        }

        protected override void RenderTableEnd()
        {
            this.RenderEndTag(ExportElement.Table);

            this.Source.OnElementExported(new GridViewElementExportedEventArgs(ExportElement.Table, this.Options.Format, null, this));
        }

        /// <summary>
        /// Each indent cell raises its own GroupIndentCell event with a null value and context and
        /// a default width of 20; a cancelled indent cell is left out and raises no ElementExported
        /// event.
        /// </summary>
        protected virtual void RenderIndentCells(int count)
        {
            for (int i = 0; i < count; i++)
            {
                var args =
                    new GridViewElementExportingEventArgs(ExportElement.GroupIndentCell, this.Options.Format, null, null);

                (args.VisualParameters as GridViewHtmlVisualExportParameters).Attributes.Add("width", "20");

                ExportData data = this.RaiseExportingEventAndGetData(args);
                if (data != null)
                {
                    this.RenderBeginTagWithAttributes(args.Element, data);
                    this.RenderEndTag(args.Element);
                }
            }
        }

        /// <summary>
        /// Returns false when a handler cancels the row, in which case nothing at all is written;
        /// on success the tr is opened and indent cells follow.
        /// </summary>
        protected override bool RenderRowBegin(ExportElement element, object context)
        {
            var args = new GridViewElementExportingEventArgs(element, this.Options.Format, null, context);
            ExportData data = this.RaiseExportingEventAndGetData(args);
            if (data != null)
            {
                this.RenderBeginTagWithAttributes(args.Element, data);

                this.RenderIndentCells(this.Source.GroupDescriptors.Count);
                return true;
            }

            return false;
        }

        protected override void RenderHeaderOrFooterCells(ExportElement element, object context)
        {
            foreach (IExportableColumn column in this.Columns)
            {
                // The column's content for this element kind is used, falling back to the context
                // when the column gives null.
                object value = column.GetCellContent(element) ?? context;
                GridViewElementExportingEventArgs args =
                    new GridViewElementExportingEventArgs(element, this.Options.Format,
                    value, column);

                ExportData data = this.RaiseExportingEventAndGetData(args);
                if (data != null)
                {
                    // Runs before data.Value is formatted, so anything it sets on data is what
                    // gets written.
                    GetAggregateResults(element, context, column, data);

                    string rawValue = string.Format("{0}", data.Value);
                    string resultValue = data.ShouldEncodeValue ? this.GetEscapedString(rawValue, this.Options.Format) : rawValue;

                    this.RenderBeginTagWithAttributes(args.Element, data);
                    this.Write(resultValue);

                    this.RenderEndTag(args.Element);

                    this.Source.OnElementExported(new GridViewElementExportedEventArgs(element, this.Options.Format, column, this));
                }
            }
        }

        /// <summary>
        /// The returned data carries the handler's final value, the encode flag and preformatted
        /// style and attribute text; null means the element was cancelled. The cast assumes the
        /// export format is HTML. A handler must not also add a Styles key that a set property maps
        /// to here, because Dictionary.Add throws on a duplicate key.
        /// </summary>
        protected override ExportData RaiseExportingEventAndGetData(GridViewElementExportingEventArgs args)
        {
            ExportData data = new ExportData();

            this.Source.OnElementExporting(args);

            if (args.Cancel)
            {
                return null;
            }

            GridViewHtmlVisualExportParameters parameters = args.VisualParameters as GridViewHtmlVisualExportParameters;

            if (parameters.Background != null)
            {
                // Color.ToString gives "#AARRGGBB"; removing the two alpha digits turns
                // "#FF336699" into the CSS colour "#336699".
                parameters.Styles.Add("background", parameters.Background.ToString().Remove(1, 2));
            }

            if (parameters.Foreground != null)
            {
                parameters.Styles.Add("color", parameters.Foreground.ToString().Remove(1, 2));
            }

            if (parameters.FontFamily != null)
            {
                parameters.Styles.Add("font-family", string.Format(CultureInfo.InvariantCulture, "{0}", parameters.FontFamily));
            }

            if (parameters.FontSize != null)
            {
                parameters.Styles.Add("font-size", string.Format(CultureInfo.InvariantCulture, "{0}", parameters.FontSize));
            }

            if (parameters.FontWeight != null)
            {
                parameters.Styles.Add("font-weight", string.Format(CultureInfo.InvariantCulture, "{0}", parameters.FontWeight));
            }

            if (parameters.Height != null)
            {
                parameters.Styles.Add("height", string.Format(CultureInfo.InvariantCulture, "{0}", parameters.Height));
            }

            if (parameters.Width != null)
            {
                parameters.Styles.Add("width", string.Format(CultureInfo.InvariantCulture, "{0}", parameters.Width));
            }

            if (parameters.TextAlignment != null)
            {
                // The enum name is lowercased, so Left becomes "left" and Justify becomes
                // "justify".
                parameters.Styles.Add("text-align", parameters.TextAlignment.ToString().ToLower(CultureInfo.InvariantCulture));
            }

            if (parameters.VerticalAlignment != null)
            {
                string align = string.Empty;
                // CSS vertical-align has no center or stretch, so both map to "middle"; Top and
                // Bottom become "top" and "bottom".
                if (parameters.VerticalAlignment == VerticalAlignment.Center || parameters.VerticalAlignment == VerticalAlignment.Stretch)
                {
                    align = "middle";
                }
                else
                {
                    align = parameters.VerticalAlignment.ToString().ToLower(CultureInfo.InvariantCulture);
                }

                parameters.Styles.Add("vertical-align", align);
            }

            if (parameters.Styles.Any())
            {
                // Gives text with a leading space, for example `
                // style="border-collapse:collapse"`, that can be appended straight after the tag
                // name.
                data.Style = string.Format(
                    " style=\"{0}\"", string.Join(";", parameters.Styles.Select(s => string.Format("{0}:{1}", s.Key, s.Value)).ToArray()));
            }

            if (parameters.Attributes.Any())
            {
                // Each pair already starts with a space, for example ` width="20"`, so the tag
                // text needs no separator of its own.
                data.Attributes = string.Join(" ", parameters.Attributes.Select(s => string.Format(" {0}=\"{1}\"", s.Key, s.Value)).ToArray());
            }

            // Value and the encode flag are read after the event, so a handler's changes are what
            // get written.
            data.Value = args.Value;
            data.ShouldEncodeValue = args.ShouldEncodeValue;

            return data;
        }

        /// <summary>
        /// Picks the tag from the element kind and appends the attribute and style text. A cell
        /// stays on the same line so its value follows the opening tag directly, while table and
        /// row tags end with a line break.
        /// </summary>
        private void RenderBeginTagWithAttributes(ExportElement element, ExportData data)
        {
            this.Write("<");

            if (element == ExportElement.Table)
            {
                this.Write("table");
            }
            else if (IsRow(element))
            {
                this.Write("tr");
            }
            else if (IsCell(element))
            {
                this.Write("td");
            }

            this.Write(data.Attributes);
            this.Write(data.Style);

            if (IsCell(element))
            {
                this.Write(">");
            }
            else
            {
                this.WriteLine(">");
            }
        }

        /// <summary>
        /// The ampersand is replaced first so the entities added afterwards are not escaped again;
        /// "a&lt;b&amp;c" becomes "a&amp;lt;b&amp;amp;c".
        /// </summary>
        protected override string GetEscapedString(string source, ExportFormat format)
        {
            return source.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// Writes one td per exportable cell in the given header row, with a colspan taken from the
        /// cell's ExportedElementColumnSpan and a null context.
        /// </summary>
        protected override void RenderMergedHeaderCells(CommonHeaderPresenter commonHeaderPresenter, int rowIndex)
        {
            var cells = commonHeaderPresenter.GetExportableCellsAtRow(rowIndex);

            foreach (var cell in cells)
            {
                var columnSpan = cell.ExportedElementColumnSpan;
                var args =
                    new GridViewElementExportingEventArgs(ExportElement.CommonColumnHeader, this.Options.Format, cell.Content, null);
                (args.VisualParameters as GridViewHtmlVisualExportParameters).Attributes.Add("colspan", columnSpan.ToString());

                ExportData data = this.RaiseExportingEventAndGetData(args);
                if (data != null)
                {
                    string value = string.Format("{0}", data.Value);
                    string resultValue = data.ShouldEncodeValue ? this.GetEscapedString(value, this.Options.Format) : value;

                    this.RenderBeginTagWithAttributes(args.Element, data);
                    this.Write(resultValue);
                    this.RenderEndTag(args.Element);

                    this.Source.OnElementExported(new GridViewElementExportedEventArgs(ExportElement.CommonColumnHeader, this.Options.Format, null, this));
                }
            }
        }

        /// <summary>
        /// Mirrors RenderBeginTagWithAttributes: cells close on the same line, while table and row
        /// closing tags end the line.
        /// </summary>
        protected override void RenderEndTag(ExportElement element)
        {
            this.Write("</");

            if (element == ExportElement.Table)
            {
                string table = "table";
                this.Write(table);
            }
            else if (IsRow(element))
            {
                string tr = "tr";
                this.Write(tr);
            }
            else if (IsCell(element))
            {
                string td = "td";
                this.Write(td);
            }

            if (IsCell(element))
            {
                this.Write(">");
            }
            else
            {
                this.WriteLine(">");
            }
        }
    }
}
