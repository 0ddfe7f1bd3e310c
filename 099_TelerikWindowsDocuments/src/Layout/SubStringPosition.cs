namespace Telerik.Windows.Documents.Layout
{
    public enum SubStringPosition
    {
        None,
        Start,
        FirstCharacter,
        MiddleCharacters,
        LastCharacter
    }
}
