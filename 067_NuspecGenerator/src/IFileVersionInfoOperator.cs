/*
 * Exposes the product name from a file's version information.
 */
namespace NuspecGenerator
{
    public interface IFileVersionInfoOperator
    {
        string ProductName { get;  }
    }
}
