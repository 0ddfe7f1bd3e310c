// Stands in for the MSHTML type library's interop declarations that build on the document interfaces declared in this
// project (Microsoft.mshtml, shipped with Internet Explorer on Windows): only the members the add-on calls. The real
// objects come from IE's DOM through COM.
namespace mshtml
{
    /// <summary>The document object of a page or frame.</summary>
    public interface HTMLDocument : IHTMLDocument2
    {
    }

    /// <summary>The window object of a document or frame.</summary>
    public interface IHTMLWindow2
    {
        IHTMLWindow2 top { get; }
        IHTMLDocument2 document { get; }
        object execScript(string code, string language);
        void scrollBy(int x, int y);
    }

    /// <summary>The element members added after the first DOM interface (style, focus, sizes, scrolling).</summary>
    public interface IHTMLElement2
    {
        IHTMLCurrentStyle currentStyle { get; }
        int clientWidth { get; }
        int clientHeight { get; }
        int scrollLeft { get; set; }
        int scrollTop { get; set; }
        void focus();
        IHTMLRect getBoundingClientRect();
    }
}
