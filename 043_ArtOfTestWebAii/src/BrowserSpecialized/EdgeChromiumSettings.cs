/*
 * Wraps a string-keyed dictionary of Edge options in a serializable object that exposes it as
 * Edge.
 */
using System.Collections.Generic;

namespace ArtOfTest.WebAii.BrowserSpecialized
{
    [System.Serializable]
    class EdgeChromiumSettings
    {
        public EdgeChromiumSettings(Dictionary<string, object> edgeSettings)
        {
            // The reference is kept as passed, and a null is not rejected.
            Edge = edgeSettings;
        }

        public Dictionary<string, object> Edge { get; private set; }
    }
}
