using System;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.EventsArgs
{
    /// <summary>
    /// A command that arrived at a remote client (a browser extension, an in-process agent); the
    /// handler fills in its Response (or InError) and hands it back through ProcessResponse.
    /// </summary>
    public class BrowserCommandEventArgs : EventArgs
    {
        public BrowserCommandEventArgs(BrowserCommand command)
        {
            Command = command;
        }

        public BrowserCommand Command { get; private set; }
    }
}
