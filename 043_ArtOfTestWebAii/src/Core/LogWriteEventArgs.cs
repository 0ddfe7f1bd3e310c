using System;

namespace ArtOfTest.WebAii.EventsArgs
{
    /// <summary>
    /// Raised by Log.LogWrite for each entry written: the formatted line and the raw message.
    /// </summary>
    public class LogWriteEventArgs : EventArgs
    {
        public LogWriteEventArgs(string formattedMessage, string message)
        {
            FormattedMessage = formattedMessage;
            Message = message;
        }

        public string FormattedMessage { get; }

        public string Message { get; }
    }
}
