/*
 * Bit values for process and thread attribute identifiers. The low 16 bits hold an attribute
 * number, and higher bits mark thread use, input-only and additive behaviour. Each attribute type
 * below is an OR of these flags and a number.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System;

    [Flags]
    public enum ProcessThreadAttributes : uint
    {
        /// <summary>
        /// Mask that selects the attribute number from the low 16 bits of a value.
        /// </summary>
        PROC_THREAD_ATTRIBUTE_NUMBER             = 0x0000FFFF,

        PROC_THREAD_ATTRIBUTE_THREAD             = 0x00010000,   // Attribute may be used with thread creation
        PROC_THREAD_ATTRIBUTE_INPUT              = 0x00020000,   // Attribute is input only
        PROC_THREAD_ATTRIBUTE_ADDITIVE           = 0x00040000,   // Attribute may be "accumulated," e.g. bitmasks, counters, etc.

        PROC_THREAD_ATTRIBUTE_REPLACE_VALUE      = 0x00000001,

        //
        // Attribute Types
        //
        PROC_THREAD_ATTRIBUTE_PARENT_PROCESS     = (PROC_THREAD_ATTRIBUTE_INPUT | 0 ),

        /// <summary>
        /// Input and additive flags plus number 1: 0x20000 | 0x40000 | 1 = 0x00060001.
        /// </summary>
        PROC_THREAD_ATTRIBUTE_EXTENDED_FLAGS     = (PROC_THREAD_ATTRIBUTE_INPUT | PROC_THREAD_ATTRIBUTE_ADDITIVE | 1),
        PROC_THREAD_ATTRIBUTE_HANDLE_LIST        = (PROC_THREAD_ATTRIBUTE_INPUT | 2),

        /// <summary>
        /// Usable on threads as well: 0x10000 | 0x20000 | 3 = 0x00030003.
        /// </summary>
        PROC_THREAD_ATTRIBUTE_GROUP_AFFINITY     = (PROC_THREAD_ATTRIBUTE_THREAD | PROC_THREAD_ATTRIBUTE_INPUT | 3),

        PROC_THREAD_ATTRIBUTE_PREFERRED_NODE     = (PROC_THREAD_ATTRIBUTE_INPUT | 4),

        PROC_THREAD_ATTRIBUTE_IDEAL_PROCESSOR    = (PROC_THREAD_ATTRIBUTE_THREAD | PROC_THREAD_ATTRIBUTE_INPUT | 5),

        PROC_THREAD_ATTRIBUTE_UMS_THREAD         = (PROC_THREAD_ATTRIBUTE_THREAD | PROC_THREAD_ATTRIBUTE_INPUT | 6),

        PROC_THREAD_ATTRIBUTE_MITIGATION_POLICY  = (PROC_THREAD_ATTRIBUTE_INPUT | 7),
    }
}
