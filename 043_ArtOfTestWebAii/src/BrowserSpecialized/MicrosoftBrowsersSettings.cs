/*
 * Holds a list of entries for Microsoft browsers in a serializable object exposed as
 * MicrosoftBrowser. Each entry pairs a RegKey and a RegName with an untyped Value.
 */
using System;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.BrowserSpecialized
{
    [Serializable]
    class MicrosoftBrowsersSettings
    {
        public MicrosoftBrowsersSettings(List<MicrosoftBrowsersProperties> ieSettings)
        {
            // The list reference is kept as passed, and a null is not rejected.
            MicrosoftBrowser = ieSettings;
        }

        public List<MicrosoftBrowsersProperties> MicrosoftBrowser { get; private set; }
    }

    class MicrosoftBrowsersProperties
    {
        public string RegKey { get; set; }

        public string RegName { get; set; }

        public object Value { get; set; }
    }
}
