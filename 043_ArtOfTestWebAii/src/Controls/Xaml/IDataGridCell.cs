namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface IDataGridCell: IContentControl
    {
        /// <summary>
        /// Read-only text of the cell, separate from the content it inherits.
        /// </summary>
        string CellText
        {
            get;
        }
    }
}
