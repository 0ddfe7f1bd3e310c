/*
 * One array dimension: an unsigned element count and a signed lower bound, packed to 4 bytes.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct SAFEARRAYBOUND
    {
        public uint cElements;
        public int lLbound;
    }
}
