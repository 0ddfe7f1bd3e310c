/*
 * Result of a registry create call: a new key (1) or an existing key (2).
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    public enum RegistryCreationDisposition : uint
    {
        REG_CREATED_NEW_KEY =       0x00000001,
        REG_OPENED_EXISTING_KEY =   0x00000002
    }
}
