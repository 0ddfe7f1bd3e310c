using System.Configuration;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Definition for Settings for responsive web
    /// </summary>
    public class ResponsiveWebSettingsConfigSectionHandler :ConfigurationSection
    {
        /// <summary>
        /// These keys must match the names in the ConfigurationProperty attributes, or the indexer
        /// lookup fails.
        /// </summary>
        const string WIDTH_KEY = "width";
        const string HEIGHT_KEY = "height";
        const string USER_AGENT_KEY = "userAgent";
        ///<summary>
        /// Specifies the width of the browser
        /// </summary>
        [ConfigurationProperty("width", IsRequired = false)]
        public int Width
        {
            // The attributes give no DefaultValue, so an absent width or height reads as 0 and an
            // absent userAgent as null.
            get { return (int)this[WIDTH_KEY]; }
            set { this[WIDTH_KEY] = value; }
        }

        ///<summary>
        /// Specifies the height of the browser
        /// </summary>
        [ConfigurationProperty("height", IsRequired = false)]
        public int Height
        {
            get { return (int)this[HEIGHT_KEY]; }
            set { this[HEIGHT_KEY] = value; }
        }

        ///<summary>
        /// Specifies the user agent of the browser
        /// </summary>
        [ConfigurationProperty("userAgent", IsRequired = false)]
        public string UserAgent
        {
            get { return (string)this[USER_AGENT_KEY]; }
            set { this[USER_AGENT_KEY] = value; }
        }
    }
}
