// Stands in for the MSHTML type library's interop declarations (Microsoft.mshtml.dll, shipped with
// Internet Explorer on Windows). Only the interfaces part 026 (and the designer, 009) names, with only the members it calls;
// the real objects come from IE's DOM through COM, so nothing here has an implementation. Values that
// the type library gives as VARIANT/IDispatch are dynamic, as an embedded interop type gives them.
namespace mshtml
{
    /// <summary>The event object passed to every DOM event handler.</summary>
    public interface IHTMLEventObj
    {
        IHTMLElement srcElement { get; }
        string type { get; }
        bool altKey { get; }
        bool ctrlKey { get; }
        bool shiftKey { get; }
        int screenX { get; }
        int screenY { get; }
        int clientX { get; }
        int clientY { get; }
        int keyCode { get; }
    }

    /// <summary>An element of the page.</summary>
    public interface IHTMLElement
    {
        string tagName { get; }
        IHTMLElement parentElement { get; }
        dynamic document { get; }
        string innerText { get; }
        string outerHTML { get; }
        int offsetLeft { get; }
        int offsetTop { get; }
        int offsetWidth { get; }
        int offsetHeight { get; }
        object getAttribute(string strAttributeName, int lFlags);
        void setAttribute(string strAttributeName, object AttributeValue, int lFlags);
        void scrollIntoView(object varargStart);
        void click();
    }

    /// <summary>The elements of a document or element, by index or name.</summary>
    public interface IHTMLElementCollection : System.Collections.IEnumerable
    {
        int length { get; }
        dynamic item(object name, object index);
    }

    /// <summary>An element's rectangle in its window's client area.</summary>
    public interface IHTMLRect
    {
        int left { get; }
        int top { get; }
        int right { get; }
        int bottom { get; }
    }

    /// <summary>The unique id IE gives an element (uniqueID).</summary>
    public interface IHTMLUniqueName
    {
        string uniqueID { get; }
    }

    public interface IHTMLInputElement
    {
        string value { get; set; }
        bool @checked { get; set; }
    }

    public interface IHTMLTextAreaElement
    {
        string value { get; set; }
    }

    public interface IHTMLSelectElement
    {
        int length { get; }
        int selectedIndex { get; set; }
        dynamic item(object name, object index);
    }

    public interface IHTMLOptionElement
    {
        string value { get; }
        string text { get; }
        int index { get; }
    }

    /// <summary>A frame element of a frameset.</summary>
    public interface HTMLFrameElement
    {
        string name { get; }
        string id { get; }
        string src { get; }
    }

    /// <summary>The base of the document interfaces.</summary>
    public interface IHTMLDocument
    {
    }

    /// <summary>The frames of a window (window.frames).</summary>
    public interface FramesCollection
    {
    }

    /// <summary>The source (sink) interfaces of the DOM's event series.</summary>
    public interface HTMLWindowEvents2
    {
    }

    public interface HTMLStyleElementEvents2
    {
    }

    public interface HTMLInputTextElementEvents2
    {
    }

    public interface HTMLButtonElementEvents2
    {
    }

    // The event interfaces of the element kinds the add-on tells apart when it attaches a handler; it finds their
    // events (onclick, ...) by reflection, and those that no file declares stand here without events, so attaching
    // to such an element reports false.
    public interface HTMLTextContainerEvents2_Event { }
    public interface HTMLAnchorEvents2_Event { }
    public interface HTMLFormElementEvents2_Event { }
    public interface HTMLFrameSiteEvents2_Event { }
    public interface HTMLImgEvents2_Event { }
    public interface HTMLLabelEvents2_Event { }
    public interface HTMLLinkElementEvents2_Event { }
    public interface HTMLMapEvents2_Event { }
    public interface HTMLMarqueeElementEvents2_Event { }
    public interface HTMLObjectElementEvents2_Event { }
    public interface HTMLScriptEvents2_Event { }
    public interface HTMLTableEvents2_Event { }
    public interface HTMLElementEvents_Event { }
    public interface HTMLElementEvents2_Event { }
}
