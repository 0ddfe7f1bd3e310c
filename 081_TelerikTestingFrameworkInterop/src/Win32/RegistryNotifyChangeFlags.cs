namespace Telerik.TestingFramework.Interop.Win32
{
    using System;

    [Flags]
    public enum RegistryNotifyChangeFlags : uint
    {
        /// <summary>
        /// Notify the caller if a subkey is added or deleted.
        /// </summary>
        REG_NOTIFY_CHANGE_NAME     = 0x00000001,

        /// <summary>
        /// Notify the caller of changes to the attributes of the key,
        /// such as the security descriptor information.
        /// </summary>
        REG_NOTIFY_CHANGE_ATTRIBUTES = 0x00000002,

        /// <summary>
        /// Notify the caller of changes to a value of the key. This can
        /// include adding or deleting a value, or changing an existing value.
        /// </summary>
        REG_NOTIFY_CHANGE_LAST_SET = 0x00000004,

        /// <summary>
        /// Notify the caller of changes to the security descriptor of the key.
        /// </summary>
        REG_NOTIFY_CHANGE_SECURITY = 0x00000008,
    }
}
