/*
 * A source control project identified by name and integer Id.
 */
namespace ArtOfTest.Common.SourceControl.Build.Client
{
    public interface ISourceProject
    {
        string Name { get; }
        int Id { get; }
    }
}
