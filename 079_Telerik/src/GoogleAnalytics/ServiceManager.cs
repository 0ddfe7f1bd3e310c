using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace GoogleAnalytics
{
    /// <summary>
    /// Posts each accepted hit to the collect URL as a form-encoded body. A token bucket of 60 hits,
    /// refilled at one hit every two seconds, drops hits sent faster than that.
    /// </summary>
    public class ServiceManager : IServiceManager
    {
        /// <summary>
        /// The environment setting that holds the collect URL; without it hits go to this machine.
        /// </summary>
        public const string ServiceUrlSetting = "ANALYTICS_COLLECT_URL";

        private const string DefaultServiceUrl = "http://127.0.0.1/collect";

        private static readonly HttpClient httpClient = new HttpClient();

        private readonly TokenBucket hitTokenBucket = new TokenBucket(60, .5);

        /// <summary>
        /// Read on every hit, so a changed setting applies to the next hit.
        /// </summary>
        public Uri ServiceUrl
        {
            get { return new Uri(Environment.GetEnvironmentVariable(ServiceUrlSetting) ?? DefaultServiceUrl); }
        }

        public virtual void EnqueueHit(IDictionary<string, string> @params)
        {
            if (hitTokenBucket.Consume())
            {
                var nowait = SendHitAsync(@params);
            }
        }

        /// <summary>
        /// Failures to reach the service are swallowed: a lost hit must never break the caller.
        /// </summary>
        private async Task SendHitAsync(IDictionary<string, string> @params)
        {
            try
            {
                using (var content = new FormUrlEncodedContent(@params))
                using (var response = await httpClient.PostAsync(ServiceUrl, content).ConfigureAwait(false))
                {
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
