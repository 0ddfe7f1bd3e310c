namespace Telerik.Windows.Documents.Proofing
{
    /// <summary>
    /// The words a user adds to the spell checker.
    /// </summary>
    public interface ICustomWordDictionary : IWordDictionary
    {
    }
}
