using System.Collections.Generic;

namespace GoogleAnalytics
{
    /// <summary>
    /// Builds the Measurement Protocol parameters of one hit. Each Set call returns a new builder,
    /// so a builder that was already handed out never changes.
    /// </summary>
    public class HitBuilder
    {
        private readonly IDictionary<string, string> data;

        private HitBuilder(IDictionary<string, string> data)
        {
            this.data = data;
        }

        /// <summary>
        /// An event hit (t=event) with category, action, label and value.
        /// </summary>
        public static HitBuilder CreateCustomEvent(string category, string action, string label, long value)
        {
            var data = new Dictionary<string, string>();
            data.Add("t", "event");
            data.Add("ec", category);
            data.Add("ea", action);
            if (label != null) data.Add("el", label);
            data.Add("ev", value.ToString());
            return new HitBuilder(data);
        }

        /// <summary>
        /// A screen view hit (t=screenview); the screen name goes in cd.
        /// </summary>
        public static HitBuilder CreateScreenView(string screenName)
        {
            var data = new Dictionary<string, string>();
            data.Add("t", "screenview");
            if (screenName != null) data.Add("cd", screenName);
            return new HitBuilder(data);
        }

        /// <summary>
        /// A page view hit (t=pageview); the page goes in dp.
        /// </summary>
        public static HitBuilder CreatePageView(string page)
        {
            var data = new Dictionary<string, string>();
            data.Add("t", "pageview");
            if (page != null) data.Add("dp", page);
            return new HitBuilder(data);
        }

        /// <summary>
        /// An exception hit (t=exception) with its description and whether it was fatal.
        /// </summary>
        public static HitBuilder CreateException(string description, bool isFatal)
        {
            var data = new Dictionary<string, string>();
            data.Add("t", "exception");
            if (description != null) data.Add("exd", description);
            data.Add("exf", isFatal ? "1" : "0");
            return new HitBuilder(data);
        }

        /// <summary>
        /// Custom dimension slots are cd1, cd2, ...; setting a slot again replaces its value.
        /// </summary>
        public HitBuilder SetCustomDimension(int index, string dimension)
        {
            var copy = new Dictionary<string, string>(data);
            copy["cd" + index] = dimension;
            return new HitBuilder(copy);
        }

        public IDictionary<string, string> Build()
        {
            return new Dictionary<string, string>(data);
        }
    }
}
