namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Information about the corresponding action that the RadTreeList exporting feature should use.
    /// </summary>
    public enum TreeListExportType
    {
        /// <summary>
        /// Corresponds to the default ability to export to Excel.
        /// </summary>
        Excel = 0,
        /// <summary>
        /// Corresponds to the default ability to export to Word.
        /// </summary>
        Word,
        /// <summary>
        /// Corresponds to the default ability to export to PDF.
        /// </summary>
        Pdf,
    }
}
