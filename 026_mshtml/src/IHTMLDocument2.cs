/*
 * Extends IHTMLDocument with document-level access: the script object, body element, ready state,
 * frames, URL, parent window and writing content. Strings cross as BSTRs. Interface-typed results
 * are marshalled as interface pointers, while Script comes back as plain IDispatch. The url
 * property is the only member here with a setter.
 */
namespace mshtml
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("332C4425-26CB-11D0-B483-00C04FD90119"), ComImport]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        /// <summary>
        /// Script is typed object because it is marshalled as IDispatch, so callers reach its
        /// members late bound.
        /// </summary>
        [DispId(0x3e9)]
        object Script { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3e9)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x3ec)]
        IHTMLElement body { [DispId(0x3ec), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// readyState is a read-only string.
        /// </summary>
        [DispId(0x3fa)]
        string readyState { [DispId(0x3fa), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x3fb)]
        FramesCollection frames { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3fb)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Both the getter and the setter of url marshal the value as a BSTR.
        /// </summary>
        [DispId(0x401)]
        string url { [DispId(0x401), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x401), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// params lets callers pass any number of values. For example, write("a", 1) sends a
        /// two-element SAFEARRAY of VARIANTs, holding a BSTR and an integer.
        /// </summary>
        [DispId(0x41e), MethodImpl(MethodImplOptions.InternalCall)]
        void write([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)] params object[] psarray);
        [DispId(0x40a)]
        IHTMLWindow2 parentWindow { [DispId(0x40a), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
