using System;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.Messaging.Http
{
    /// <summary>
    /// A command sent to the HTTP proxy over the pipe; its type tells the proxy what to do.
    /// </summary>
    [Serializable()]
    public abstract class ProxyCommand : PipeCommand
    {
        private ProxyCommandType _type;

        protected ProxyCommand(ProxyCommandType type)
        {
            _type = type;
        }

        public ProxyCommandType Type
        {
            get { return _type; }
        }
    }
}
