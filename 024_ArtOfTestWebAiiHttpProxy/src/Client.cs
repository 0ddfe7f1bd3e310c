/*
 * Base for one accepted client connection. It holds the client's socket, a FIFO of parsed requests
 * waiting for responses, and byte buffers for incoming request data and server response data.
 * Dispose hands the instance to the destroy delegate given at construction.
 */
using System.Net.Sockets;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.HttpProxy
{
    //----------------------------------------------------------------------------
    // Client: Models an external program contacting our proxy
    //----------------------------------------------------------------------------
    internal abstract class Client
    {
        protected Queue<Messaging.Http.HttpRequest> queryQueue = new Queue<Messaging.Http.HttpRequest>();
        protected DestroyDelegate DestroyClientMethod;
        protected Socket ClientSocket = null;

        protected ByteQueue requestByteQueue;                  
        protected ByteQueue responseByteQueue;                  

        protected Client(Socket ClientSocket, DestroyDelegate Destroyer)
        {
            DestroyClientMethod = Destroyer;
            this.ClientSocket = ClientSocket;

            // ByteQueue.Create gets 48 * 1024 = 49152 for the request buffer and 1024 * 1024 =
            // 1048576 for the response buffer.
            requestByteQueue = ByteQueue.Create(48 * 1024);
            responseByteQueue = ByteQueue.Create(1024 * 1024);
        }

        public virtual void Dispose()
        {
            DestroyClientMethod(this);
        }
    }
}
