using System;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Options of an export to comma-separated values: the format is always Csv, and rows end
    /// with <see cref="RowDelimiter"/>, or with the platform newline when none is set.
    /// </summary>
    public class GridViewCsvExportOptions : GridViewExportOptions
    {
        public override ExportFormat Format
        {
            get { return ExportFormat.Csv; }
            set { }
        }

        public string RowDelimiter { get; set; }

        internal string EffectiveRowDelimiter
        {
            get { return this.RowDelimiter ?? Environment.NewLine; }
        }
    }
}
