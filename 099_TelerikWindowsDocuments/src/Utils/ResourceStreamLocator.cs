using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Telerik.Windows.Documents.Utils
{
    /// <summary>
    /// The stream a resource locator found; null when the resource could not be read.
    /// </summary>
    public class ResourceStreamEventArgs : EventArgs
    {
        public ResourceStreamEventArgs(Stream stream)
        {
            this.Stream = stream;
        }

        public Stream Stream { get; private set; }
    }

    /// <summary>
    /// Reads the resource a URI names (an image's UriSource): a file (a file URI, or a relative path from the
    /// working folder), a pack URI of the application's resources, or a web address. Local resources are read at
    /// once and <see cref="StreamReady"/> is raised before <see cref="GetStreamAsync"/> returns; a web address is
    /// downloaded in the background and the event raised on the caller's synchronization context (the UI thread).
    /// What cannot be read gives a null stream.
    /// </summary>
    public class ResourceStreamLocator
    {
        private static readonly Lazy<HttpClient> Client = new Lazy<HttpClient>(() => new HttpClient());

        public ResourceStreamLocator(Uri uri)
        {
            this.Uri = uri;
        }

        public event EventHandler<ResourceStreamEventArgs> StreamReady;

        public Uri Uri { get; private set; }

        public void GetStreamAsync()
        {
            if (this.Uri == null)
            {
                this.OnStreamReady(null);
                return;
            }

            if (this.Uri.IsAbsoluteUri && (this.Uri.Scheme == Uri.UriSchemeHttp || this.Uri.Scheme == Uri.UriSchemeHttps))
            {
                SynchronizationContext context = SynchronizationContext.Current;
                Uri address = this.Uri;
                Task.Run(async () =>
                {
                    Stream stream = null;
                    try
                    {
                        byte[] bytes = await Client.Value.GetByteArrayAsync(address).ConfigureAwait(false);
                        stream = new MemoryStream(bytes);
                    }
                    catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException || ex is InvalidOperationException)
                    {
                        stream = null;
                    }

                    if (context != null)
                    {
                        context.Post(state => this.OnStreamReady((Stream)state), stream);
                    }
                    else
                    {
                        this.OnStreamReady(stream);
                    }
                });

                return;
            }

            this.OnStreamReady(ReadLocal(this.Uri));
        }

        private static Stream ReadLocal(Uri uri)
        {
            try
            {
                if (uri.IsAbsoluteUri && uri.IsFile)
                {
                    return new MemoryStream(File.ReadAllBytes(uri.LocalPath));
                }

                if (uri.IsAbsoluteUri && uri.Scheme == "pack")
                {
                    return ReadResource(uri);
                }

                if (!uri.IsAbsoluteUri)
                {
                    string path = uri.OriginalString;
                    if (File.Exists(path))
                    {
                        return new MemoryStream(File.ReadAllBytes(path));
                    }

                    return ReadResource(uri);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (NotSupportedException)
            {
            }
            catch (ArgumentException)
            {
            }

            return null;
        }

        private static Stream ReadResource(Uri uri)
        {
            if (Application.Current == null && uri.IsAbsoluteUri)
            {
                return null;
            }

            System.Windows.Resources.StreamResourceInfo info = Application.GetResourceStream(uri);
            return info == null ? null : info.Stream;
        }

        private void OnStreamReady(Stream stream)
        {
            EventHandler<ResourceStreamEventArgs> handler = this.StreamReady;
            if (handler != null)
            {
                handler(this, new ResourceStreamEventArgs(stream));
            }
        }
    }
}
