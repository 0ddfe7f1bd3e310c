/*
 * Four-part service version with major, minor, build and revision numbers, each settable.
 */
namespace Telerik.TestStudio.Shared.Communication.Transports
{
    public interface IServiceVersion
    {
        int Build { get; set; }
        int Major { get; set; }
        int Minor { get; set; }
        int Revision { get; set; }
    }
}
