using System;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.Messaging.Http
{
    /// <summary>
    /// A notice sent back by the HTTP proxy over the pipe; the derived class sets its type.
    /// </summary>
    [Serializable()]
    public abstract class ProxyEvent : PipeCommand
    {
        private ProxyEventType _type;

        public ProxyEventType Type
        {
            get { return _type; }
            protected set { _type = value; }
        }
    }
}
