namespace Telerik.Windows.Documents.Model
{
    public enum ReferenceContentType
    {
        EntireContent,
        OnlyLabelAndNumber,
        OnlyCaption,
        PageNumber,
        RelativePosition
    }
}
