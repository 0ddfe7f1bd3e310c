namespace Telerik.Windows.Documents.Model.Merging
{
    public enum ConflictingStylesResolutionMode
    {
        UseTargetStyle,
        RenameSourceStyle
    }
}
