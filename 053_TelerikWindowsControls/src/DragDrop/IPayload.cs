namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The data of a drag: formats and the data in each.
    /// </summary>
    public interface IPayload
    {
        object GetData(string format, bool autoConvert);

        bool GetDataPresent(string format, bool autoConvert);

        string[] GetFormats();
    }
}
