/*
 * Read-only package metadata shared by every package of one target framework.
 */
namespace NuspecGenerator.Packages
{
    public interface IMetadata
    {
        string ProjectUrl { get; }
        string LicenseUrl { get; }
        string Author { get; }
        string Owner { get; }
        string FrameworkVersion { get; }
        bool RequireLicenseAcceptance { get; }
    }
}
