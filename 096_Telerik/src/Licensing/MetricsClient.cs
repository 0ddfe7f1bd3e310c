namespace Telerik.Licensing
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Net;

    /// <summary>
    /// Posts a usage payload with a bearer token. The worker result is the HTTP status name, e.g.
    /// "OK".
    /// </summary>
    internal class MetricsClient : Client
    {
        private readonly string accessToken;
        private WebRequest webRequest;

        public MetricsClient(Config config, string token)
            : base(config)
        {
            this.accessToken = token;
        }

        protected override HttpWebRequest WebClient
        {
            get
            {
                // Built once, so each instance sends one request, and the token is fixed at
                // construction.
                if (this.webRequest == null)
                {
                    this.webRequest =
                        this.InitializeRequest(this.Config.MetricsEndpoint);
                }

                return (HttpWebRequest)this.webRequest;
            }
        }

        protected string AccessToken
        {
            get
            {
                return this.accessToken;
            }
        }

        public override void Post(object payload)
        {
            this.Worker.RunWorkerAsync(payload);
        }

        protected override void DoWork(object sender, DoWorkEventArgs e)
        {
            var payload = e.Argument;
            var client = this.WebClient;

            using (var requestSettingStream = new StreamWriter(client.GetRequestStream()))
            {
                var json = BasicJsonSerializer.Serialize(payload);
                requestSettingStream.Write(json);
            }

            // Error status codes make GetResponse throw a WebException, so Result is set only for
            // non-error responses.
            using (var response = (HttpWebResponse)client.GetResponse())
            {
                e.Result = response.StatusCode.ToString();
            }
        }

        protected override WebRequest InitializeRequest(Uri endpoint)
        {
            WebRequest request = base.InitializeRequest(endpoint);

            // add Authorization header
            request.Headers[HttpRequestHeader.Authorization] = "Bearer " + this.AccessToken;

            return request;
        }
    }
}
