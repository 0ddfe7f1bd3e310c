/*
 * Carries a LogType and message text to the secondary or extension process. Because it is
 * serializable and derives from PipeCommand, ToBinary turns it into bytes and FromBinary can
 * rebuild it.
 */
using System;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Messaging.Process
{
    /// <summary>
    /// Command to send a desired log to the unsynchronized secondary, or
    /// extension process.
    /// </summary>
    [global::System.Serializable]
    public class LogMessageCommand : PipeCommand
    {
        /// <summary>
        /// Creates a new LogMessageCommand
        /// </summary>
        /// <param name="logType">The LogType of the desired Log</param>
        /// <param name="message">The message to be logged</param>
        public LogMessageCommand(LogType logType, string message)
        {
            this.LogType = logType;
            this.Message = message;
        }

        /// <summary>
        /// The LogType of the desired Log
        /// </summary>
        public LogType LogType { get; set; }

        /// <summary>
        /// The message to be logged
        /// </summary>
        public string Message { get; set; }

        public override string ToString()
        {
            // Newlines become spaces so the text stays on one line, e.g. "a\nb" gives Message="a
            // b". Message must not be null here.
            return string.Format("LogMessageCommand(Type={0}, Message=\"{1}\")", LogType, Message.Replace("\n", " "));
        }
    }
}
