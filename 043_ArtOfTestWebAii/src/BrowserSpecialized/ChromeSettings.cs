/*
 * Wraps a string-keyed dictionary of Chrome options in a serializable object that exposes it as
 * Chrome.
 */
using System.Collections.Generic;

namespace ArtOfTest.WebAii.BrowserSpecialized
{
    [System.Serializable]
    class ChromeSettings
    {
        public ChromeSettings(Dictionary<string, object> chromeSettings)
        {
            // The reference is kept as passed, so later caller changes show through Chrome.
            this.Chrome = chromeSettings;
        }

        public Dictionary<string, object> Chrome { get; private set; }
    }
}
