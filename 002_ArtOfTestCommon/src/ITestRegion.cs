/*
 * Exposes the string identifier of a logical test region.
 */
namespace ArtOfTest.Common
{
    public interface ITestRegion
    {
        string Id { get; }
    }
}
