namespace Telerik.Licensing
{
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Net;

    /// <summary>
    /// Endpoints and client credentials of the usage-metrics service. They come from the
    /// application settings (Telerik.Licensing.TokenEndpoint, Telerik.Licensing.MetricsEndpoint,
    /// Telerik.Licensing.ClientId, Telerik.Licensing.ClientSecret); without them the endpoints are
    /// on this machine (127.0.0.1) and the credentials are empty.
    /// </summary>
    internal class Config
    {
        public Uri TokenEndpoint { get; set; }

        public Uri MetricsEndpoint { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public static Config FromSettings()
        {
            return new Config
            {
                TokenEndpoint = new Uri(Setting("TokenEndpoint", "http://127.0.0.1/licensing/token")),
                MetricsEndpoint = new Uri(Setting("MetricsEndpoint", "http://127.0.0.1/licensing/metrics")),
                ClientId = Setting("ClientId", string.Empty),
                ClientSecret = Setting("ClientSecret", string.Empty)
            };
        }

        private static string Setting(string name, string defaultValue)
        {
            return ConfigurationManager.AppSettings["Telerik.Licensing." + name] ?? defaultValue;
        }
    }

    /// <summary>
    /// Posts one JSON payload to a service endpoint on a background worker; Completed reports the
    /// worker's result (or error) on the posting thread's context.
    /// </summary>
    internal abstract class Client
    {
        private readonly BackgroundWorker worker;

        protected Client(Config config)
        {
            this.Config = config;
            this.worker = new BackgroundWorker();
            this.worker.DoWork += this.DoWork;
            this.worker.RunWorkerCompleted += (s, e) =>
            {
                RunWorkerCompletedEventHandler handler = this.Completed;
                if (handler != null)
                {
                    handler(this, e);
                }
            };
        }

        public event RunWorkerCompletedEventHandler Completed;

        protected Config Config { get; private set; }

        protected BackgroundWorker Worker
        {
            get { return this.worker; }
        }

        protected abstract HttpWebRequest WebClient { get; }

        public abstract void Post(object payload);

        protected abstract void DoWork(object sender, DoWorkEventArgs e);

        protected virtual WebRequest InitializeRequest(Uri endpoint)
        {
            WebRequest request = WebRequest.Create(endpoint);
            request.Method = "POST";
            request.ContentType = "application/json";
            return request;
        }
    }

    internal enum ProductType
    {
        Unknown = 0,
        Trial = 1,
        Commercial = 2
    }

    /// <summary>
    /// Name and version of the product a component type belongs to, from its assembly.
    /// </summary>
    internal class ProductInfo
    {
        public string ProductName { get; private set; }

        public string Version { get; private set; }

        public ProductType ProductType { get; private set; }

        public static ProductInfo GetProductInfo(Type type, ProductType productType)
        {
            var assembly = type.Assembly;
            var product = (System.Reflection.AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(System.Reflection.AssemblyProductAttribute));
            return new ProductInfo
            {
                ProductName = product != null ? product.Product : assembly.GetName().Name,
                Version = assembly.GetName().Version.ToString(),
                ProductType = productType
            };
        }
    }

    /// <summary>
    /// Reports the design-time use of a component to the metrics service, once per component type
    /// and day (kept in the isolated-storage list): first a token, then the usage payload.
    /// Failures are dropped.
    /// </summary>
    internal static class CallHomeHelper
    {
        internal static void AddForProcessing(Type type)
        {
            var persister = new IsolatedStoragePersister();
            persister.Today = DateTimeHelper.ConvertToString(DateTime.Now);
            if (!persister.Add(type.FullName))
            {
                return;
            }

            var config = Config.FromSettings();
            var tokenClient = new AccessTokenClient(config);
            tokenClient.Completed += (s, e) =>
            {
                if (e.Error == null && e.Result != null)
                {
                    new MetricsClient(config, (string)e.Result).Post(new ComponentUsedPayload(type, Environment.MachineName, ProductType.Unknown));
                }
            };
            tokenClient.Post(new AccessTokenPayload());
        }
    }
}
