namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The data of a drag within the application, as a host with partial trust carries it: the payload travels as data
    /// of a data object, in its own format, and its other formats come from its data object provider.
    /// </summary>
    public abstract class PartialTrustPayload : IPayload
    {
        public IDataObjectProvider DataObjectProvider { get; set; }

        public abstract object GetData(string format, bool autoConvert);

        public abstract bool GetDataPresent(string format, bool autoConvert);

        public abstract string[] GetFormats();
    }
}
