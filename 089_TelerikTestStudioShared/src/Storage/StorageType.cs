/*
 * Two storage kinds; Local is zero and therefore the default.
 */
namespace Telerik.TestStudio.Shared.Storage
{
    public enum StorageType
    {
        Local,
        Cloud,
    }
}
