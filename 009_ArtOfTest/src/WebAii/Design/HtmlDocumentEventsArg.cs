using System;
using mshtml;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The arguments of a DOM event of an IE document that an HtmlEventProxy forwards to its .NET handler: the
    /// event object IE passed to the proxy (its source element, type, keys and mouse position).
    /// </summary>
    internal class HtmlDocumentEventsArg : EventArgs
    {
        public HtmlDocumentEventsArg(IHTMLEventObj eventObj)
        {
            EventObj = eventObj;
        }

        public IHTMLEventObj EventObj { get; private set; }
    }
}
