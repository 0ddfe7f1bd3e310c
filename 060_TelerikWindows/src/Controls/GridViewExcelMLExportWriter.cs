/*
 * Writes a grid's visible columns and items to the stream as an ExcelML (SpreadsheetML XML)
 * workbook with a single worksheet and a single table. The base Render or RenderAsync drives the
 * calls in order. RenderTableBegin writes the XML prologue, the styles and the opening Table tag.
 * RenderRowBegin and the cell methods then emit the header rows, RenderDataRow emits each item
 * row, and RenderTableEnd closes the table, adds an AutoFilter and closes the workbook. Every row
 * and cell first raises the exporting event, and a cancelled element is skipped. The
 * columnTagsAlreadyRendered flag ensures that Column width tags are written only once, before the
 * first header row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using System.IO;
using System.Globalization;
using System.Windows;

namespace Telerik.Windows.Controls
{
    internal class GridViewExcelMLExportWriter : GridViewExportWriter
    {
        /// <summary>
        /// Becomes true once the Column width tags have been written. Both merged header rows and
        /// the header row pass through RenderRowBegin, so without this flag the tags would repeat
        /// for each of those rows. When headers are not exported, no Column tags are written at
        /// all.
        /// </summary>
        private bool columnTagsAlreadyRendered = false;

        public GridViewExcelMLExportWriter(Stream stream, Encoding encoding)
            : base(stream, encoding)
        {
        }

        protected override string GetEscapedString(string source, ExportFormat format)
        {
            // The ampersand must be replaced first. Otherwise the ampersand inside "&lt;" would
            // itself be escaped again. Example: "a<b&c" becomes "a&lt;b&amp;c". The result is only
            // placed inside Data element text.
            return source.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// Picks the closing tag name from the element kind, using IsRow and IsCell to group the
        /// many row and cell kinds under "Row" and "Cell".
        /// </summary>
        protected override void RenderEndTag(ExportElement element)
        {
            this.Write("</");

            if (element == ExportElement.Table)
            {
                const string worksheet = "Table";
                this.Write(worksheet);
            }
            else if (GridViewExportWriter.IsRow(element))
            {
                const string row = "Row";
                this.Write(row);
            }
            else if (GridViewExportWriter.IsCell(element))
            {
                const string cell = "Cell";
                this.Write(cell);
            }

            // A closing cell tag gets no line break, so all of a row's cells stay on one line.
            // Closing row and table tags end their line.
            if (GridViewExportWriter.IsCell(element))
            {
                this.Write(">");
            }
            else
            {
                this.WriteLine(">");
            }
        }

        /// <summary>
        /// Writes one Cell element per column, in the order of Columns. A column whose exporting
        /// event is cancelled writes nothing. Because every cell carries an explicit ss:Index, the
        /// later cells still land in their own spreadsheet column and are not shifted left.
        /// </summary>
        protected override void RenderDataCells(object item)
        {
            foreach (IExportableColumn column in this.Columns)
            {
                var elementExportingArgs = new GridViewElementExportingEventArgs(ExportElement.Cell, this.Options.Format, column.GetCellContent(item), column);
                var data = this.RaiseExportingEventAndGetData(elementExportingArgs);
                if (data != null)
                {
                    // The text is formatted with Options.ActualCulture, which is the
                    // Options.Culture or else the current culture. This text is used as is for
                    // string-like values. Number values are replaced below by an invariant
                    // rendering.
                    string rawValue = string.Format("{0}", data.Value is System.IConvertible ? ((System.IConvertible)data.Value).ToString(this.Options.ActualCulture) : data.Value);
                    string escapedValue = data.ShouldEncodeValue ? this.GetEscapedString(rawValue, this.Options.Format) : rawValue;
                    // A null value is treated as object, so it falls through to the escaped empty
                    // text and the String type.
                    var initialType = data.Value != null ? data.Value.GetType() : typeof(object);
                    var valueToDisplay = rawValue;
                    string cellType = string.Empty;

                    // Boolean cells hold "1" or "0" rather than culture text such as "True".
                    if (initialType == typeof(bool))
                    {                        
                        if (data.Value != null)
                        {
                            valueToDisplay = ((bool)data.Value) ? "1" : "0";
                        }
                        else
                        {
                            valueToDisplay = "0";
                        }
                    }
                    else if (initialType == typeof(DateTime))
                    {
                        // A DateTime with no DataFormatString is written in a fixed textual layout
                        // and tagged with the GeneralDate style declared in RenderTableBegin. A
                        // column with a format string instead has its type switched to string. The
                        // cell is then typed String and keeps the culture-formatted rawValue.
                        if (string.IsNullOrEmpty(GridViewExcelMLExportWriter.DataFormatStringSafeAccess(column)))
                        {
                            // use yyyy-MM-ddTHH:mm:sss.fff when exporting with "General Date" format.
                            cellType = "ss:StyleID=\"GeneralDate\"";
                            valueToDisplay = data.Value != null ? ((DateTime)data.Value).ToString("yyyy-MM-ddTHH:mm:sss.fff") : string.Empty;
                        }
                        else
                        {
                            initialType = typeof(string);
                        }
                    }
                    else if (initialType.IsNumericType())
                    {
                        // Numbers are rendered with the invariant culture so the decimal separator
                        // is always a dot. Example: 1.5 under a German culture is "1,5" in
                        // rawValue but "1.5" here.
                        IConvertible convertibleValue = data.Value as IConvertible;

                        if (convertibleValue != null)
                        {
                            valueToDisplay = convertibleValue.ToString(CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        // Only values that are not bool, DateTime or numeric get the escaped text.
                        valueToDisplay = escapedValue;
                    }

                    // A DataType set on the visual parameters by an exporting handler overrides
                    // the type inferred from the value. A StyleId overrides the GeneralDate style
                    // chosen above.
                    var excelMlVisualParameters = elementExportingArgs.VisualParameters as GridViewExcelMLVisualExportParameters;

                    string type = excelMlVisualParameters.DataType == null ? GetExcelMLType(initialType) : excelMlVisualParameters.DataType.ToString();
                    // The index is 1-based. Example: the third entry in Columns gives
                    // ss:Index="3".
                    string index = string.Format("ss:Index=\"{0}\"", this.Columns.IndexOf(column) + 1);
                    string renderedData = string.Format("<Data ss:Type=\"{0}\">{1}</Data>", type, valueToDisplay);
                    cellType = excelMlVisualParameters.StyleId != null ? string.Format("ss:StyleID=\"{0}\"", excelMlVisualParameters.StyleId) : cellType;

                    this.Write("<Cell {0} {1}>", index, cellType);
                    this.Write("{0}", renderedData);
                    // The element is Cell, so this writes "</Cell>" with no line break.
                    this.RenderEndTag(elementExportingArgs.Element);

                    var exportElementArgs = new GridViewElementExportedEventArgs(ExportElement.Cell, this.Options.Format, column, this);
                    this.Source.OnElementExported(exportElementArgs);
                }
            }
        }

        /// <summary>
        /// Reads DataFormatString on the column's dispatcher thread. In RenderAsync the data rows
        /// are rendered off the UI thread, where reading the column's property directly is not
        /// possible. Dispatcher.Invoke blocks until the delegate has run, so the captured value is
        /// set before it is returned. The cast assumes that every exported column is a
        /// DependencyObject.
        /// </summary>
        private static string DataFormatStringSafeAccess(IExportableColumn column)
        {
            string dataFormatString = null;

            (column as DependencyObject).Dispatcher.Invoke(() =>
                {
                    dataFormatString = column.DataFormatString;
                });

            return dataFormatString;
        }

        /// <summary>
        /// Builds the opening Row tag from the row's visual parameters. Example: RowHeight 20 and
        /// StyleId "s1" give &lt;Row ss:Height="20" ss:StyleID="s1"&gt;.
        /// </summary>
        protected override void RenderDataRow(object item, GridViewElementExportingEventArgs args, ExportData data)
        {
            var excelMLVisualParams = args.VisualParameters as GridViewExcelMLVisualExportParameters;
            if (excelMLVisualParams != null)
            {
                if (excelMLVisualParams.RowHeight != null)
                {
                    if (excelMLVisualParams.StyleId != null)
                    {
                        this.WriteLine(string.Format("<Row ss:Height=\"{0}\" ss:StyleID=\"{1}\">", excelMLVisualParams.RowHeight.Value, excelMLVisualParams.StyleId));
                    }
                    else
                    {
                        this.WriteLine(string.Format("<Row ss:Height=\"{0}\">", excelMLVisualParams.RowHeight.Value));
                    }
                }
                else if (excelMLVisualParams.StyleId != null)
                {
                    this.WriteLine(string.Format("<Row ss:StyleID=\"{0}\">", excelMLVisualParams.StyleId));
                }
                else
                {
                    this.WriteLine(string.Format("<Row>"));
                }
            }

            this.RenderDataCells(item);
            // args.Element is the row element, so this closes with "</Row>" and a line break. The
            // Exported event for the row follows the closing tag.
            this.RenderEndTag(args.Element);

            var exportedArgs = new GridViewElementExportedEventArgs(ExportElement.Row, this.Options.Format, item, this);
            this.Source.OnElementExported(exportedArgs);
        }

        /// <summary>
        /// The table's exporting event is raised first so handlers can set a StyleId, which is used
        /// for the Table tag at the end of this method. The returned data is not used, so only the
        /// visual parameters matter here.
        /// </summary>
        protected override void RenderTableBegin()
        {
            var args = new GridViewElementExportingEventArgs(ExportElement.Table, this.Options.Format, null, this);
            this.RaiseExportingEventAndGetData(args);

            this.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            this.WriteLine("<?mso-application progid=\"Excel.Sheet\"?>");
            this.WriteLine("<Workbook xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:o=\"urn:schemas-microsoft-com:office:office\" xmlns:x=\"urn:schemas-microsoft-com:office:excel\" xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\">");
            this.WriteLine("<Styles>");

            // Styles come from handlers of the InitializingExcelMLStyles event. They are written
            // before the built-in GeneralDate style inside the same Styles element.
            var stylesArgs = new ExcelMLStylesEventArgs();
            this.Source.OnInitializingExcelMLStyles(stylesArgs);
            this.RenderStyles(stylesArgs.Styles);

            // DateTime cells without a DataFormatString refer to this style ID.
            this.WriteLine("<Style ss:ID=\"GeneralDate\">");
            this.WriteLine("<NumberFormat ss:Format=\"General Date\"/>");
            this.WriteLine("</Style>");

            this.WriteLine("</Styles>");
            this.WriteLine("<Worksheet ss:Name=\"Worksheet1\">");

            var parameters = args.VisualParameters as GridViewExcelMLVisualExportParameters;
            if (parameters.StyleId == null)
            {
                this.WriteLine("<Table>");
            }
            else
            {
                // A single-quoted attribute is valid XML and is equivalent to the double-quoted
                // form used elsewhere.
                this.WriteLine(string.Format("<Table ss:StyleID='{0}'>", parameters.StyleId));
            }
        }

        /// <summary>
        /// The AutoFilter must follow the closed Table inside the Worksheet, so the order here is:
        /// close Table, write AutoFilter, close Worksheet, close Workbook.
        /// </summary>
        protected override void RenderTableEnd()
        {
            this.RenderEndTag(ExportElement.Table);

            if (this.Options.ShowColumnHeaders)
            {
                this.RenderAutoFilterExcelmlTags();
            }

            this.WriteLine("</Worksheet>");
            this.WriteLine("</Workbook>");

            var exportedArgs = new GridViewElementExportedEventArgs(ExportElement.Table, this.Options.Format, null, this);
            this.Source.OnElementExported(exportedArgs);
        }

        /// <summary>
        /// Each style that ParseStyle turns into a non-null value is written on its own line.
        /// Styles it returns null for are dropped. An empty list writes only a blank line.
        /// </summary>
        private void RenderStyles(List<ExcelMLStyle> styles)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var style in styles)
            {
                var parsedStyle = ExcelMLStyle.ParseStyle(style);
                if (parsedStyle != null)
                {
                    sb.Append(parsedStyle.ToString());
                    sb.Append("\n");
                }
            }

            this.WriteLine(sb.ToString());
        }

        /// <summary>
        /// Opens header, footer, group footer and merged header rows. Data rows open their own Row
        /// tag in RenderDataRow. It returns false when the row's exporting event is cancelled, and
        /// callers then skip the row's cells and closing tag. Column tags are emitted just before
        /// the first header-type row, because they must precede all Row elements in the Table.
        /// </summary>
        protected override bool RenderRowBegin(ExportElement element, object context)
        {
            GridViewElementExportingEventArgs previewArgs = new GridViewElementExportingEventArgs(element, this.Options.Format, null, context);
            var data = this.RaiseExportingEventAndGetData(previewArgs);

            if (data != null)
            {
                if(element == ExportElement.CommonColumnHeadersRow || element == ExportElement.HeaderRow)
                {
                    this.RenderExcelmlColumnTags();
                }

                this.WriteLine("<Row>");
                return true;
            }

            return false;
        }

        /// <summary>
        /// colIndex tracks the 0-based start column of each merged header cell. It advances by the
        /// cell's span even when the cell is cancelled, so later cells keep their positions.
        /// Example: spans 2 and 3 give ss:Index="1" ss:MergeAcross="1", then ss:Index="3"
        /// ss:MergeAcross="2".
        /// </summary>
        protected override void RenderMergedHeaderCells(CommonHeaderPresenter commonHeaderPresenter, int rowIndex)
        {
            int colIndex = 0;
            var headerCells = commonHeaderPresenter.GetExportableCellsAtRow(rowIndex);
            foreach (var element in headerCells)
            {
                var colSpan = element.ExportedElementColumnSpan;
                var previewArgs = new GridViewElementExportingEventArgs(ExportElement.CommonColumnHeader, this.Options.Format, element.Content, null);
                var excelMLVisualParams = previewArgs.VisualParameters as GridViewExcelMLVisualExportParameters;
                var data = this.RaiseExportingEventAndGetData(previewArgs);

                if (data != null)
                {
                    string rawValue = string.Format("{0}", data.Value);
                    string escapedValue = data.ShouldEncodeValue ? this.GetEscapedString(rawValue, this.Options.Format) : rawValue;
                    string mergeAcross = string.Format("ss:MergeAcross=\"{0}\"", (colSpan - 1));
                    string colIndex1Based = string.Format("ss:Index=\"{0}\"", colIndex + 1);
                    string renderedData = string.Format("<Data ss:Type=\"String\">{0}</Data>", escapedValue);
                    string cellType = excelMLVisualParams.StyleId != null ? string.Format("ss:StyleID=\"{0}\"", excelMLVisualParams.StyleId) : string.Empty;

                    // The placeholders are out of order on purpose. The attributes come out as
                    // MergeAcross, then the style, then Index. The full cell, including its
                    // closing tag, is written here instead of through RenderEndTag.
                    this.Write("<Cell {0} {3} {1}>{2}</Cell>", mergeAcross, colIndex1Based, renderedData, cellType);
                    var exportedArgs = new GridViewElementExportedEventArgs(ExportElement.CommonColumnHeader, this.Options.Format, null, this);
                    this.Source.OnElementExported(exportedArgs);
                }

                colIndex += element.ExportedElementColumnSpan;
            }
        }

        /// <summary>
        /// Shared by header, footer and group footer cells. The content is the column's content for
        /// this element kind, or else the context, such as the group. For group footers,
        /// GetAggregateResults replaces that value with the joined aggregate text. These cells are
        /// always typed String.
        /// </summary>
        protected override void RenderHeaderOrFooterCells(ExportElement element, object context)
        {
            foreach (IExportableColumn column in this.Columns)
            {
                var elementExportingArgs = new GridViewElementExportingEventArgs(element, this.Options.Format, column.GetCellContent(element) ?? context, column);
                var data = this.RaiseExportingEventAndGetData(elementExportingArgs);
                if (data != null)
                {
                    GridViewExportWriter.GetAggregateResults(element, context, column, data);
                    
                    var excelMlVisualParams = elementExportingArgs.VisualParameters as GridViewExcelMLVisualExportParameters;

                    string rawValue = string.Format("{0}", data.Value);
                    string escapedValue = data.ShouldEncodeValue ? this.GetEscapedString(rawValue, this.Options.Format) : rawValue;
                    string index = string.Format("ss:Index=\"{0}\"", this.Columns.IndexOf(column) + 1);
                    string renderedData = string.Format("<Data ss:Type=\"String\">{0}</Data>", escapedValue);
                    string cellStyle = excelMlVisualParams.StyleId != null ? string.Format("ss:StyleID=\"{0}\"", excelMlVisualParams.StyleId) : string.Empty;

                    this.Write("<Cell {0} {2}>{1}</Cell>", index, renderedData, cellStyle);
                    var exportedArgs = new GridViewElementExportedEventArgs(element, this.Options.Format, column, this);
                    this.Source.OnElementExported(exportedArgs);
                }
            }
        }     

        /// <summary>
        /// Maps a CLR type to an ExcelML data type: numeric to Number, bool to Boolean, DateTime to
        /// DateTime, and anything else, including null, to String.
        /// </summary>
        private static string GetExcelMLType(Type type)
        {
            string exportType = "String";

            if (type != null)
            {
                if (type.IsNumericType())
                {
                    exportType = "Number";
                }
                else if (type == typeof(bool))
                {
                    exportType = "Boolean";
                }
                else if (type == typeof(DateTime))
                {
                    exportType = "DateTime";
                }
            }

            return exportType;
        }

        /// <summary>
        /// The filter sits on the header row, which follows any merged header rows. Example: 2
        /// merged rows and 5 visible bound columns give x:Range="R3C1:R3C5".
        /// </summary>
        private void RenderAutoFilterExcelmlTags()
        {
            int rowIndex = 1;
            if (this.Source.HeaderRow != null && this.Source.HeaderRow.CommonHeaderPresenter != null)
            {
                rowIndex = this.Source.HeaderRow.CommonHeaderPresenter.RowCount + 1;
            }

            this.WriteLine("<AutoFilter x:Range=\"R{0}C1:R{0}C{1}\" xmlns=\"urn:schemas-microsoft-com:office:excel\"></AutoFilter>", rowIndex, this.Source.Columns.OfType<GridViewBoundColumnBase>().Where(c => c.IsVisible).Count());
        }

        /// <summary>
        /// Only bound columns get a Column tag. A positive width is truncated to an int and capped
        /// at 1340, and any other width becomes 100. Example: 250.7 gives ss:Width="250".
        /// </summary>
        private void RenderExcelmlColumnTags()
        {
            if (this.columnTagsAlreadyRendered)
            {
                return;
            }

            foreach (IExportableColumn column in this.Columns)
            {
                if (column is GridViewBoundColumnBase)
                {
                    this.Write("<Column ss:Width=\"{0}\"></Column>", column.ExportedElementWidth > 0 ? Math.Min((int)column.ExportedElementWidth, 1340) : 100);
                }
            }

            this.columnTagsAlreadyRendered = true;
        }
    }
}
