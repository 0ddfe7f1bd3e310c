/*
 * Thirteen path kinds; RelativeToProjectOnDisk is zero and therefore the default, while the member
 * named Default has value five.
 */
namespace Telerik.TestStudio.Shared.Communication.Transports
{
    public enum PathType
    {
        RelativeToProjectOnDisk,
        AbsoluteOnDisk,
        Guid,
        SourceControlWithLocalResults,
        SourceControlWithCloudResults,
        Default,
        File,
        Cloud,
        Persistent,
        NetworkUNC,
        SchedulingService,
        TfsWorkspaceMappedToNetworkPath,
        SchedulingServerLocalTfsPath,
    }
}
