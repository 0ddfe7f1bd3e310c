using System;
using System.Collections.Generic;
using System.Linq;

namespace GoogleAnalytics
{
    /// <summary>
    /// Builds Measurement Protocol hits from the fixed properties below plus any values stored
    /// through Set. Accepted hits go to the service manager's queue.
    /// </summary>
    public class SimpleTracker
    {
        private readonly IServiceManager serviceManager;
        private readonly IDictionary<string, string> data;

        public SimpleTracker(string propertyId, IServiceManager serviceManager)
        {
            if (propertyId == null)
            {
                throw new ArgumentNullException("propertyId");
            }

            if (serviceManager == null)
            {
                throw new ArgumentNullException("serviceManager");
            }

            this.data = new Dictionary<string, string>();
            this.serviceManager = serviceManager;

            this.PropertyId = propertyId;
            // 100 means IsSampledOut never drops a hit for a positive rate.
            this.SampleRate = 100.0f;
        }

        /// <summary>
        /// Gets or sets the tracking id (e.g., "UA-XXXXX-X") (tid).
        /// </summary>
        public string PropertyId { get; private set; }

        /// <summary>
        /// Gets or sets whether to anonymize the IP address of the incoming hit (aip).
        /// </summary>
        public bool AnonymizeIP { get; set; }

        /// <summary>
        /// Gets or sets the anonymous client ID (cid).
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Gets or sets the IP address of the user (uip).
        /// </summary>
        public string IpOverride { get; set; }

        /// <summary>
        /// Gets or sets the user agent of the browser (ua).
        /// </summary>
        public string UserAgentOverride { get; set; }

        /// <summary>
        /// Gets or sets the geograohical location of the user (geoid).
        /// </summary>
        public string LocationOverride { get; set; }

        /// <summary>
        /// Gets or sets the referrer (dr).
        /// </summary>
        public string Referrer { get; set; }

        /// <summary>
        /// Gets or sets the screen resolution (sr).
        /// </summary>
        public Dimensions? ScreenResolution { get; set; }

        /// <summary>
        /// Gets or sets the viewport size (vp).
        /// </summary>
        public Dimensions? ViewportSize { get; set; }

        /// <summary>
        /// Gets or sets the character set used to encode the page / document (de).
        /// </summary>
        public string Encoding { get; set; }

        /// <summary>
        /// Gets or sets the screen colors in bits per pixel (sd).
        /// </summary>
        public int? ScreenColors { get; set; }

        /// <summary>
        /// Gets or sets the language (ul).
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the host name (dh).
        /// </summary>
        public string HostName { get; set; }

        /// <summary>
        /// Gets or sets the page (dp).
        /// </summary>
        public string Page { get; set; }

        /// <summary>
        /// Gets or sets the title (dt).
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the screen name (cd).
        /// </summary>
        public string ScreenName { get; set; }

        /// <summary>
        /// Gets or sets the name of the application (an).
        /// </summary>
        public string AppName { get; set; }

        /// <summary>
        /// Gets or sets the application id (aid).
        /// </summary>
        public string AppId { get; set; }

        /// <summary>
        /// Gets or sets the application version (av).
        /// </summary>
        public string AppVersion { get; set; }

        /// <summary>
        /// Gets or sets the application installer id (aiid).
        /// </summary>
        public string AppInstallerId { get; set; }

        /// <summary>
        /// Gets or sets the experiment id (xid).
        /// </summary>
        public string ExperimentId { get; set; }

        /// <summary>
        /// Gets or sets the experiment variant (xvar).
        /// </summary>
        public string ExperimentVariant { get; set; }

        /// <summary>
        /// Gets or sets the sample rate in percent (0-100)
        /// </summary>
        public float SampleRate { get; set; }

        /// <summary>
        /// Throws KeyNotFoundException for a key that was never Set.
        /// </summary>
        public string Get(string key)
        {
            return this.data[key];
        }

        /// <summary>
        /// Stored values go into every later hit. A per-call parameter with the same key overrides
        /// them.
        /// </summary>
        public void Set(string key, string value)
        {
            this.data[key] = value;
        }

        private IDictionary<string, string> AddRequiredHitData(IDictionary<string, string> @params)
        {
            var newParams = new Dictionary<string, string>();
            // v, tid, cid, an and av are always present, even when their value is null. The
            // optional fields below are added only when they are set.
            newParams.Add("v", "1");
            newParams.Add("tid", PropertyId);
            newParams.Add("cid", ClientId);
            newParams.Add("an", AppName);
            newParams.Add("av", AppVersion);

            if (AppId != null) newParams.Add("aid", AppId);
            if (AppInstallerId != null) newParams.Add("aiid", AppInstallerId);
            if (ScreenName != null) newParams.Add("cd", ScreenName);
            if (AnonymizeIP) newParams.Add("aip", "1");
            // Dimensions are written as "WIDTHxHEIGHT", for example 1920x1080.
            if (ScreenResolution.HasValue) newParams.Add("sr", $"{ScreenResolution.Value.Width}x{ScreenResolution.Value.Height}");
            if (ViewportSize.HasValue) newParams.Add("vp", $"{ViewportSize.Value.Width}x{ViewportSize.Value.Height}");
            if (Language != null) newParams.Add("ul", Language);
            if (ScreenColors.HasValue) newParams.Add("sd", $"{ScreenColors.Value}-bits");
            if (Referrer != null) newParams.Add("dr", Referrer);
            if (Encoding != null) newParams.Add("de", Encoding);
            if (IpOverride != null) newParams.Add("uip", IpOverride);
            if (UserAgentOverride != null) newParams.Add("ua", UserAgentOverride);
            if (HostName != null) newParams.Add("dh", HostName);
            if (Page != null) newParams.Add("dp", Page);
            if (Title != null) newParams.Add("dt", Title);
            if (ExperimentId != null) newParams.Add("xid", ExperimentId);
            if (ExperimentVariant != null) newParams.Add("xvar", ExperimentVariant);
            if (LocationOverride != null) newParams.Add("geoid", LocationOverride);

            foreach (var custom in data.Concat(@params))
            {
                newParams[custom.Key] = custom.Value;
            }

            return newParams;
        }

        public void Send(IDictionary<string, string> @params)
        {
            // An empty PropertyId drops the hit silently.
            if (!string.IsNullOrEmpty(PropertyId) && !IsSampledOut())
            {
                serviceManager.EnqueueHit(AddRequiredHitData(@params));
            }
        }

        /// <summary>
        /// Decides per ClientId, not per hit, so one client's hits are either all kept or all
        /// dropped. A null ClientId is never sampled out when the rate is above 0.
        /// </summary>
        private bool IsSampledOut()
        {
            if (SampleRate <= 0.0f)
            {
                return true;
            }

            // The rate is scaled to a 0-10000 range. At 25%, hashes whose absolute value modulo
            // 10000 is below 2500 are kept, which is roughly a quarter of clients.
            return SampleRate < 100.0f && ClientId != null && Math.Abs(ClientId.GetHashCode()) % 10000 >= (SampleRate * 100.0f);
        }
    }

    /// <summary>
    /// Rate limiter that starts full. Its capacity equals the initial token count, and it refills
    /// at fillRate tokens per second.
    /// </summary>
    internal class TokenBucket
    {
        private double capacity;
        private double tokens;
        private double fillRate;
        private DateTime timeStamp;

        private readonly object locker = new object();

        public TokenBucket(double tokens, double fillRate)
        {
            this.capacity = tokens;
            this.tokens = tokens;
            this.fillRate = fillRate;
            this.timeStamp = DateTime.UtcNow;
        }

        public bool Consume(double tokens = 1)
        {
            // GetTokens changes the count and the timestamp, so the refill and the deduction must
            // happen under the same lock.
            lock (locker)
            {
                if (GetTokens() - tokens > 0)
                {
                    this.tokens -= tokens;
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Refills from the elapsed time and caps the result at capacity. With capacity 20,
        /// fillRate 2 and 5 tokens left, 3 seconds later gives min(20, 5 + 6) = 11.
        /// </summary>
        private double GetTokens()
        {
            DateTime now = DateTime.UtcNow;
            if (tokens < capacity)
            {
                var newTokens = fillRate * (now - timeStamp).TotalSeconds;
                tokens = Math.Min(capacity, tokens + newTokens);
                timeStamp = now;
            }

            return tokens;
        }
    }
}
