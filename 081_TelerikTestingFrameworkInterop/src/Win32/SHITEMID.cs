/*
 * Item id header: a 16-bit byte count at offset 0, then a one-byte struct at offset 2. The id
 * bytes start at offset 2, and abID covers only the first of them.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Explicit, CharSet = CharSet.Unicode)]
    public struct SHITEMID
    {
        [FieldOffset(0)] public ushort cb;
        [FieldOffset(2)] public am abID;

        [StructLayout(LayoutKind.Sequential, Size = 1, CharSet = CharSet.Unicode)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        public struct am
        {
            public byte FixedElementField;
        }
    }
}
