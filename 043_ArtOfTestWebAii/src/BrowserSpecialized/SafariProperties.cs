/*
 * Holds one Safari setting as a Type string, a Key and an untyped Value.
 */
using System;

namespace ArtOfTest.WebAii.BrowserSpecialized
{
    class SafariProperties
    {
        public string Type { get; set; }

        public string Key { get; set; }

        public object Value { get; set; }
    }
}
