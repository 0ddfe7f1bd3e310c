using System;
using System.IO;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Asks for the stream of a picture that a document names by URI; a handler sets Stream.
    /// </summary>
    public class StreamFromUriResolvingEventArgs : EventArgs
    {
        public StreamFromUriResolvingEventArgs(Uri uri)
        {
            this.Uri = uri;
        }

        public Uri Uri { get; private set; }

        public Stream Stream { get; set; }
    }
}
