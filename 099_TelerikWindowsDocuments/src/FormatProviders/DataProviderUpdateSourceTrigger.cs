namespace Telerik.Windows.Documents.FormatProviders
{
    public enum DataProviderUpdateSourceTrigger
    {
        PropertyChanged,
        LostFocus
    }
}
