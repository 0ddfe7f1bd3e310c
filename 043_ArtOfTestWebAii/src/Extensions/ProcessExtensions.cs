/*
 * Reports whether a process runs as native 64-bit code: it answers false at once on a 32-bit OS,
 * and otherwise asks Windows whether the process runs under WOW64.
 */
using ArtOfTest.WebAii.Core;
using Telerik.TestingFramework.Interop.Win32;
using System.Diagnostics;

namespace ArtOfTest.WebAii.Extensions
{
    internal static class ProcessExtensions
    {
        public static bool Is64Bit(this Process process)
        {
            if (!Settings.Is64BitOS)
                return false;

            bool is32BitProcess;
            // A failed query throws a Win32Exception rather than guessing the bitness.
            if (!KERNEL32.IsWow64Process((HANDLE)process.Handle, out is32BitProcess))
            {
                throw new Win32Exception();
            }

            return !is32BitProcess;
        }
    }
}
