/*
 * Bits that choose which parts of a security descriptor a call handles. The low bits select owner,
 * group, DACL, SACL and label.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    public enum SECURITY_INFORMATION : uint
    {
        OWNER_SECURITY_INFORMATION = 0x00000001,
        GROUP_SECURITY_INFORMATION = 0x00000002,
        DACL_SECURITY_INFORMATION = 0x00000004,
        SACL_SECURITY_INFORMATION = 0x00000008,
        LABEL_SECURITY_INFORMATION = 0x00000010,

        /// <summary>
        /// The protection bits use the top four bits, from 0x80000000 down to 0x10000000.
        /// </summary>
        PROTECTED_DACL_SECURITY_INFORMATION = 0x80000000,
        PROTECTED_SACL_SECURITY_INFORMATION = 0x40000000,
        UNPROTECTED_DACL_SECURITY_INFORMATION = 0x20000000,
        UNPROTECTED_SACL_SECURITY_INFORMATION = 0x10000000,
    }
}
