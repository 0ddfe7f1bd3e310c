/*
 * Wraps a version in brackets, so 1.2 gives [1.2], NuGet's exact-version form.
 */
namespace NuspecGenerator
{
    public static class VersionHelpers
    {
        public static string GetExactVersionString(string version)
        {
            return string.Format("[{0}]", version);
        }
    }
}
