namespace Telerik.TestingFramework.Interop.Win32
{
    public enum ProcessorFeature : uint
    {
        /// <summary>
        /// Each value is a feature index to query one at a time, not a bit flag, so values must not
        /// be combined.
        /// </summary>
        PF_FLOATING_POINT_PRECISION_ERRATA =  0, // floating point precision errata.
        PF_FLOATING_POINT_EMULATED         =  1, // floating point emulations are supported (no math coprocessor).
        PF_COMPARE_EXCHANGE_DOUBLE         =  2, // compare and exchange double operation supported.
        PF_MMX_INSTRUCTIONS_AVAILABLE      =  3, // Intel MMX instructions are available.
        PF_PPC_MOVEMEM_64BIT_OK            =  4,
        PF_ALPHA_BYTE_INSTRUCTIONS         =  5,
        PF_XMMI_INSTRUCTIONS_AVAILABLE     =  6, // SSE instructions are available.
        PF_3DNOW_INSTRUCTIONS_AVAILABLE    =  7, // 3D-Now instructions are available.
        PF_RDTSC_INSTRUCTION_AVAILABLE     =  8, // The RDTSC instruction is available.
        PF_PAE_ENABLED                     =  9, // Physical Address Extensions (PAE) are enabled.
        PF_XMMI64_INSTRUCTIONS_AVAILABLE   = 10, // SSE2 instructions are available.
        PF_SSE_DAZ_MODE_AVAILABLE          = 11,
        PF_NX_ENABLED                      = 12,
        PF_SSE3_INSTRUCTIONS_AVAILABLE     = 13,
        PF_COMPARE_EXCHANGE128             = 14,
        PF_COMPARE64_EXCHANGE128           = 15,
        PF_CHANNELS_ENABLED                = 16,
        /// <summary>
        /// Indices are contiguous from 0 to 17; a new feature takes the next free index.
        /// </summary>
        PF_XSAVE_ENABLED                   = 17, // XSAVE and XRSTOR instructions are enabled.
    }
}
