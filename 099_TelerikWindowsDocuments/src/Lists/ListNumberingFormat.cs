namespace Telerik.Windows.Documents.Lists
{
    public enum ListNumberingFormat
    {
        Bullet,
        Decimal,
        LowerLetter,
        LowerRoman,
        UpperLetter,
        UpperRoman
    }
}
