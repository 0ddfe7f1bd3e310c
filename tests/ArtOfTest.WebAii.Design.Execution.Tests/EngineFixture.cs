using System.IO;
using Tests.Shared;
using Xunit;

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

    // The engine's test classes share one fixture and run one after another: the engine keeps its run in static
    // state, and Mono reads the registry folder (MONO_REGISTRY_PATH) once, so a second host's registry settings
    // would not be seen.
    [CollectionDefinition(Name)]
    public sealed class EngineCollection : ICollectionFixture<EngineFixture>
    {
        public const string Name = "Engine";
    }
}
