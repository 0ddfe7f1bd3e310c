/*
 * Declares P/Invoke bindings to the SAFEARRAY and BSTR functions in oleaut32.dll. A SAFEARRAY is
 * built either in one call through the Create functions or in two steps, a descriptor and then its
 * data, and it is torn down through the matching Destroy calls. Element access goes through lock
 * and access pairs, and every lock has to be undone before the array can be destroyed.
 * ExactSpelling stops the marshaller from looking for A or W suffixed entry points, so each name
 * is bound as written.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;

// ReSharper disable ExplicitCallerInfoArgument
// ReSharper disable UnusedMember.Global
// ReSharper disable UnusedMemberInSuper.Global
// ReSharper disable InconsistentNaming

#pragma warning disable 1591

namespace Telerik.TestingFramework.Interop.Win32
{
    public static class OLEAUT32
    {
        /// <summary>
        /// Locks the array and returns a pointer to its raw element storage. The pointer stays
        /// valid only until the matching SafeArrayUnaccessData call, which must follow on every
        /// path.
        /// </summary>
        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayAccessData", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayAccessData([In] LPSAFEARRAY psa, out UINT_PTR ppvData);

        /// <summary>
        /// Allocates element storage for a descriptor made by SafeArrayAllocDescriptor. The
        /// descriptor's bounds and element size have to be filled in before this call.
        /// </summary>
        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayAllocData", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayAllocData([In] LPSAFEARRAY psa);

        /// <summary>
        /// The descriptor comes back with no element type set; the Ex variant records the VARTYPE,
        /// so the later data calls know how to size and free the elements.
        /// </summary>
        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayAllocDescriptor", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayAllocDescriptor([In] uint cDims, out LPSAFEARRAY ppsaOut);

        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayAllocDescriptorEx", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayAllocDescriptorEx([In] VARTYPE vt, [In] uint cDims, out LPSAFEARRAY ppsaOut);

        /// <summary>
        /// SafeArrayCopy makes a new array in ppsaOut, which the caller then owns;
        /// SafeArrayCopyData fills an existing target that must already have the same shape.
        /// </summary>
        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayCopy", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayCopy([In] LPSAFEARRAY psa, out LPSAFEARRAY ppsaOut);

        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayCopyData", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayCopyData([In] LPSAFEARRAY psaSource, [In] LPSAFEARRAY psaTarget);

        /// <summary>
        /// SizeParamIndex=1 takes the bound array's length from cDims, so a two-dimensional array
        /// is made with cDims set to 2 and two SAFEARRAYBOUND entries.
        /// </summary>
        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayCreate", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern LPSAFEARRAY SafeArrayCreate([In] VARTYPE vt, [In] uint cDims, [In] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex=1)] params SAFEARRAYBOUND[] rgsabound);

        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayCreateEx", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern LPSAFEARRAY SafeArrayCreateEx([In] VARTYPE vt, [In] uint cDims, [In] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex=1)] SAFEARRAYBOUND[] rgsabound, [In] UINT_PTR pvExtra);

        /// <summary>
        /// Makes a one-dimensional array. With lLbound 1 and cElements 5, the valid indices run
        /// from 1 to 5.
        /// </summary>
        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayCreateVector", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern LPSAFEARRAY SafeArrayCreateVector([In] VARTYPE vt, [In] int lLbound, [In] uint cElements);

        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayCreateVectorEx", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern LPSAFEARRAY SafeArrayCreateVectorEx([In] VARTYPE vt, [In] int lLbound, [In] uint cElements, [In] UINT_PTR pvExtra);

        /// <summary>
        /// This takes the array as a raw pointer value rather than LPSAFEARRAY. The call fails
        /// while the array still holds a lock.
        /// </summary>
        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayDestroy", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayDestroy([In] UINT_PTR psa);

        /// <summary>
        /// Destroying only the data leaves the descriptor alive, so it can be given new storage
        /// through SafeArrayAllocData; destroying only the descriptor is the reverse step.
        /// </summary>
        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayDestroyData", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayDestroyData([In] LPSAFEARRAY psa);

        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayDestroyDescriptor", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayDestroyDescriptor([In] LPSAFEARRAY psa);

        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayGetDim", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayGetDim([In] LPSAFEARRAY psa);

        /// <summary>
        /// rgIndices holds one index per dimension. The element is copied into the memory at pv, so
        /// pv must point to a buffer at least one element in size.
        /// </summary>
        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayGetElement", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayGetElement([In] LPSAFEARRAY psa, [In] [MarshalAs(UnmanagedType.LPArray)] int[] rgIndices, [In] UINT_PTR pv);

        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayGetElemsize", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayGetElemsize([In] LPSAFEARRAY psa);

        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayGetIID", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayGetIID([In] LPSAFEARRAY psa, out Guid pguid);

        /// <summary>
        /// nDim counts dimensions from 1. For the vector above, SafeArrayGetLBound on dimension 1
        /// gives 1 and SafeArrayGetUBound gives 5.
        /// </summary>
        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayGetLBound", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayGetLBound([In] LPSAFEARRAY psa, [In] uint nDim, out int plLbound);

        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayGetRecordInfo", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayGetRecordInfo([In] LPSAFEARRAY psa, out IRecordInfo prinfo);

        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayGetUBound", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayGetUBound([In] LPSAFEARRAY psa, [In] uint nDim, out int plUbound);

        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayGetVartype", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayGetVartype([In] LPSAFEARRAY psa, out VARTYPE pvt);

        /// <summary>
        /// Increments the array's lock count, and SafeArrayUnlock decrements it; the counts must
        /// balance before the array is destroyed or redimensioned.
        /// </summary>
        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayLock", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayLock([In] LPSAFEARRAY psa);

        /// <summary>
        /// This signature passes a single int by reference as the index array, so it supplies
        /// exactly one index, which suits one-dimensional arrays.
        /// </summary>
        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayPtrOfIndex", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayPtrOfIndex([In] LPSAFEARRAY psa, [In] ref int rgIndices, out UINT_PTR ppvData);

        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayPutElement", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayPutElement([In] LPSAFEARRAY psa, [In] ref int rgIndices, [In] UINT_PTR pv);

        /// <summary>
        /// Only one new bound is supplied, and it replaces the least significant bound of the
        /// array; the other dimensions keep their sizes.
        /// </summary>
        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayRedim", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayRedim([In] LPSAFEARRAY psa, [In] ref SAFEARRAYBOUND psaboundNew);

        /// <summary>
        /// The IID and record info setters apply to arrays of interface and record element types,
        /// where the stored Guid or IRecordInfo describes each element.
        /// </summary>
        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArraySetIID", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArraySetIID([In] LPSAFEARRAY psa, [In] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guid);

        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArraySetRecordInfo", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArraySetRecordInfo([In] LPSAFEARRAY psa, [In] IRecordInfo prinfo);

        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayUnaccessData", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayUnaccessData([In] LPSAFEARRAY psa);

        [DllImportAttribute("oleaut32.dll", EntryPoint = "SafeArrayUnlock", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT SafeArrayUnlock([In] LPSAFEARRAY psa);

        /// <summary>
        /// CharSet.Unicode marshals the string as UTF-16, and the returned BSTR is a separate copy
        /// that must be released with SysFreeString.
        /// </summary>
        [DllImport("oleaut32.dll", CharSet = CharSet.Unicode)]
        public static extern UINT_PTR SysAllocString(string sz);

        [DllImport("oleaut32.dll", CharSet = CharSet.Unicode)]
        public static extern void SysFreeString(UINT_PTR bstr);
    }
    
}
