using System.Runtime.CompilerServices;

// The framework's Chromium actions fill the internal LauncherOptions that cross the pipe.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii")]
