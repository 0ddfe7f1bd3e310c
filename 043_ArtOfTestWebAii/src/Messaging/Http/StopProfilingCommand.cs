/*
 * Serializable proxy command built with the StopProfiling command type that can carry a queue of
 * HTTP traffic events in DataQ; this class itself never fills or reads that queue.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.Messaging.Http
{
    [Serializable()]
    internal class StopProfilingCommand : ProxyCommand
    {
        public StopProfilingCommand()
            : base(ProxyCommandType.StopProfiling)
        {
        }

        #region Properties

        private Queue<HttpTrafficEvent> _dataQ;

        public Queue<HttpTrafficEvent> DataQ
        {
            get { return _dataQ; }
            set { _dataQ = value; }
        }
        #endregion
    }
}
