namespace Telerik.Licensing
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Net;
    using System.Text;

    /// <summary>
    /// Requests a client-credentials token on a background worker. The token string becomes the
    /// worker's result.
    /// </summary>
    internal class AccessTokenClient : Client
    {
        private WebRequest webRequest;

        public AccessTokenClient(Config config) 
            : base(config)
        {
        }

        protected override HttpWebRequest WebClient
        {
            get
            {
                // The request is built once per client. An HttpWebRequest can be sent only once,
                // so each instance posts a single time.
                if (this.webRequest == null)
                {
                    this.webRequest =
                        this.InitializeRequest(this.Config.TokenEndpoint);
                }

                return (HttpWebRequest)this.webRequest;
            }
        }


        public override void Post(object payload)
        {
            // BackgroundWorker rejects a second call while the first is still running.
            this.Worker.RunWorkerAsync(payload);
        }

        // BACKGROUND THREAD
        protected override void DoWork(object sender, DoWorkEventArgs e)
        {
            var payload = e.Argument;
            var client = this.WebClient;

            // Disposing the writer closes the request stream, which must happen before
            // GetResponse.
            using (var requestSettingStream = new StreamWriter(client.GetRequestStream()))
            {
                // the payload is serialized and its value is set as http request content
                requestSettingStream.Write(BasicJsonSerializer.Serialize(payload));
            }

            using (var response = client.GetResponse())
            {
                using (var contentStreamReader = new StreamReader(response.GetResponseStream()))
                {
                    var result = contentStreamReader.ReadToEnd();
                    // A response without access_token throws here, and the worker reports it as
                    // its error.
                    var token = GetAccessToken(result);

                    // e.Result will be sent to the main thread
                    e.Result = token;
                }
            }
        }

        protected override WebRequest InitializeRequest(Uri endpoint)
        {
            WebRequest request = base.InitializeRequest(endpoint);

            // The id is percent-encoded before joining, e.g. id "a b" and secret "s" give
            // "a%20b:s", which is then Base64-encoded.
            var credentials = string.Format("{0}:{1}", Uri.EscapeDataString(this.Config.ClientId), this.Config.ClientSecret);
            credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials));
            request.Headers[HttpRequestHeader.Authorization] = "Basic " + credentials;

            return request;
        }

        private static string GetAccessToken(string jsonData)
        {
            var table = BasicJsonSerializer.Deserialize(jsonData);
            var token = table["access_token"].ToString();
            return token;
        }
    }
}
