/*
 * Builds a spreadsheet workbook from a RadDataGrid and writes it to a stream in one of the
 * ExportFormat formats. CreateWorkbook stores the grid, options, resolved columns and target
 * worksheet in static fields, and the helpers read them from there. It then writes an optional
 * header row, then either group blocks or flat data rows, then an optional footer row. Each row
 * and cell raises an exporting event whose handler can cancel it, replace its value or supply a
 * style, and an exported event follows once it is written. The fields hold one export at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Telerik.Data.Core;
using Telerik.Windows.Documents.Extensibility;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace SynoNia.Xaml.Controls.Grid.Еxport
{
    class ExportHelper
    {
        /// <summary>
        /// Target format; only Xlsx and Xls get row outline grouping, and Csv changes how group
        /// header cells are merged.
        /// </summary>
        static ExportFormat exportFormat;
        static RadDataGrid dataGrid;
        /// <summary>
        /// Columns in export order; column i of this list lands at worksheet column
        /// numberOfGroupDescriptors + i in header, data, footer and group footer rows.
        /// </summary>
        static IList<IExportableColumn> columns;
        static Worksheet worksheet;
        static DataGridExportOptions options;
        /// <summary>
        /// Number of leading worksheet columns kept for group indentation: the grid's group
        /// descriptor count when ShowGroupRows is on, otherwise 0. Example: two descriptors and
        /// three columns make the last used column index 2 + 3 - 1 = 4.
        /// </summary>
        static int numberOfGroupDescriptors;
        /// <summary>
        /// Culture replaced by SetCulture; null when no swap happened, which makes RestoreCulture
        /// do nothing.
        /// </summary>
        static CultureInfo cultureToRestore;
        /// <summary>
        /// Fonts provider that was in place before a PDF export, put back after Export.
        /// </summary>
        static FontsProviderBase fontsProviderToRestore;
        /// <summary>
        /// Optional progress sink; when null, progress is computed but not reported.
        /// </summary>
        static BackgroundWorker worker;

        /// <summary>
        /// All members are static, so no instance is created.
        /// </summary>
        ExportHelper()
        {
        }

        /// <summary>
        /// Returns the workbook even when the grid-level exporting event is cancelled or no columns
        /// are exportable; in that case it holds a single empty worksheet.
        /// </summary>
        public static Workbook CreateWorkbook(RadDataGrid grid, ExportFormat format, DataGridExportOptions exportOptions, DataGridAsyncExportArgs asyncArgs = null, BackgroundWorker backgroundWorker = null)
        {
            // Async callers pass precomputed columns and data context in asyncArgs, so the grid's
            // own DataContext and Columns are not read for them.
            bool isAsync = asyncArgs != null;
            dataGrid = grid;
            // Must run before SetCulture, which reads the options field set here; throws
            // ArgumentException for a null grid.
            InitializeRequiredProperties(dataGrid, exportOptions);
            exportFormat = format;
            worker = backgroundWorker;
            SetCulture();

            var workbook = new Workbook();
            worksheet = workbook.Worksheets.Add();
            // History is disabled and layout suspended so the many single-cell writes are not
            // recorded for undo or laid out one by one.
            workbook.History.IsEnabled = false;
            workbook.SuspendLayoutUpdate();
            var exportingEventData = new ExportingTransferData
            {
                Element = ExportElement.Grid,
                DataContext = isAsync ? asyncArgs.DataContext : dataGrid.DataContext,
                Workbook = workbook
            };
            // Raised before columns are resolved; the handler receives the workbook and can cancel
            // the whole export.
            var exportingArgs = RaiseExportingEvent(dataGrid, exportingEventData);
            columns = isAsync ? asyncArgs.ExportableColumns : GetExportableColumns(dataGrid, options);

            if (!exportingArgs.Cancel && columns.Count > 0)
            {
                // Next free worksheet row; row 0 holds the header when ShowColumnHeaders is set,
                // so data then starts at row 1.
                var rowIndex = 0;
                if (options.ShowColumnHeaders)
                {
                    AddHeaderRow(rowIndex);
                    rowIndex += 1;
                }

                var dataView = dataGrid.GetDataView();
                // Group blocks are written only when the grid is grouped and ShowGroupRows is on;
                // otherwise the grouping is flattened away and data rows start at column 0.
                if (dataGrid.GroupDescriptors.Count > 0 && options.ShowGroupRows)
                {
                    AddGroupRows(dataView, rowIndex, options);
                }
                else
                {
                    // options.Items, when given, replaces the view's items; otherwise nested
                    // groups are flattened into their data items in view order.
                    AddDataRows((options.Items ?? GetItemsRecursively(dataView.Items)), rowIndex, 0);
                }

                if (options.ShowColumnFooters)
                {
                    AddFooterRow(dataView);
                }

                if (options.AutoFitColumnsWidth)
                {
                    // Runs after the footer so widths account for every written cell.
                    worksheet.Columns[worksheet.UsedCellRange].AutoFitWidth();
                }

                workbook.ResumeLayoutUpdate();
                RaiseExportedEvent(dataGrid, exportingEventData);
            }

            // Culture restore and field clearing also run on the cancelled path.
            RestoreCulture();
            ClearFields();
            return workbook;
        }

        /// <summary>
        /// Order matters: the PDF fonts provider is swapped in only around Export, after the
        /// workbook is built, and restored right after.
        /// </summary>
        internal static void ExportToFormat(RadDataGrid dataGrid, Stream stream, ExportFormat format, DataGridExportOptions options, DataGridAsyncExportArgs asyncArgs = null, BackgroundWorker worker = null)
        {
            Workbook workbook = CreateWorkbook(dataGrid, format, options, asyncArgs, worker);
            UpdateWorkBookPerFormat(workbook, format, options);
            SetFontsProviderIfNecessary(format);
            GetProvider(format).Export(workbook, stream);
            RestoreFontsProviderIfNecessary(format);
        }

        /// <summary>
        /// Creates a new provider on each call; a value not listed returns null.
        /// </summary>
        internal static WorkbookFormatProviderBase GetProvider(ExportFormat format)
        {
            switch (format)
            {
                case ExportFormat.Xlsx:
                    return new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
                case ExportFormat.Xls:
                    return new Telerik.Windows.Documents.Spreadsheet.FormatProviders.Xls.XlsFormatProvider();
                case ExportFormat.Pdf:
                    return new Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf.PdfFormatProvider();
                case ExportFormat.Csv:
                    return new Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Csv.CsvFormatProvider();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Keeps visible DataGridColumn instances that implement IExportableColumn, ordered by
        /// CollectionIndex, then removes ExcludedColumns; Except also drops duplicates. Example:
        /// visible columns at indexes 2, 0, 1 with index 1 excluded export as 0, 2.
        /// </summary>
        internal static IList<IExportableColumn> GetExportableColumns(RadDataGrid dataGrid, DataGridExportOptions options)
        {
            var exclude = options != null ? options.ExcludedColumns.OfType<IExportableColumn>() : Enumerable.Empty<IExportableColumn>().ToList();
            return dataGrid.Columns
                .OfType<DataGridColumn>()
                .Where(c => c.IsVisible)
                .OrderBy(c => c.CollectionIndex)
                .OfType<IExportableColumn>()
                .Except(exclude)
                .ToList();
        }
        
        /// <summary>
        /// Only the spreadsheet formats get A4 paper; PDF and CSV keep whatever page setup the
        /// worksheet has.
        /// </summary>
        internal static void UpdateWorkBookPerFormat(Workbook workbook, ExportFormat format, DataGridExportOptions options)
        {
            if (format == ExportFormat.Xlsx || format == ExportFormat.Xls)
            {
                SetWorkbookPaperType(workbook, PaperTypes.A4);
            }
        }

        internal static void SetWorkbookPaperType(Workbook workbook, PaperTypes paperType)
        {
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                sheet.WorksheetPageSetup.PaperType = paperType;
            }
        }

        /// <summary>
        /// Lazily walks groups depth-first and yields only non-group items, so a tree A{x, B{y}}
        /// yields x then y.
        /// </summary>
        private static IEnumerable GetItemsRecursively(IEnumerable items)
        {
            foreach (var item in items)
            {
                var dataGroup = item as IDataGroup;
                if (dataGroup == null)
                {
                    yield return item;
                    continue;
                }

                foreach (var childItem in GetItemsRecursively(dataGroup.ChildItems))
                {
                    yield return childItem;
                }
            }
        }

        /// <summary>
        /// Replaces the process-wide FixedExtensibilityManager provider with one that reads .ttf
        /// files from the system font folder, saving the old one for
        /// RestoreFontsProviderIfNecessary.
        /// </summary>
        private static void SetFontsProviderIfNecessary(ExportFormat format)
        {
            if (format == ExportFormat.Pdf)
            {
                fontsProviderToRestore = FixedExtensibilityManager.FontsProvider;
                FixedExtensibilityManager.FontsProvider = new FontsProvider();
            }
        }

        private static void RestoreFontsProviderIfNecessary(ExportFormat format)
        {
            if (format == ExportFormat.Pdf)
            {
                FixedExtensibilityManager.FontsProvider = fontsProviderToRestore;
            }
        }

        /// <summary>
        /// Percentage by integer math: item 3 of 4 gives 300 / 4 = 75; an empty list reports 0.
        /// </summary>
        private static void ReportProgress(int itemsCount, int currentIndex)
        {
            var progress = itemsCount > 0 ? (currentIndex * 100) / itemsCount : 0;
            if (worker != null)
            {
                worker.ReportProgress(progress);
            }
        }

        /// <summary>
        /// The header style covers the whole row including the group indent columns, from 0 through
        /// numberOfGroupDescriptors + columns.Count - 1.
        /// </summary>
        private static void AddHeaderRow(int rowIndex)
        {
            ExportElement exportElement = ExportElement.GridHeader;
            var data = new ExportingTransferData
            {
                Element = exportElement
            };
            var exportingArgs = RaiseExportingEvent(dataGrid, data);

            if (!exportingArgs.Cancel)
            {
                var lastCellRowIndex = numberOfGroupDescriptors + columns.Count - 1;
                ApplyCellSelectionStyle(exportingArgs, rowIndex, 0, rowIndex, lastCellRowIndex);
                AddHeaderCells(rowIndex);
                RaiseExportedEvent(dataGrid, data);
            }
        }

        /// <summary>
        /// Header cells are shifted right past the indent columns; with two descriptors the first
        /// header sits in column 2.
        /// </summary>
        private static void AddHeaderCells(int rowIndex)
        {
            var startCellIndex = numberOfGroupDescriptors;
            for (int i = 0; i < columns.Count; i++)
            {
                var column = columns[i];
                // The column supplies its header text when asked with the HeaderCell element
                // instead of a data item.
                var headerCellContent = column.GetCellContent(ExportElement.HeaderCell);
                var exportElement = ExportElement.HeaderCell;
                var exportedEventData = new ExportingTransferData
                {
                    Element = exportElement,
                    Value = headerCellContent,
                };
                var exportingArgs = RaiseCellExportingEvent(dataGrid, exportedEventData, column);
                if (!exportingArgs.Cancel)
                {
                    // A handler-supplied Value takes precedence over the column's header text.
                    exportedEventData = SetWorksheetCellValue(headerCellContent, exportedEventData, exportingArgs, rowIndex, startCellIndex + i);
                    ApplyCellSelectionStyle(exportingArgs, rowIndex, startCellIndex + i);
                    RaiseExportedEvent(dataGrid, exportedEventData);
                }
            }
        }

        /// <summary>
        /// Writes one row per item starting at startRowIndex, with cells starting at
        /// startColumnIndex, which is 0 for flat exports and the group's Level for grouped ones.
        /// </summary>
        private static void AddDataRows(IEnumerable items, int startRowIndex, int startColumnIndex)
        {
            foreach (var dataItem in items)
            {
                ExportElement exportElement = ExportElement.DataRow;
                var exportedEventData = new ExportingTransferData
                {
                    Element = exportElement,
                    Value = dataItem,
                    DataContext = dataItem
                };
                var exportingArgs = RaiseExportingEvent(dataGrid, exportedEventData);

                if (!exportingArgs.Cancel)
                {
                    // Row position comes from the item's index in items, not from how many rows
                    // were written, so a cancelled item leaves its row empty and later items keep
                    // their positions.
                    var rowIndex = startRowIndex + items.IndexOf(dataItem);
                    var lastCellColumnIndex = numberOfGroupDescriptors + columns.Count - 1;
                    // Progress is per list, so in grouped exports it restarts for each leaf group.
                    ReportProgress(items.Count(), (rowIndex - startRowIndex) + 1);
                    ApplyCellSelectionStyle(exportingArgs, rowIndex, 0, rowIndex, lastCellColumnIndex);
                    AddCells(rowIndex, startColumnIndex, dataItem);
                    RaiseExportedEvent(dataGrid, exportedEventData);
                }
            }
        }

        /// <summary>
        /// Each cell raises a cell exporting event carrying its column; a cancelled cell stays
        /// blank while the rest of the row is written.
        /// </summary>
        private static void AddCells(int rowIndex, int startColumnIndex, object dataItem)
        {
            for (int i = 0; i < columns.Count; i++)
            {
                var cellContent = columns[i].GetCellContent(dataItem);
                var columnIndex = startColumnIndex + i;

                var exportElement = ExportElement.Cell;
                var exportedEventData = new ExportingTransferData
                {
                    Element = exportElement,
                    Value = cellContent,
                    DataContext = dataItem
                };
                var exportingArgs = RaiseCellExportingEvent(dataGrid, exportedEventData, columns[i]);
                if (!exportingArgs.Cancel)
                {
                    exportedEventData = SetWorksheetCellValue(cellContent, exportedEventData, exportingArgs, rowIndex, columnIndex);
                    ApplyCellSelectionStyle(exportingArgs, rowIndex, columnIndex);
                    RaiseExportedEvent(dataGrid, exportedEventData);
                }
            }
        }

        /// <summary>
        /// Walks top-level groups, passing the returned next row index into each AddGroupRow call.
        /// A group is skipped when options.Items is set to something other than the view's items
        /// and none of its leaf items appear in it.
        /// </summary>
        private static void AddGroupRows(IDataView dataView, int rowIndex, DataGridExportOptions options)
        {
            var rootGroup = dataView.Items;
            for (int i = 0; i < rootGroup.Count; i++)
            {
                var group = rootGroup[i] as IDataGroup;
                if (options.Items == null || options.Items.Equals(dataView.Items) || HasCoincidenceInNestedGroups(group, options))
                {
                    rowIndex = AddGroupRow(dataView, rowIndex, group, options);
                }
            }
        }

        /// <summary>
        /// Each nested group is descended into until one reports a match. A group whose children
        /// are data items, or that has no children, is tested against options.Items directly.
        /// </summary>
        private static bool HasCoincidenceInNestedGroups(IDataGroup group, DataGridExportOptions options)
        {
            if (group.ChildItems.Count > 0)
            {
                foreach (var item in group.ChildItems)
                {
                    var nestedGroup = item as IDataGroup;
                    if (nestedGroup == null)
                    {
                        // The first non-group child decides: its whole sibling list is checked
                        // against options.Items, and later nested groups are not visited.
                        return options.Items.Any(x => group.ChildItems.Contains(x));
                    }

                    if (HasCoincidenceInNestedGroups(nestedGroup, options))
                    {
                        return true;
                    }
                }
            }
            else
            {
                return options.Items.Any(x => group.ChildItems.Contains(x));
            }

            return false;
        }

        /// <summary>
        /// Writes a group header, then nested groups or data rows, then an optional footer, and
        /// returns the next free row. Example: header at row 1, three data items and a footer give
        /// data rows 2 to 4, footer at 5, rows 2 to 5 outlined, and 6 returned.
        /// </summary>
        private static int AddGroupRow(IDataView dataView, int rowIndex, IDataGroup group, DataGridExportOptions options)
        {
            // Group levels start at 1, so the header begins one column left of the group's
            // content: level 1 has its header at column 0 and its data at column 1.
            var columnIndex = group.Level - 1;
            rowIndex = AddGroupHeaderRow(dataView, group, columnIndex, rowIndex);
            rowIndex += 1;
            columnIndex += 1;

            var startGroupRow = rowIndex;
            // A collapsed group is reduced to its header row when IgnoreCollapsedGroups is set.
            if (!options.IgnoreCollapsedGroups || dataView.GetIsExpanded(group))
            {
                var nestedGroups = group.ChildItems.OfType<IDataGroup>();
                if (nestedGroups.Count() > 0)
                {
                    foreach (var nestedGroup in nestedGroups)
                    {
                        rowIndex = AddGroupRow(dataView, rowIndex, nestedGroup, options);
                    }
                }
                else
                {
                    AddDataRows(group.ChildItems, rowIndex, columnIndex);
                    // Advances by the full child count even when some data rows were cancelled,
                    // matching the index-based placement in AddDataRows.
                    rowIndex += group.ChildItems.Count;
                }

                if (options.ShowGroupFooters)
                {
                    AddGroupFooterRow(dataView, group, rowIndex);
                    rowIndex += 1;
                }

                // Outline grouping spans the rows after the header through the footer; CSV and PDF
                // output gets none.
                if (exportFormat == ExportFormat.Xlsx || exportFormat == ExportFormat.Xls)
                {
                    worksheet.Rows[startGroupRow, rowIndex - 1].Group();
                }
            }

            return rowIndex;
        }

        /// <summary>
        /// Returns rowIndex unchanged; AddGroupRow advances past the header row itself.
        /// </summary>
        private static int AddGroupHeaderRow(IDataView dataView, IDataGroup group, int startColumnIndex, int rowIndex)
        {
            ExportElement exportElement = ExportElement.GroupRowHeader;
            var exportedEventData = new ExportingTransferData
            {
                Element = exportElement,
                DataContext = group
            };
            var exportingArgs = RaiseExportingEvent(dataGrid, exportedEventData);

            if (!exportingArgs.Cancel)
            {
                var lastCellColumnIndex = numberOfGroupDescriptors + columns.Count - 1;
                ApplyCellSelectionStyle(exportingArgs, rowIndex, 0, rowIndex, lastCellColumnIndex);

                // Deeper groups also get an indent cell to the left of their header text.
                if (group.Level > 1)
                {
                    AddGroupIndentCell(group, rowIndex);
                    AddGroupHeaderCells(dataView, group, group.Level - 1, rowIndex);
                }
                else
                {
                    AddGroupHeaderCells(dataView, group, startColumnIndex, rowIndex);
                }

                RaiseExportedEvent(dataGrid, exportedEventData);
            }

            return rowIndex;
        }

        private static void AddGroupIndentCell(IDataGroup group, int rowIndex)
        {
            ExportElement exportElement = ExportElement.GroupRowIndent;
            var exportedEventData = new ExportingTransferData
            {
                Element = exportElement,
                DataContext = group
            };
            var exportingArgs = RaiseExportingEvent(dataGrid, exportedEventData);
            if (!exportingArgs.Cancel)
            {
                var startColumnIndex = 0;
                // Example: a level-3 group styles columns 0 and 1 as indent.
                var endColumnIndex = group.Level - 2;
                ApplyCellSelectionStyle(exportingArgs, rowIndex, startColumnIndex, rowIndex, endColumnIndex);
                RaiseExportedEvent(dataGrid, exportedEventData);
            }
        }

        private static void AddGroupHeaderCells(IDataView dataView, IDataGroup group, int startColumnIndex, int rowIndex)
        {
            // Reads the descriptor count from the grid rather than the field, so this width does
            // not depend on ShowGroupRows.
            var numberOfGroupDescriptors = dataGrid.GroupDescriptors.Count;
            // For non-CSV formats the header text cell is merged from its start column to the last
            // used column; for CSV the range is a single cell.
            var columnIndex = (exportFormat == ExportFormat.Csv) ? startColumnIndex : (numberOfGroupDescriptors + columns.Count) - 1;
            var cs = worksheet.Cells[rowIndex, startColumnIndex, rowIndex, columnIndex];
            cs.Merge();

            var groupHeaderContent = GetGroupHeaderContent(dataView, group);
            ExportElement exportElement = ExportElement.GroupRowCell;
            var exportedEventData = new ExportingTransferData
            {
                Element = exportElement,
                Value = groupHeaderContent,
                DataContext = group
            };

            var exportingArgs = RaiseExportingEvent(dataGrid, exportedEventData);
            if (!exportingArgs.Cancel)
            {
                // Handler Value wins over the key text; the result is always written as text and
                // left aligned.
                var result = GetContent(exportingArgs.Value, groupHeaderContent).ToString();
                cs.SetValue(CellValueFactory.ToTextCellValue(result));
                cs.SetHorizontalAlignment(RadHorizontalAlignment.Left);
                exportedEventData.Value = result;
                // Style is applied to the whole row from column 0, even though the merged text may
                // start further right.
                ApplyCellSelectionStyle(exportingArgs, rowIndex, 0, rowIndex, numberOfGroupDescriptors + columns.Count - 1);
                RaiseExportedEvent(dataGrid, exportedEventData);
            }
        }

        /// <summary>
        /// DataContext is the group's Aggregates when it is a DataGroup and null otherwise.
        /// </summary>
        private static void AddGroupFooterRow(IDataView dataView, IDataGroup group, int rowIndex)
        {
            ExportElement exportElement = ExportElement.GroupRowFooter;
            var exportedEventData = new ExportingTransferData
            {
                Element = exportElement,
                DataContext = (group as DataGroup)?.Aggregates
            };
            var exportingArgs = RaiseExportingEvent(dataGrid, exportedEventData);

            if (!exportingArgs.Cancel)
            {
                var lastCellRowIndex = numberOfGroupDescriptors + columns.Count - 1;
                ApplyCellSelectionStyle(exportingArgs, rowIndex, 0, rowIndex, lastCellRowIndex);
                AddGroupFooterCells(dataView, group, numberOfGroupDescriptors, rowIndex);
                RaiseExportedEvent(dataGrid, exportedEventData);
            }
        }

        /// <summary>
        /// Footer cells have no value of their own: a cell is written only when a handler supplies
        /// Value, otherwise it stays blank.
        /// </summary>
        private static void AddGroupFooterCells(IDataView dataView, IDataGroup group, int startColumnIndex, int rowIndex)
        {
            foreach (var column in columns)
            {
                var exportElement = ExportElement.GroupFooterCell;
                var exportedEventData = new ExportingTransferData
                {
                    Element = exportElement,
                    DataContext = group
                };
                var exportingArgs = RaiseCellExportingEvent(dataGrid, exportedEventData, column);

                if (!exportingArgs.Cancel && exportingArgs.Value != null)
                {
                    // Position is the column's index in the list, offset by startColumnIndex,
                    // which the caller passes as numberOfGroupDescriptors.
                    int currentIndex = columns.IndexOf(column);
                    exportedEventData = SetWorksheetCellValue(exportingArgs.Value, exportedEventData, exportingArgs, rowIndex, startColumnIndex + currentIndex);
                    ApplyCellSelectionStyle(exportingArgs, rowIndex, startColumnIndex + currentIndex);
                    RaiseExportedEvent(dataGrid, exportedEventData);
                }
            }
        }

        /// <summary>
        /// Placed at the row equal to the used range's row count: with data in rows 0 to 5, the
        /// used range spans six rows and the footer goes to row 6.
        /// </summary>
        private static void AddFooterRow(IDataView dataView)
        {
            ExportElement exportElement = ExportElement.GridFooter;
            var exportedEventData = new ExportingTransferData
            {
                Element = exportElement
            };
            var exportingArgs = RaiseExportingEvent(dataGrid, exportedEventData);

            if (!exportingArgs.Cancel)
            {
                var rowIndex = worksheet.UsedCellRange.RowCount;
                var lastCellColumnIndex = columns.Count - 1;
                ApplyCellSelectionStyle(exportingArgs, rowIndex, 0, rowIndex, lastCellColumnIndex);
                AddFooterCells(dataView, rowIndex);
                RaiseExportedEvent(dataGrid, exportedEventData);
            }
        }

        /// <summary>
        /// Like group footers, grid footer cells are written only when a handler supplies a value;
        /// DataContext is the whole data view.
        /// </summary>
        private static void AddFooterCells(IDataView dataView, int rowsCount)
        {
            for (int i = 0; i < columns.Count; i++)
            {
                ExportElement exportElement = ExportElement.FooterCell;
                var exportedEventData = new ExportingTransferData
                {
                    Element = exportElement,
                    DataContext = dataView
                };
                var exportingArgs = RaiseCellExportingEvent(dataGrid, exportedEventData, columns[i]);
                if (!exportingArgs.Cancel && exportingArgs.Value != null)
                {
                    exportedEventData = SetWorksheetCellValue(exportingArgs.Value, exportedEventData, exportingArgs, rowsCount, numberOfGroupDescriptors + i);
                    ApplyCellSelectionStyle(exportingArgs, rowsCount, numberOfGroupDescriptors + i);
                    RaiseExportedEvent(dataGrid, exportedEventData);
                }
            }
        }

        /// <summary>
        /// Handler-supplied value first, then the computed content, else null.
        /// </summary>
        private static Object GetContent(Object value, Object cellContent)
        {
            if (value != null)
            {
                return value;
            }

            if (cellContent != null)
            {
                return cellContent;
            }

            return null;
        }

        /// <summary>
        /// Key text padded on the right to at least 15 characters: key "Red" becomes "Red" followed
        /// by 12 spaces, and a null key gives 15 spaces; longer keys are kept whole.
        /// </summary>
        private static string GetGroupHeaderContent(IDataView dataView, IDataGroup group)
        {
            string groupItemHeader = group.Key != null ? group.Key.ToString() : string.Empty;
            var headerText = new StringBuilder();
            headerText.AppendFormat("{0, -15:0}", groupItemHeader);
            return headerText.ToString();
        }

        /// <summary>
        /// Without options a default set is built with auto-fit widths, column headers and the
        /// view's items; other settings keep their default values.
        /// </summary>
        private static void InitializeRequiredProperties(RadDataGrid dataGrid, DataGridExportOptions exportOptions)
        {
            if (dataGrid == null)
            {
                throw new ArgumentException("Please provide RadDataGrid for exporting!");
            }

            var dataView = dataGrid.GetDataView();
            if (exportOptions == null)
            {
                options = new DataGridExportOptions()
                {
                    AutoFitColumnsWidth = true,
                    Items = dataView.Items,
                    ShowColumnHeaders = true
                };
            }
            else
            {
                options = exportOptions;
            }

            numberOfGroupDescriptors = options.ShowGroupRows ? dataGrid.GroupDescriptors.Count : 0;
        }

        /// <summary>
        /// Writes the chosen value only when it converts to a cell value; the event data carries
        /// the chosen value, possibly null, on to the exported event.
        /// </summary>
        private static ExportingTransferData SetWorksheetCellValue(object cellContent, ExportingTransferData data, DataGridElementExportingEventArgs exportingArgs, int rowIndex, int columnIndex)
        {
            var resultValue = GetContent(exportingArgs.Value, cellContent);
            if (resultValue != null)
            {
                var type = resultValue.GetType();
                ICellValue cellValue = GetICellValue(resultValue, type);
                if (cellValue != null)
                {
                    worksheet.Cells[rowIndex, columnIndex].SetValue(cellValue);
                }
            }

            data.Value = resultValue;
            return data;
        }

        /// <summary>
        /// Maps a .NET type to a typed cell value: char and unmatched types become text, numeric
        /// types become a double, and bool and DateTime are kept as they are. Example: int 42
        /// becomes the number 42, a Guid becomes its ToString text.
        /// </summary>
        private static ICellValue GetICellValue(object content, Type type)
        {
            ICellValue cellValue = null;
            if (type == typeof(char))
            {
                cellValue = GetStringValue(content, cellValue);
            }
            else if (type.IsNumericType())
            {
                cellValue = CellValueFactory.ToCellValue(Convert.ToDouble(content));
            }
            else if (type == typeof(bool))
            {
                cellValue = CellValueFactory.ToCellValue((bool)content);
            }
            else if (type == typeof(DateTime))
            {
                cellValue = CellValueFactory.ToCellValue((DateTime)content);
            }
            else
            {
                cellValue = GetStringValue(content, cellValue);
            }

            return cellValue;
        }

        /// <summary>
        /// Empty text returns the passed-in value, null from both callers, so the cell is left
        /// unset rather than holding an empty string.
        /// </summary>
        private static ICellValue GetStringValue(object content, ICellValue cellValue)
        {
            var contentText = content.ToString();
            if (!string.IsNullOrEmpty(contentText))
            {
                cellValue = CellValueFactory.ToTextCellValue(contentText);
            }

            return cellValue;
        }

        /// <summary>
        /// Callers read the handler's changes to Cancel, Value and VisualParameters.Style back from
        /// the returned args.
        /// </summary>
        private static DataGridElementExportingEventArgs RaiseExportingEvent(RadDataGrid dataGrid, ExportingTransferData data)
        {
            var args = new DataGridElementExportingEventArgs(data.Element, data.Value, data.DataContext, new DataGridVisualExportParameters() { Style = data.Style });
            args.Workbook = data.Workbook;
            var eventArgs = args;
            dataGrid.OnElementExporting(eventArgs);
            return eventArgs;
        }

        /// <summary>
        /// The cell variant also carries the column; no workbook is attached.
        /// </summary>
        private static DataGridElementExportingEventArgs RaiseCellExportingEvent(RadDataGrid dataGrid, ExportingTransferData data, IExportableColumn column)
        {
            var cellArgs = new DataGridCellExportingEventArgs(data.Element, data.Value, data.DataContext, column, new DataGridVisualExportParameters() { Style = data.Style });
            dataGrid.OnElementExporting(cellArgs);
            return cellArgs;
        }

        private static void RaiseExportedEvent(RadDataGrid dataGrid, ExportingTransferData data)
        {
            var eventArgs = new DataGridElementExportedEventArgs(data.Element, data.DataContext);
            eventArgs.Workbook = data.Workbook;
            dataGrid.OnElementExported(eventArgs);
        }

        /// <summary>
        /// Swaps only when the option culture's name differs, ignoring case, so cultureToRestore
        /// stays null when nothing changed.
        /// </summary>
        private static void SetCulture()
        {
            if (options != null && options.Culture != null &&
                !string.Equals(Thread.CurrentThread.CurrentCulture.Name, options.Culture.Name, StringComparison.OrdinalIgnoreCase))
            {
                cultureToRestore = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = options.Culture;
            }
        }

        private static void RestoreCulture()
        {
            if (cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = cultureToRestore;
                cultureToRestore = null;
            }
        }

        /// <summary>
        /// Only these references are cleared; the other fields are reassigned at the start of the
        /// next export.
        /// </summary>
        private static void ClearFields()
        {
            dataGrid = null;
            options = null;
            columns = null;
        }

        private static void ApplyCellSelectionStyle(DataGridElementExportingEventArgs exportingArgs, int rowIndex, int columnIndex)
        {
            ApplyCellSelectionStyle(exportingArgs, rowIndex, columnIndex, rowIndex, columnIndex);
        }

        /// <summary>
        /// The style is read back from the handler-modified VisualParameters; a null style leaves
        /// the range untouched.
        /// </summary>
        private static void ApplyCellSelectionStyle(DataGridElementExportingEventArgs exportingArgs, int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex)
        {
            var style = (exportingArgs.VisualParameters as DataGridVisualExportParameters).Style;
            SetCellSelectionStyle(worksheet.Cells[startRowIndex, startColumnIndex, endRowIndex, endColumnIndex], style);
        }

        /// <summary>
        /// Optional style parts are applied only when set; horizontal alignment, underline and
        /// vertical alignment are applied whenever a style exists.
        /// </summary>
        private static void SetCellSelectionStyle(CellSelection cellSelection, CellSelectionStyle style)
        {
            if (style != null)
            {
                if (style.CellBorders != null)
                {
                    cellSelection.SetBorders(style.CellBorders);
                }

                if (style.Fill != null)
                {
                    cellSelection.SetFill(style.Fill);
                }

                if (style.FontFamily != null)
                {
                    cellSelection.SetFontFamily(style.FontFamily);
                }

                if (style.FontSize != null)
                {
                    cellSelection.SetFontSize((double)style.FontSize);
                }

                if (style.ForeColor != null)
                {
                    cellSelection.SetForeColor(style.ForeColor);
                }

                if (style.Format != null)
                {
                    cellSelection.SetFormat(style.Format);
                }

                if (style.Indent != null)
                {
                    cellSelection.SetIndent((int)style.Indent);
                }

                if (style.IsBold != null)
                {
                    cellSelection.SetIsBold((bool)style.IsBold);
                }

                if (style.IsItalic != null)
                {
                    cellSelection.SetIsItalic((bool)style.IsItalic);
                }

                if (style.IsLocked != null)
                {
                    cellSelection.SetIsLocked((bool)style.IsLocked);
                }

                if (style.IsWrapped != null)
                {
                    cellSelection.SetIsWrapped((bool)style.IsWrapped);
                }

                if (style.StyleName != null)
                {
                    cellSelection.SetStyleName(style.StyleName);
                }

                cellSelection.SetHorizontalAlignment(style.HorizontalAlignment);
                cellSelection.SetUnderline(style.Underline);
                cellSelection.SetVerticalAlignment(style.VerticalAlignment);
            }
        }
    }
}
