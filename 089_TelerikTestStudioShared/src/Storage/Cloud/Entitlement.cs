/*
 * Its only member is set to one, so zero matches no named entitlement.
 */
namespace Telerik.TestStudio.Shared.Storage.Cloud
{
    public enum Entitlement
    {
        CloudStorage = 1
    }
}
