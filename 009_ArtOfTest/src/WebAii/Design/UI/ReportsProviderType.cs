/*
 * Where reports come from: a scheduling server or the file system.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    internal enum ReportsProviderType
    {
        SchedulingServerProvider,
        FileSystemProvider
    }
}
