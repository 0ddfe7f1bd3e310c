/*
 * Event data holding the text of one trace message delivered by the trace subscription.
 */
using System;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public class TraceEventArgs : EventArgs
    {
        public TraceEventArgs(string messageText)
        {
            this.MessageText = messageText;
        }

        public string MessageText { get; private set; }
    }
}
