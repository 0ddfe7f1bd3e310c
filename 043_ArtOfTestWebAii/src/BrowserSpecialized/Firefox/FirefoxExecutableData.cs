/*
 * Holds the facts known about one installed Firefox executable: its version text and parsed
 * version, its architecture, its exe path and its install folder. Only this assembly sets them.
 */
using System;
using System.Diagnostics;

namespace ArtOfTest.WebAii.BrowserSpecialized.Firefox
{
    /// <summary>
    /// Describes an installed Firefox executable.
    /// </summary>
    [DebuggerDisplay("{Version}: {PathToExe}")]
    public class FirefoxExecutableData
    {
        public string OriginalVersionString { get; internal set; }

        public string Architecture { get; internal set; }

        public Version Version { get; internal set; }

        public string PathToExe { get; internal set; }

        public string InstallDirectory { get; internal set; }
    }
}
