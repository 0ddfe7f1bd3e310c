using System.IO;
using Tests.Shared;
using Xunit;

namespace ArtOfTest.WebAii.Design.Execution.Tests
{
    // The engine's test classes run one after the other with one fixture: the registry that Mono keeps in files is
    // read from MONO_REGISTRY_PATH once a process, so a second host's settings would not be found.
    [CollectionDefinition("Engine")]
    public class EngineCollection : ICollectionFixture<EngineFixture>
    {
    }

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
