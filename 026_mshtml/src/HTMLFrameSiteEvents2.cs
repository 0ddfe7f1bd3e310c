/*
 * Declares a COM dispatch interface whose members receive the events of an HTML frame site, and
 * each member takes the event object for its event. Calls arrive through IDispatch::Invoke, so the
 * runtime picks the member by its DispId, not by its name or its place in the list. Some members
 * return a bool, which goes back to the caller of Invoke, and the rest return nothing. The GUID
 * together with TypeIdentifier lets the runtime treat this type as equivalent to any other
 * interface declared with the same GUID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using mshtml; 

namespace mshtml
{
    /// <summary>
    /// Dispatch interface for the events of an HTML frame site
    /// </summary>
    [Guid("3050F7FF-98B5-11CF-BB82-00AA00BDCE0B")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    public interface HTMLFrameSiteEvents2
    {
        /// <summary>
        /// The DispId is the number the event source passes to Invoke. If it is changed, this
        /// member is no longer called for its event, while renaming the method leaves dispatch
        /// unaffected. InternalCall marks the member as implemented by the runtime rather than by
        /// managed code, and PreserveSig keeps the signature as declared instead of rewriting it
        /// around an HRESULT.
        /// </summary>
        [DispId(-2147418102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        bool onhelp([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        /// <summary>
        /// Every member carries InternalCall, DispId and PreserveSig, though in varying order.
        /// Attribute order has no meaning, but a new member should carry all three so that it is
        /// declared the same way as the rest.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-600)]
        [PreserveSig]
        bool onclick([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        [DispId(-601)]
        bool ondblclick([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        /// <summary>
        /// This member has DispId -603 and is declared before onkeydown with -602. Declaration
        /// order does not have to follow DispId order, because Invoke looks members up by number,
        /// so reordering members is harmless here as long as every DispId stays unique.
        /// </summary>
        [PreserveSig]
        [DispId(-603)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool onkeypress([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        /// <summary>
        /// This is the first member that returns void, so the sender's call to Invoke gets no
        /// result back from it. The bool members around it do hand a value back, so the two kinds
        /// must not be swapped.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-602)]
        [PreserveSig]
        void onkeydown([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [DispId(-604)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        void onkeyup([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        /// <summary>
        /// The event object is passed In as a COM interface pointer. Reassigning pEvtObj inside a
        /// handler is therefore not seen by the sender, and only calls made through the interface
        /// reach the event object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-2147418103)]
        [PreserveSig]
        void onmouseout([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-2147418104)]
        [PreserveSig]
        void onmouseover([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [PreserveSig]
        [DispId(-606)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void onmousemove([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-605)]
        void onmousedown([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-607)]
        [PreserveSig]
        void onmouseup([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        /// <summary>
        /// The bool return travels back as the result of Invoke, and what the sender does with true
        /// or false is decided on its side. Changing a member between bool and void changes what
        /// the sender receives, so each return type must stay as the sender expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-2147418100)]
        [PreserveSig]
        bool onselectstart([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [DispId(-2147418095)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        void onfilterchange([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-2147418101)]
        bool ondragstart([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [DispId(-2147418108)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool onbeforeupdate([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [DispId(-2147418107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        void onafterupdate([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [PreserveSig]
        [DispId(-2147418099)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool onerrorupdate([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [DispId(-2147418106)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        bool onrowexit([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        [DispId(-2147418105)]
        void onrowenter([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-2147418098)]
        [PreserveSig]
        void ondatasetchanged([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [PreserveSig]
        [DispId(-2147418097)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ondataavailable([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-2147418096)]
        [PreserveSig]
        void ondatasetcomplete([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-2147418094)]
        [PreserveSig]
        void onlosecapture([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-2147418093)]
        [PreserveSig]
        void onpropertychange([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        /// <summary>
        /// DispId 1014 is positive while its neighbours use large negative numbers. The sign
        /// carries no meaning for dispatch, and the value only has to equal the one the sender
        /// passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1014)]
        [PreserveSig]
        void onscroll([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [DispId(-2147418111)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void onfocus([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        /// <summary>
        /// At -2147418112, onblur has the smallest DispId in the list, one below onfocus. Values of
        /// this size still fit the int that DispIdAttribute takes, whose minimum is -2147483648, so
        /// they are valid as written.
        /// </summary>
        [PreserveSig]
        [DispId(-2147418112)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void onblur([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        [DispId(1016)]
        void onresize([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        /// <summary>
        /// ondrag, ondragenter, ondragover and ondrop return bool, while ondragend and ondragleave
        /// return void. The return type is set member by member within this group, so check it for
        /// each event rather than assuming it from a neighbour.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        [DispId(-2147418092)]
        bool ondrag([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        [DispId(-2147418091)]
        void ondragend([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-2147418090)]
        [PreserveSig]
        bool ondragenter([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        [DispId(-2147418089)]
        bool ondragover([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-2147418088)]
        [PreserveSig]
        void ondragleave([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-2147418087)]
        [PreserveSig]
        bool ondrop([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        /// <summary>
        /// The three before-members and the three plain cut, copy and paste members alternate here,
        /// and all six return bool. Their DispIds run out of declaration order, from -2147418083
        /// down to -2147418084.
        /// </summary>
        [PreserveSig]
        [DispId(-2147418083)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool onbeforecut([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-2147418086)]
        bool oncut([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [DispId(-2147418082)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        bool onbeforecopy([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        [DispId(-2147418085)]
        bool oncopy([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        [DispId(-2147418081)]
        bool onbeforepaste([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        [DispId(-2147418084)]
        bool onpaste([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [DispId(1023)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool oncontextmenu([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        /// <summary>
        /// These three members have consecutive DispIds from -2147418080 to -2147418078, and here
        /// the DispIds follow declaration order, unlike the key members near the top.
        /// </summary>
        [DispId(-2147418080)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        void onrowsdelete([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-2147418079)]
        [PreserveSig]
        void onrowsinserted([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        [DispId(-2147418078)]
        void oncellchange([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        /// <summary>
        /// DispId -609 stands apart from the other small negative values near the top. Its position
        /// makes no difference, because only the number is matched.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-609)]
        [PreserveSig]
        void onreadystatechange([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        [DispId(1030)]
        void onlayoutcomplete([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [DispId(1031)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void onpage([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1042)]
        [PreserveSig]
        void onmouseenter([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [PreserveSig]
        [DispId(1043)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void onmouseleave([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [PreserveSig]
        [DispId(1044)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void onactivate([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [PreserveSig]
        [DispId(1045)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ondeactivate([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        /// <summary>
        /// From here the positive DispIds jump about, for example 1045, then 1034, then 1047. As
        /// elsewhere, only equality with the sender's number matters. Both before-activation
        /// members return bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1034)]
        [PreserveSig]
        bool onbeforedeactivate([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [PreserveSig]
        [DispId(1047)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool onbeforeactivate([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [DispId(1048)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        void onfocusin([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [DispId(1049)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void onfocusout([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1035)]
        void onmove([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        /// <summary>
        /// oncontrolselect, onmovestart and onresizestart return bool, while onmove, onmoveend and
        /// onresizeend return void.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        [DispId(1036)]
        bool oncontrolselect([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [DispId(1038)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        bool onmovestart([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [DispId(1039)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void onmoveend([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1040)]
        [PreserveSig]
        bool onresizestart([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        [DispId(1041)]
        void onresizeend([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        [PreserveSig]
        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool onmousewheel([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
        
        /// <summary>
        /// DispId 1003 is the smallest positive value in the list, yet onload is declared last.
        /// Supporting another event means adding a member with the sender's DispId anywhere in the
        /// interface, not necessarily at the end.
        /// </summary>
        [DispId(1003)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void onload([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
    }
}
