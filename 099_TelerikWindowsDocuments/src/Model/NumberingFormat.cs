namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// How a field shows a number (the field's general format switch).
    /// </summary>
    public enum NumberingFormat
    {
        Arabic,
        ArabicDash,
        AlphabeticUpper,
        AlphabeticLower,
        RomanUpper,
        RomanLower,
        Hex
    }
}
