/*
 * Wraps a string-keyed dictionary of Firefox options in a serializable object that exposes it as
 * Firefox.
 */
using System.Collections.Generic;

namespace ArtOfTest.WebAii.BrowserSpecialized
{
    [System.Serializable]
    class FirefoxSettings
    {
        public FirefoxSettings(Dictionary<string, object> firefoxSettings)
        {
            // The reference is kept as passed, so later caller changes show through Firefox.
            this.Firefox = firefoxSettings;
        }

        public Dictionary<string, object> Firefox { get; private set; }
    }
}
