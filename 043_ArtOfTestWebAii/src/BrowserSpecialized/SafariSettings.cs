/*
 * Holds a list of Safari settings in a serializable object exposed as Safari.
 */
using System.Collections.Generic;

namespace ArtOfTest.WebAii.BrowserSpecialized
{
    [System.Serializable]
    class SafariSettings
    {
        public SafariSettings(List<SafariProperties> safariSettings)
        {
            // The list reference is kept as passed, so later caller changes show through Safari.
            this.Safari = safariSettings;
        }

        public List<SafariProperties> Safari { get; private set; }
    }
}
