namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The hash a protection password is kept as.
    /// </summary>
    public enum HashingAlgorithm
    {
        SHA1,
    }
}
