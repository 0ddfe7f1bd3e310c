/*
 * Reaches a document's root element and finds elements by tag name. The tag name is passed as a
 * BSTR, and the matches come back as an IHTMLElementCollection.
 */
namespace mshtml
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("3050F485-98B5-11CF-BB82-00AA00BDCE0B")]
    public interface IHTMLDocument3
    {
        /// <summary>
        /// documentElement is read-only and returns the root as IHTMLElement.
        /// </summary>
        [DispId(0x433)]
        IHTMLElement documentElement { [DispId(0x433), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x43f), MethodImpl(MethodImplOptions.InternalCall)]
        IHTMLElementCollection getElementsByTagName([In, MarshalAs(UnmanagedType.BStr)] string v);
    }
}
