namespace Telerik.Windows.Documents.Model
{
    public enum PermissionType
    {
        Everyone
    }
}
