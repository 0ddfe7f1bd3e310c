using System.Collections.Generic;
using System.Globalization;
using System.Collections;

namespace SynoNia.Xaml.Controls.Grid.Еxport
{
    /// <summary>
    /// An object which provides means to customize the exported output.
    /// </summary>    
    public class DataGridExportOptions
    {
        /// <summary>
        /// Created lazily on first access, so the getter never returns null.
        /// </summary>
        private IList<DataGridColumn> excludedColumns;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridExportOptions"/> class.
        /// </summary>
        public DataGridExportOptions()
        {
            // Group rows are shown by default; every other flag starts false.
            this.ShowGroupRows = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridExportOptions"/> class.
        /// </summary>
        /// <param name="options">Other options to copy.</param>
        public DataGridExportOptions(DataGridExportOptions options)
        {
            // Copy constructor; throws on a null argument. Items is a shared reference, not a
            // copy, and ExcludedColumns is not copied, so the new instance starts with an empty
            // exclusion list.
            this.Culture = options.Culture;
            this.Items = options.Items;
            this.ShowColumnFooters = options.ShowColumnFooters;
            this.ShowColumnHeaders = options.ShowColumnHeaders;
            this.ShowGroupFooters = options.ShowGroupFooters;
            this.AutoFitColumnsWidth = options.AutoFitColumnsWidth;
            this.IgnoreCollapsedGroups = options.IgnoreCollapsedGroups;
            this.ShowGroupRows = options.ShowGroupRows;
        }

        /// <summary>
        /// Gets or sets the culture which to use while exporting.
        /// </summary>
        public CultureInfo Culture { get; set; }

        /// <summary>
        /// Gets or sets the items which get exported.
        /// </summary>
        public IEnumerable Items { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to export column headers.
        /// </summary>
        public bool ShowColumnHeaders { get; set; }

        /// <summary>
        /// Gets or sets column footers visibility.
        /// </summary>
        public bool ShowColumnFooters { get; set; }

        /// <summary>
        /// Gets or sets group footers visibility.
        /// </summary>
        public bool ShowGroupFooters { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to auto fit the columns width.
        /// </summary>
        public bool AutoFitColumnsWidth { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to ignore collapsed groups.
        /// </summary>
        public bool IgnoreCollapsedGroups { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show group rows.
        /// </summary>
        public bool ShowGroupRows { get; set; }

        /// <summary>
        /// Gets a list filled with columns which are to be excluded from the exported data.
        /// </summary>
        public IList<DataGridColumn> ExcludedColumns
        {
            get
            {
                if (this.excludedColumns == null)
                {
                    this.excludedColumns = new List<DataGridColumn>();
                }

                return this.excludedColumns;
            }
        }

        internal CultureInfo ActualCulture
        {
            get
            {
                if (this.Culture != null)
                {
                    return this.Culture;
                }

                // Falls back to the thread's current culture when none is set; with background
                // export this is read on the worker thread.
                return CultureInfo.CurrentCulture;
            }
        }
    }
}
