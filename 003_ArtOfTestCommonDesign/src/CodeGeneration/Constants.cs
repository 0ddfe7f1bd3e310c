/*
 * Holds the component name that CodeGenerator's error log entries are tagged with.
 */
namespace ArtOfTest.Common.Design.CodeGeneration
{
    public static class Constants
    {
        public static readonly string ComponentName = "CodeGeneration";
    }
}
