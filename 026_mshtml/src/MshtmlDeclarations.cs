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

    // The event series of select elements, form controls and image-map areas, over the handler delegates this project
    // declares for them: attaching a handler by name finds these events by reflection.
    public interface HTMLSelectElementEvents2_Event
    {
        event HTMLSelectElementEvents2_onmoveendEventHandler onmoveend;
        event HTMLSelectElementEvents2_onmovestartEventHandler onmovestart;
        event HTMLSelectElementEvents2_onpageEventHandler onpage;
        event HTMLSelectElementEvents2_onpasteEventHandler onpaste;
        event HTMLSelectElementEvents2_onpropertychangeEventHandler onpropertychange;
        event HTMLSelectElementEvents2_onreadystatechangeEventHandler onreadystatechange;
        event HTMLSelectElementEvents2_onresizeEventHandler onresize;
        event HTMLSelectElementEvents2_onresizeendEventHandler onresizeend;
        event HTMLSelectElementEvents2_onresizestartEventHandler onresizestart;
        event HTMLSelectElementEvents2_onrowenterEventHandler onrowenter;
        event HTMLSelectElementEvents2_onrowexitEventHandler onrowexit;
        event HTMLSelectElementEvents2_onrowsdeleteEventHandler onrowsdelete;
        event HTMLSelectElementEvents2_onrowsinsertedEventHandler onrowsinserted;
        event HTMLSelectElementEvents2_onscrollEventHandler onscroll;
        event HTMLSelectElementEvents2_onselectstartEventHandler onselectstart;
    }

    public interface HTMLControlElementEvents2_Event
    {
        event HTMLControlElementEvents2_onpageEventHandler onpage;
        event HTMLControlElementEvents2_onpasteEventHandler onpaste;
        event HTMLControlElementEvents2_onpropertychangeEventHandler onpropertychange;
        event HTMLControlElementEvents2_onreadystatechangeEventHandler onreadystatechange;
        event HTMLControlElementEvents2_onresizeEventHandler onresize;
        event HTMLControlElementEvents2_onresizeendEventHandler onresizeend;
        event HTMLControlElementEvents2_onresizestartEventHandler onresizestart;
        event HTMLControlElementEvents2_onrowenterEventHandler onrowenter;
        event HTMLControlElementEvents2_onrowexitEventHandler onrowexit;
        event HTMLControlElementEvents2_onrowsdeleteEventHandler onrowsdelete;
        event HTMLControlElementEvents2_onrowsinsertedEventHandler onrowsinserted;
        event HTMLControlElementEvents2_onscrollEventHandler onscroll;
        event HTMLControlElementEvents2_onselectstartEventHandler onselectstart;
    }

    public interface HTMLAreaEvents2_Event
    {
        event HTMLAreaEvents2_onpasteEventHandler onpaste;
        event HTMLAreaEvents2_onpropertychangeEventHandler onpropertychange;
        event HTMLAreaEvents2_onreadystatechangeEventHandler onreadystatechange;
        event HTMLAreaEvents2_onresizeEventHandler onresize;
        event HTMLAreaEvents2_onresizeendEventHandler onresizeend;
        event HTMLAreaEvents2_onresizestartEventHandler onresizestart;
        event HTMLAreaEvents2_onrowenterEventHandler onrowenter;
        event HTMLAreaEvents2_onrowexitEventHandler onrowexit;
        event HTMLAreaEvents2_onrowsdeleteEventHandler onrowsdelete;
        event HTMLAreaEvents2_onrowsinsertedEventHandler onrowsinserted;
        event HTMLAreaEvents2_onscrollEventHandler onscroll;
        event HTMLAreaEvents2_onselectstartEventHandler onselectstart;
    }
}
