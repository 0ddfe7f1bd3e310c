namespace Telerik.Windows.Documents.Model
{
    public enum TabStopLeader
    {
        None,
        Dot,
        Hyphen,
        Underscore,
        MiddleDot
    }
}
