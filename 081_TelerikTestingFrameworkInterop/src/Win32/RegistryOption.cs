namespace Telerik.TestingFramework.Interop.Win32
{
    /// <summary>
    /// Zero is the default, so passing no option gives a non-volatile key.
    /// </summary>
    public enum RegistryOption : uint // RegOpenKeyEx, RegCreateKeyEx
    {
        /// <summary>
        /// This key is not volatile; this is the default. The information is stored in a file and is preserved when the system is restarted.
        ///
        /// The RegSaveKey function saves keys that are not volatile.
        /// </summary>
        REG_OPTION_NON_VOLATILE = 0x00000000,

        /// <summary>
        /// All keys created by the function are volatile; the information is stored in memory and is not preserved when the corresponding registry hive is unloaded.
        ///
        /// For HKEY_LOCAL_MACHINE, this occurs only when the system initiates a full shutdown. For registry keys loaded by the RegLoadKey function, this occurs when the corresponding RegUnLoadKey is performed.
        ///
        /// The RegSaveKey function does not save volatile keys.
        ///
        /// This flag is ignored for keys that already exist.
        /// </summary>
        REG_OPTION_VOLATILE = 0x00000001,

        /// <summary>
        /// This key is a symbolic link. The target path is assigned to the L"SymbolicLinkValue" value of the key.
        ///
        /// The target path must be an absolute registry path.
        /// </summary>
        REG_OPTION_CREATE_LINK = 0x00000002,

        /// <summary>
        /// Specifies that the caller is trying to perform a backup or restore operation.If the caller has the SE_BACKUP_NAME and SE_RESTORE_NAME privileges enabled, the access check governing the open operation is performed using those privileges and no access to samDesired is granted.If the caller does not have these privileges enabled, or if the caller only has one of these privileges enabled, the function behaves normally and the access check is performed with the privileges enabled taken into account.If the caller has both privileges enabled, uses RegSaveKeyEx or RegRestoreKey to back up or restore the key, and the call to these functions fails with ERROR_PRIVILEGE_NOT_HELD, the call to the function shall also fail.
        /// </summary>
        REG_OPTION_BACKUP_RESTORE = 0x00000004,

        /// <summary>
        /// Open the symbolic link registry key instead of the target.
        ///
        /// This value can be used with RegGetValue to retrieve information about the symlink itself.
        /// </summary>
        REG_OPTION_OPEN_LINK = 0x00000008,
    }
}
