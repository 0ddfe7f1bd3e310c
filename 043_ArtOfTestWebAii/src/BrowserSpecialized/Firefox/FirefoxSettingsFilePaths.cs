using System;
using System.IO;

namespace ArtOfTest.WebAii.BrowserSpecialized.Firefox
{
    /// <summary>
    /// Holds only the two profile file locations; nothing here checks that the files exist.
    /// </summary>
    internal class FirefoxSettingsFilePaths
    {
        /// <summary>
        /// Path to Profile Preferences JSON file
        /// </summary>
        /// <remarks>
        /// Ex. C:\Users\{username}\AppData\Local\Temp\{qd8fcfwm}\prefs.js
        /// </remarks>
        internal String PreferencesPath { get; set; }

        /// <summary>
        /// Path to Profile Handlers JSON file
        /// </summary>
        ///<remarks>
        /// Ex. C:\Users\{username}\AppData\Local\Temp\{qd8fcfwm}\handlers.json
        /// </remarks>
        internal String HandlersPath { get; set; }

    }
}
