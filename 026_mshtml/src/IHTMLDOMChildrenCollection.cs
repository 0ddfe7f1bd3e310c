namespace mshtml
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// DefaultMember lets late-bound callers index it directly, and IEnumerable lets foreach walk
    /// it.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("3050F5AB-98B5-11CF-BB82-00AA00BDCE0B"), DefaultMember("item")]
    public interface IHTMLDOMChildrenCollection : IEnumerable
    {
        /// <summary>
        /// Valid item indexes run from 0 to length minus 1.
        /// </summary>
        [DispId(1500)]
        int length { [MethodImpl(MethodImplOptions.InternalCall), DispId(1500)] get; }
        /// <summary>
        /// Comes back as IDispatch, late bound (dynamic) as an embedded interop type gives it, so callers
        /// read its members or cast to the interface they need.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
        dynamic item([In] int index);
    }
}
