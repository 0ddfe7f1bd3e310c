namespace Telerik.Windows.Documents.UI
{
    public enum InputStates
    {
        Standard,
        Ime
    }
}
