// Stands in for the MSHTML type library's interop declarations (Microsoft.mshtml.dll, shipped with
// Internet Explorer on Windows). Only the interfaces part 026 names, with only the members it calls;
// the real objects come from IE's DOM through COM, so nothing here has an implementation.
namespace mshtml
{
    /// <summary>The event object passed to every DOM event handler.</summary>
    public interface IHTMLEventObj
    {
    }

    /// <summary>An element of the page.</summary>
    public interface IHTMLElement
    {
    }

    /// <summary>The elements of a document or element, by index or name.</summary>
    public interface IHTMLElementCollection
    {
    }

    /// <summary>The window object of a document or frame.</summary>
    public interface IHTMLWindow2
    {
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
}
