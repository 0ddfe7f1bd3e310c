namespace Telerik.Windows.Documents.Model.Merging
{
    public enum InsertLocation
    {
        CurrentLocation,
        EndOfDocument
    }
}
