using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Json object for browser settings.
    /// </summary>
    [Serializable]
    class ChromeSettings
    {
        /// <summary>
        /// The dictionary is stored as given, not copied, so later changes by the caller show up in
        /// what is saved.
        /// </summary>
        public ChromeSettings(Dictionary<string, object> chromeSettings)
        {
            this.Chrome = chromeSettings;
        }

        /// <summary>
        /// When saved as JSON, the property name Chrome becomes the key that holds these settings.
        /// </summary>
        public Dictionary<string, object> Chrome { get; private set; }
    }

    /// <summary>
    /// The wrapper exists so that, when saved as JSON, the list sits under a property named Safari.
    /// </summary>
    [Serializable]
    class SafariSettings
    {
        public SafariSettings(List<SafariProperties> safariSettings)
        {
            this.Safari = safariSettings;
        }

        public List<SafariProperties> Safari { get; private set; }
    }

    [Serializable]
    class FirefoxSettings
    {
        /// <summary>
        /// The dictionary is stored as given; the property name Firefox becomes the JSON key.
        /// </summary>
        public FirefoxSettings(Dictionary<string, object> firefoxSettings)
        {
            this.Firefox = firefoxSettings;
        }

        public Dictionary<string, object> Firefox { get; private set; }
    }

    [Serializable]
    class IESettings
    {
        /// <summary>
        /// The list is stored as given; the property name InternetExplorer becomes the JSON key.
        /// </summary>
        public IESettings(List<IEProperties> ieSettings)
        {
            this.InternetExplorer = ieSettings;
        }

        public List<IEProperties> InternetExplorer { get; private set; }
    }

    class IEProperties
    {
        /// <summary>
        /// Gets or sets the name of the reg key.
        /// </summary>
        /// <value>The name of the reg key.</value>
        public string RegKey { get; set; }
        /// <summary>
        /// Gets or sets the reg key value.
        /// </summary>
        /// <value>The reg key value.</value>
        public string RegName { get; set; }
        /// <summary>
        /// The value is typed as object so it can hold whatever data the entry carries.
        /// </summary>
        public object Value { get; set; }
    }

    class SafariProperties
    {
        /// <summary>
        /// A public parameterless constructor allows instances to be created empty and then filled
        /// in through the setters.
        /// </summary>
        public SafariProperties()
        {

        }

        public string Type { get; set; }
        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key { get; set; }
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public object Value { get; set; }
    }

}
