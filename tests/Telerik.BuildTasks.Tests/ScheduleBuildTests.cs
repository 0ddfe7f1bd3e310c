using System;
using System.IO;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using Xunit;

namespace Telerik.BuildTasks.Tests
{
    /// <summary>
    /// The build server here is the folder-backed stand-in of stubs/TfsBuildServer. Items are made
    /// with treatAsFilePath false, so their backslashes stay as a Windows host would pass them.
    /// </summary>
    public class ScheduleBuildTests
    {
        private static ScheduleBuild Task(TempFolder server, BuildEngine engine, params ITaskItem[] definitions)
        {
            Directory.CreateDirectory(Path.Combine(server.Path, "defaultcollection", "Controls", "Nightly"));
            File.WriteAllText(Path.Combine(server.Path, "defaultcollection", "agents.txt"), "Agent1\t\nAgent2\tvstfs:///Build/Build/7\n");
            return new ScheduleBuild
            {
                BuildEngine = engine,
                TfsUrl = new Uri(server.Path).AbsoluteUri,
                BuildUri = "vstfs:///Build/Build/7",
                RunOnSameAgent = true,
                BuildDefinitions = definitions
            };
        }

        [Fact]
        public void QueuesTheDefinitionOnTheAgentOfTheCurrentBuild()
        {
            using (var server = new TempFolder())
            {
                var engine = new BuildEngine();

                var ok = Task(server, engine, new TaskItem(@"Controls\Nightly", false)).Execute();

                Assert.True(ok, string.Join("\n", engine.Errors));
                var queued = File.ReadAllText(Path.Combine(server.Path, "defaultcollection", "Controls", "Nightly", "queue", "1.txt"));
                Assert.Equal("AboveNormal" + Environment.NewLine + "AgentSettings=AgentSettings(Name=Agent2)\n", queued);
            }
        }

        [Fact]
        public void BuildArgumentsAreQueuedWithTheAgentOfTheCurrentBuild()
        {
            using (var server = new TempFolder())
            {
                var engine = new BuildEngine();
                var definition = new TaskItem(@"Controls\Nightly", false);
                definition.SetMetadata("BuildArguments", "/p:Flavor=Release");

                var ok = Task(server, engine, definition).Execute();

                Assert.True(ok, string.Join("\n", engine.Errors));
                var queued = File.ReadAllText(Path.Combine(server.Path, "defaultcollection", "Controls", "Nightly", "queue", "1.txt"));
                Assert.Equal("AboveNormal" + Environment.NewLine + "MSBuildArguments=/p:Flavor=Release\nAgentSettings=AgentSettings(Name=Agent2)\n", queued);
            }
        }

        [Fact]
        public void MalformedOrUnknownDefinitionsFailTheTask()
        {
            using (var server = new TempFolder())
            {
                var malformed = new BuildEngine();
                Assert.False(Task(server, malformed, new TaskItem(@"Controls\Nightly", false), new TaskItem("NoProject")).Execute());
                Assert.Equal(new[] { "Build definition (NoProject) is not in the correct format" }, malformed.Errors);
                Assert.False(Directory.Exists(Path.Combine(server.Path, "defaultcollection", "Controls", "Nightly", "queue")));

                var unknown = new BuildEngine();
                Assert.False(Task(server, unknown, new TaskItem(@"Controls\Weekly", false)).Execute());
                Assert.Single(unknown.Errors);
            }
        }
    }
}
