/*
 * Runs CSS selector queries against a document through COM. Each method passes the selector text
 * as a BSTR, and gets back an interface pointer.
 */
namespace mshtml
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("30510462-98B5-11CF-BB82-00AA00BDCE0B")]
    public interface IDocumentSelector
    {
        /// <summary>
        /// Returns a single IHTMLElement for the selector in v.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x451)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IHTMLElement querySelector([In, MarshalAs(UnmanagedType.BStr)] string v);
        /// <summary>
        /// Returns every match as an IHTMLDOMChildrenCollection, which callers walk through its
        /// length and item members.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x452)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IHTMLDOMChildrenCollection querySelectorAll([In, MarshalAs(UnmanagedType.BStr)] string v);
    }
}
