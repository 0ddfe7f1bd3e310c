using ArtOfTest.WebAii.Messaging.Http;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// The manager's HTTP proxy (Settings.Web.UseHttpProxy): the proxy manager that runs the
    /// framework's proxy program for its browsers.
    /// </summary>
    public partial class Manager
    {
        private HttpProxyManager _http;

        /// <summary>
        /// The proxy manager that SetupProxyManager made; null before.
        /// </summary>
        public HttpProxyManager Http
        {
            get { return _http; }
        }

        /// <summary>
        /// Makes the proxy manager (on the proxy's default port) when the settings ask for the proxy
        /// and there is none yet.
        /// </summary>
        public void SetupProxyManager()
        {
            if (_http == null && _settings.Web.UseHttpProxy)
            {
                _http = new HttpProxyManager(this, HttpProxyManager.DefaultPort);
            }
        }
    }
}
