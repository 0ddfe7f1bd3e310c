namespace Telerik.Windows.Documents.Model
{
    public enum CalendarTypes
    {
        Lunar,
        SakaEra
    }
}
