namespace SynoNia.Xaml.Controls.Grid.Еxport
{
    /// <summary>
    /// Specifies the format that will be used when exporting the Grid.
    /// </summary>
    public enum ExportFormat
    {
        /// <summary>
        /// Specifies that the Grid will be exported into the Xlsx format.
        /// </summary>
        Xlsx, 

        /// <summary>
        ///  Specifies that the Grid will be exported into the Xls format.
        /// </summary>
        Xls, 

        /// <summary>
        /// Specifies that the Grid will be exported into the Pdf format.
        /// </summary>
        Pdf,

        /// <summary>
        /// Specifies that the Grid will be exported into the Csv format.
        /// </summary>
        Csv
    }
}
