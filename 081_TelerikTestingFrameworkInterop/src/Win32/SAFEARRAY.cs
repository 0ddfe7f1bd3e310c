namespace Telerik.TestingFramework.Interop.Win32
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Default packing matches the native header layout, and the pointer fields follow the process bitness.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SAFEARRAY
    {
        public ushort cDims;
        public ushort fFeatures;
        public uint cbElements;
        public uint cLocks;
        /// <summary>
        /// Points to the elements, with cbElements bytes each.
        /// </summary>
        public UINT_PTR pvData;
        /// <summary>
        /// Bounds are inline in the native array, one SAFEARRAYBOUND per dimension up to cDims.
        /// </summary>
        public UINT_PTR rgsabound;
    }
}
