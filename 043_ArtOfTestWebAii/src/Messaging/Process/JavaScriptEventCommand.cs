/*
 * Wraps a JavascriptEventMessage in the generic PipeCommand base, which exposes it as Command, so
 * a JavaScript event can be sent to the secondary or extension process.
 */
using System;
using ArtOfTest.WebAii.Javascript;

namespace ArtOfTest.WebAii.Messaging.Process
{
    /// <summary>
    /// Command to report a JavaScript event to the unsynchronized secondary,
    /// or extension process.
    /// </summary>
    [global::System.Serializable]
    public class JavaScriptEventCommand : PipeCommand<JavascriptEventMessage>
    {
        /// <summary>
        /// Creates a new JavaScriptEventCommand that can be used to send command to an extension.
        /// </summary>
        /// <param name="cmd">The JavascriptEventMessage of the desired log</param>
        public JavaScriptEventCommand(JavascriptEventMessage cmd)
            : base(cmd)
        {
        }

        public override string ToString()
        {
            // The text shows only the wrapped message's GuidString, not the rest of the event.
            return string.Format("JavaScriptEventCommand(EventGuid=\"{0}\")", Command.GuidString);
        }
    }
}
