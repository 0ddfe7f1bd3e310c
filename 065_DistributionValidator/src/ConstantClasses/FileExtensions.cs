/*
 * Defines the executable and library file-extension strings, each including its leading dot.
 */
namespace DistributionValidator.ConstantClasses
{
    public static class FileExtensions
    {
        public const string Exe = ".exe";
        public const string Dll = ".dll";
    }
}
