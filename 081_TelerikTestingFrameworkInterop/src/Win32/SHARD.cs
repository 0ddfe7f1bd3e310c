/*
 * Codes 1 to 8, not bits, naming the kind of item passed: id list, ANSI or wide path, link, shell
 * item or app id forms.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    public enum SHARD : uint
    {
        SHARD_PIDL = 0x00000001,
        SHARD_PATHA = 0x00000002,
        SHARD_PATHW = 0x00000003,
        SHARD_APPIDINFO = 0x00000004,
        SHARD_APPIDINFOIDLIST = 0x00000005,
        SHARD_LINK = 0x00000006,
        SHARD_APPIDINFOLINK = 0x00000007,
        SHARD_SHELLITEM = 0x00000008
    }
}
