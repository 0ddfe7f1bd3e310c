/*
 * Two states; Online is zero and therefore the default value.
 */
namespace Telerik.TestStudio.Shared.Storage
{
    public enum DatabaseStatus
    {
        Online,
        Offline,
    }
}
