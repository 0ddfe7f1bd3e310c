namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// What a protected document still lets its users do. The sources name no member, so none is declared.
    /// </summary>
    public enum DocumentProtectionMode
    {
    }
}
