namespace Telerik.Windows.Documents.Model.Styles
{
    public enum RadValueSource
    {
        Default,
        Style,
        Parent,
        Local
    }
}
