/*
 * COM interop declaration of the solution load event sink interface, identified by its Guid and
 * deriving from IUnknown. PreserveSig makes each method return its HRESULT as an int instead of
 * turning failures into exceptions.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using Microsoft.VisualStudio.Shell.Interop;
namespace Microsoft.VisualStudio.Shell.Interop
{
    [ComImport]
    [Guid("6ACFF38A-0D6C-4792-B9D2-9469D60A2AD7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVsSolutionLoadEvents
    {
        [PreserveSig]
        int OnBeforeOpenSolution([In, MarshalAs(UnmanagedType.LPWStr)] string pszSolutionFilename);
        
        [PreserveSig]
        int OnBeforeBackgroundSolutionLoadBegins();
        
        /// <summary>
        /// The out flag lets the implementer ask for the batch to be delayed until the next idle
        /// time.
        /// </summary>
        [PreserveSig]
        int OnQueryBackgroundLoadProjectBatch(out bool pfShouldDelayLoadToNextIdle);
        
        [PreserveSig]
        int OnBeforeLoadProjectBatch([In] bool fIsBackgroundIdleBatch);
        
        [PreserveSig]
        int OnAfterLoadProjectBatch([In] bool fIsBackgroundIdleBatch);
        
        [PreserveSig]
        int OnAfterBackgroundSolutionLoadComplete();
    }
}
