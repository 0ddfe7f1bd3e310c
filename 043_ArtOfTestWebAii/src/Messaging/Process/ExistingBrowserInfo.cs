using System;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Messaging.Process
{
    /// <summary>
    /// A browser already connected to the hosts proxy (the designer's browser) that a run attaches
    /// to instead of launching one: its kind, the session it belongs to and the parameters it
    /// connected with (ExecutionMediator.ConnectExistingClient).
    /// </summary>
    [Serializable]
    public class ExistingBrowserInfo
    {
        public BrowserType BrowserType { get; set; }

        public string SessionId { get; set; }

        public ClientConnectParams ConnectParams { get; set; }
    }
}
