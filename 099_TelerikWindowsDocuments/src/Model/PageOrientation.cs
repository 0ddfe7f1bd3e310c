namespace Telerik.Windows.Documents.Model
{
    public enum PageOrientation
    {
        Portrait,
        Landscape,
        ReversePortrait,
        ReverseLandscape
    }
}
