/*
 * Records HTTP traffic by listening to a proxy. Start either creates its own Manager and proxy, or
 * enables the proxy on the Manager it was given, and then registers a before-request and a
 * before-response listener. Each request that passes the exclusion, source and program filters,
 * except CONNECT, is appended as a new entry and raises TrafficAdded. Each response is attached to
 * the entry whose request has the same ID. Stop removes both listeners and stops the proxy only
 * when Start created it, and SaveTraffic writes the collected list to an XML file.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Http;
using ArtOfTest.Common.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArtOfTest.WebAii.Design.TrafficRecording
{
    /// <summary>
    /// Internal use only. Not supported.
    /// </summary>
    public class HttpTrafficRecorder
    {
        private Manager _manager;
        private HttpProxyManager _proxyManager;
        private HttpTrafficList _traffic;
        private string _filterProgramName;
        private List<string> _excludedProgramNames;
        private RequestListenerInfo _requestListenerInfo;
        private ResponseListenerInfo _responseListenerInfo;
        /// <summary>
        /// True only when Start created its own Manager and proxy; Stop uses it to decide whether
        /// to shut the proxy down.
        /// </summary>
        private bool _ownProxy;
        public event EventHandler TrafficAdded;
        public HttpTrafficRecorder()
        {
            _traffic = new HttpTrafficList();
        }
        public HttpTrafficRecorder(Manager manager)
            : this()
        {
            _manager = manager;
        }
        void _proxy_RequestHandler(object sender, HttpRequestEventArgs e)
        {
            // Excluded names are matched ignoring case; a request with no originating program is
            // excluded only if null or empty was itself added to the list.
            if(_excludedProgramNames != null && _excludedProgramNames.Contains(e.Request.OriginatingProgram, StringComparer.OrdinalIgnoreCase))
            {
                return;
            }
            // An empty originating program is counted as local traffic, and it is then checked
            // against the source setting.
            bool isLocal = string.IsNullOrEmpty(e.Request.OriginatingProgram);
            if(isLocal && CaptureFromSource == HttpTrafficSource.LocalOnly)
            {
                return;
            }
            if(!isLocal && CaptureFromSource == HttpTrafficSource.RemoteOnly)
            {
                return;
            }
            // With no filter name, every program that got past the earlier checks is recorded;
            // otherwise only the named program is recorded, matched ignoring case.
            if (string.IsNullOrEmpty(FilterProgramName) || string.Equals(FilterProgramName, e.Request.OriginatingProgram, StringComparison.OrdinalIgnoreCase))
            {
                // Filter CONNECT requests
                if (!string.Equals(e.Request.HttpMethod, "CONNECT", StringComparison.OrdinalIgnoreCase))
                {
                    HttpTrafficEntity entityToAdd = new HttpTrafficEntity(HttpTrafficEntityType.RequestResponsePair);
                    entityToAdd.Request = e.Request;
                    _traffic.Add(entityToAdd);
                    // Raised once for each recorded request, before its response has arrived.
                    OnTrafficAdded(new EventArgs());
                }
            }
        }
        /// <summary>
        /// The entity-type check runs before Request.ID is read, which skips think-time entries
        /// that have no request. The search scans from the start of the list on every response.
        /// </summary>
        void _proxy_ResponseHandler(object sender, HttpResponseEventArgs e)
        {
            // The response is matched to its request by the request's ID; a response with no recorded
            // request is dropped.
            HttpTrafficEntity entity = _traffic.FirstOrDefault(p => p.EntityType == HttpTrafficEntityType.RequestResponsePair && p.Request.ID == e.Response.Request.ID);
            if(entity != null)
            {
                entity.Response = e.Response;
            }
        }
        private void OnTrafficAdded(EventArgs e)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            var handler = TrafficAdded;
            if (handler != null) handler(this, e);
        }
        public string FilterProgramName
        {
            get { return _filterProgramName; }
            set { _filterProgramName = value; }
        }
        public IEnumerable<string> ExcludedProgramNames
        {
            // Null until AddExcludedProgram is first called.
            get { return _excludedProgramNames; }
        }
        internal Manager Manager
        {
            get { return _manager; }
            set { _manager = value; }
        }
        internal HttpTrafficList Traffic
        {
            get { return _traffic; }
        }
        public HttpTrafficSource CaptureFromSource { get; set; }
        public void AddExcludedProgram(string programName)
        {
            if(this._excludedProgramNames == null)
            {
                this._excludedProgramNames = new List<string>();
            }
            // This duplicate check is case-sensitive, although the request handler matches
            // ignoring case, so names that differ only in case can both be stored.
            if (!this._excludedProgramNames.Contains(programName))
            {
                this._excludedProgramNames.Add(programName);
            }
        }
        /// <summary>
        /// Adds a marker only when the list is not empty and its last entry is not already a
        /// marker. For example, [req, req] becomes [req, req, think], and a second call leaves it
        /// unchanged.
        /// </summary>
        public void InsertThinkTime()
        {
            if(this.Traffic.Count > 0 && this.Traffic[this.Traffic.Count - 1].EntityType != HttpTrafficEntityType.ThinkTime)
            {
                this.Traffic.Add(new HttpTrafficEntity(HttpTrafficEntityType.ThinkTime));
            }
        }

        /// <summary>
        /// Without a Manager, it builds its own on port 9001 and marks the proxy as owned.
        /// Otherwise it turns on the shared Manager's proxy setting and uses that Manager's Http
        /// proxy.
        /// </summary>
        public void Start()
        {
            if (_manager == null)
            {
                this._ownProxy = true;
                _manager = new Manager(false);
                _manager.Settings.Web.UseHttpProxy = true;
                this._proxyManager = new HttpProxyManager(_manager, 9001);
            }
            else
            {
                if (!_manager.Settings.Web.UseHttpProxy)
                {
                    _manager.Settings.Web.UseHttpProxy = true;
                }
                _manager.SetupProxyManager();
                this._proxyManager = this.Manager.Http;
            }
            // The listeners are registered only after the proxy has started.
            this._proxyManager.Start(false);
            this._requestListenerInfo = new RequestListenerInfo(new HttpRequestHandler(this._proxy_RequestHandler));
            this._proxyManager.AddBeforeRequestListener(this._requestListenerInfo);
            this._responseListenerInfo = new ResponseListenerInfo(new HttpResponseHandler(this._proxy_ResponseHandler));
            this._proxyManager.AddBeforeResponseListener(this._responseListenerInfo);
        }

        /// <summary>
        /// Needs Start to have run first, since the proxy manager and listener fields are set
        /// there. A proxy that belongs to a shared Manager is left running.
        /// </summary>
        public void Stop()
        {
            this._proxyManager.RemoveBeforeRequestListener(this._requestListenerInfo);
            this._proxyManager.RemoveBeforeResponseListener(this._responseListenerInfo);
            if (this._ownProxy)
            {
                this._proxyManager.Stop();
            }
        }
        public void SaveTraffic(string filepath)
        {
            // Saves the whole list, including think-time markers and the ThinkTimeAnalyzed flag.
            XmlStore.SaveToFile(filepath, this._traffic, null);
        }
    }
}
