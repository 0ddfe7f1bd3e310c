using System.IO;
using Tests.Shared;

namespace ArtOfTest.WebAii.Design.Execution.Tests
{
    // A project folder for the engine's runs, with the settings for headless Chromium and the page server of a
    // ChromiumHost (tests/Shared/ChromiumHost.cs).
    public sealed class EngineFixture : ChromiumHost
    {
        public EngineFixture()
            : base("engine-tests")
        {
            ProjectFolder = Path.Combine(Root, "Project");
            Directory.CreateDirectory(Path.Combine(ProjectFolder, "bin"));
        }

        public string ProjectFolder { get; }
    }
}
