/*
 * Holds one message for the asynchronous pipe layer: its command type, its request id, a reply
 * flag and a string payload. CreateResponse turns a request into its matching reply.
 */
using System;

namespace ArtOfTest.WebAii.Messaging.Process.LocalAsyncPipeCommunicators
{
    /// <summary>
    /// Used by asynchronous pipe communication layer.
    /// </summary>
    internal class LocalPipeCommand
    {
        /// <summary>
        /// Sets no fields, and is used by the object initializer in CreateResponse.
        /// </summary>
        public LocalPipeCommand()
        {
        }

        public LocalPipeCommand(PipeCommandType commandType)
        {
            this.CommandType = commandType;
            // Each new request gets a fresh id, which its reply keeps.
            this.RequestId = Guid.NewGuid();
        }

        public PipeCommandType CommandType { get; set; }
        public Guid RequestId { get; set; }
        public bool IsResponse { get; set; }
        public string Data { get; set; }

        /// <summary>
        /// Copies CommandType and RequestId and sets IsResponse, so the reply can be tied to the
        /// request that caused it.
        /// </summary>
        public LocalPipeCommand CreateResponse(string data)
        {
            return new LocalPipeCommand
            {
                CommandType = this.CommandType,
                RequestId = this.RequestId,
                IsResponse = true,
                Data = data,
            };
        }
    }
}
