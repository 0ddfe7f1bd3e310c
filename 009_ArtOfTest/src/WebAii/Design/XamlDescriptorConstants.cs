/*
 * Defines one shared read-only string key, VirtualizingContainerKey, for internal use.
 */
namespace ArtOfTest.WebAii.Design
{
    internal static class XamlDescriptorConstants
    {
        public static readonly string VirtualizingContainerKey = "VirtualizingContainer";
    }
}
