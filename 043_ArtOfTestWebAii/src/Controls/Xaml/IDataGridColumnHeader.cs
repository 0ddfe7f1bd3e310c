namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// A column header of a data grid.
    /// </summary>
    public interface IDataGridColumnHeader : IContentControl
    {
    }
}
