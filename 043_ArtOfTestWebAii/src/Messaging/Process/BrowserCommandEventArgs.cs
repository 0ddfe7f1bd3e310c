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

        /// <summary>
        /// An answer to the request with the given id (the IE add-on hands back the id of the request it answers).
        /// </summary>
        public BrowserCommandEventArgs(BrowserCommand command, string id)
            : this(command)
        {
            Id = id;
        }

        public BrowserCommand Command { get; private set; }

        /// <summary>
        /// The id of the request: the one given, else the command's RequestId.
        /// </summary>
        public string Id
        {
            get { return _id ?? (Command != null ? Command.RequestId : null); }
            private set { _id = value; }
        }

        private string _id;
    }
}
