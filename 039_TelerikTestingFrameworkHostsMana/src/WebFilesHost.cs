/*
 * Serves in-memory byte arrays over HTTP under a localhost prefix, with content registered at
 * runtime by URL or by resource name. The constructor picks a port, starts an HttpListener and
 * begins an asynchronous accept loop. Each request is answered from the URL map first, then from
 * the resource map, and otherwise with an empty body. Map reads and writes check the shared
 * ThreadDispatcher and re-dispatch themselves when NeedsDispatching is true, so the two
 * dictionaries are only touched on the other side of that check. Keys are lowercased both when
 * stored and when looked up, so matching ignores case.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Web;
using ArtOfTest.Common;
using Telerik.TestStudio.Core.Common;
using Utils = Telerik.TestStudio.Core.Common.Utils;
using Telerik.TestStudio.Core.Threading;

namespace Telerik.TestingFramework.Hosts.Manager
{
    class WebFilesHost : IDisposable
    {
        readonly ThreadDispatcher _dispatcher;        
        readonly int _port;        
        readonly string _baseUrl;
        HttpListener _httpListener;

        /// <summary>
        /// Keyed by the full lowercased URL without its query string. The resource map below is
        /// keyed instead by the path under the base URL, with slashes turned into dots.
        /// </summary>
        readonly Dictionary<string, byte[]> _urlMap = new Dictionary<string, byte[]>();
        readonly Dictionary<string, byte[]> _resMap = new Dictionary<string, byte[]>();

        byte[] GetUrlMapping (string key)
        {
            if (_dispatcher.NeedsDispatching ())
            {
                // Reads use DispatchAndWaitResult so the caller still gets the lookup's value. A
                // missing key yields null rather than an exception.
                return _dispatcher.DispatchAndWaitResult<byte[]> (GetUrlMapping, key);
            }
            if (!_urlMap.ContainsKey (key))
            {
                return null;
            }
            return _urlMap[key];
        }

        byte[] GetResMapping (string res)
        {
            if (_dispatcher.NeedsDispatching ())
            {
                return _dispatcher.DispatchAndWaitResult<byte[]> (GetResMapping, res);
            }
            if (!_resMap.ContainsKey (res))
            {
                return null;
            }
            return _resMap[res];
        }

        byte[] GetRequestContent(string url)
        {
            url = url.ToLower ();
            byte[] result = GetUrlMapping(url);
            if (result != null)
            {
                return result;
            }

            int index = _baseUrl.Length;
            string key = url.Substring(index, url.Length - index).Replace("/", ".");
            byte[] res = GetResMapping (key);
            if (res != null)
            {
                return res;
            }
            return new byte[0];
        }

        void HandleListenerRequest (IAsyncResult ar)
        {
            try
            {
                var listener = (HttpListener)ar.AsyncState;
                // The next accept is started before this request is completed, so the listener
                // keeps taking requests while this one is served. If that call throws, for example
                // after the listener is stopped, the exception is logged and the loop ends.
                listener.BeginGetContext (HandleListenerRequest, listener);
                var context = listener.EndGetContext (ar);
                var request = context.Request;
                var response = context.Response;

                // The query string is dropped so the same content is served whatever parameters
                // follow.
                string uri = request.Url.ToString().Split('?')[0];
                SetResponseContentTypeFromRequest(context);

                byte[] content = GetRequestContent(uri);
                response.OutputStream.Write (content, 0, content.Length);
                response.OutputStream.Close ();
            }
            catch (Exception e)
            {
                TraceInfo.WebSocket.ReportException (e);
            }
        }

        private void SetResponseContentTypeFromRequest(HttpListenerContext context)
        {
            try
            {
                string contentType = MimeMapping.GetMimeMapping(context.Request.Url.LocalPath);
                // MimeMapping returns application/octet-stream for unknown extensions. In that
                // case the content type is left as the listener sets it.
                if (String.IsNullOrEmpty(contentType) || contentType == "application/octet-stream")
                {
                    // default value
                    return;
                }
                context.Response.ContentType = contentType;
            }
            catch (Exception e)
            {
                TraceInfo.WebSocket.ReportException(e);
            }
        }

        public WebFilesHost(ThreadDispatcher dispatcher)
        {
            _dispatcher = dispatcher;        
            TraceInfo.WebSocket.WriteLine("Starting a file server to host the start page of the browser extension...");
            try
            {
                var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                Int32 minimumPort;
                Int32 maximumPort;
                // A missing setting makes Value throw, and a non-numeric one fails TryParse.
                // Either way _port stays zero, and the fallback below picks any free port.
                if (Int32.TryParse(config.AppSettings.Settings["HostsManagerFileServerMinPort"].Value, out minimumPort) &&
                    Int32.TryParse(config.AppSettings.Settings["HostsManagerFileServerMaxPort"].Value, out maximumPort))
                {
                    _port = Utils.GetFreePortInRange(minimumPort, maximumPort);
                }
            }
            catch (Exception ex)
            {
                TraceInfo.WebSocket.ReportException(ex);
            }

            if (_port == 0)
            {
                _port = Utils.GetFreePort();
            }
            // Lowercased so that its length matches the lowercased request URL it is cut from in
            // GetRequestContent. It ends in a slash, as HttpListener prefixes require.
            _baseUrl = String.Format("http://localhost:{0}/WebUI/", _port).ToLower();

            _httpListener = new HttpListener();
            _httpListener.Prefixes.Add (_baseUrl);
            _httpListener.Start();
            _httpListener.BeginGetContext (HandleListenerRequest, _httpListener);
            TraceInfo.WebSocket.WriteLine("A file server to host the start page of the browser extension was successfully started on: " + _baseUrl + ".");
        }

        public void Dispose()
        {
            _httpListener.Stop();
            _httpListener.Close();
            _httpListener = null;
        }

        public Int32 Port
        {
            get { return _port; }
        }

        public String BaseUrl
        {
            get { return _baseUrl; }
        }
        
        public void MapUrl (string url, byte[] content)
        {
            if (_dispatcher.NeedsDispatching ())
            {
                // Writes hand the call to Dispatch and return at once instead of waiting for a
                // result.
                _dispatcher.Dispatch (MapUrl, url, content);
                return;
            }      
            // Mapping the same URL again, in any letter case, replaces the earlier content.
            _urlMap[url.ToLower ()] = content;
        }

        public void UnmapUrl (string url)
        {
            if (_dispatcher.NeedsDispatching ())
            {
                _dispatcher.Dispatch (UnmapUrl, url);
                return;
            }      
            url = url.ToLower ();
            // Removing an unknown key is a no-op, and the resource map behaves the same way.
            if (_urlMap.ContainsKey (url))
            {
                _urlMap.Remove (url);
            }
        }

        public void MapResource (string name, byte[] content)
        {
            if (_dispatcher.NeedsDispatching ())
            {
                _dispatcher.Dispatch (MapResource, name, content);
                return;
            }      
            _resMap[name.ToLower ()] = content;
        }

        public void UnmapResource (string name)
        {
            if (_dispatcher.NeedsDispatching ())
            {
                _dispatcher.Dispatch (UnmapResource, name);
                return;
            }      
            name = name.ToLower ();
            if (_resMap.ContainsKey (name))
            {
                _resMap.Remove (name);
            }
        }        
    }
}
