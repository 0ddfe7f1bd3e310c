using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Reflection;
using System.Runtime.Remoting.Proxies;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.SourceControl;
using Autofac;
using Microsoft.TeamFoundation.VersionControl.Client;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The project's source-control provider (009) deciding on the statuses and pending changes the team server plug-in
    /// gives: 005's TFSServer.QueryStatus answers Uncontrolled for a file the server doesn't have and Unmodified for a
    /// file it has with no pending change; its QueryPendingChanges wraps each of the workspace's changes in a
    /// TFSPendingChangeInfo. The plug-in needs a team server (its stand-in refuses every connection), so the server
    /// here is a proxy that answers those statuses or changes and keeps the calls it is given.
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class TeamServerStatusTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "tfs-status-" + Guid.NewGuid().ToString("N"));
        private readonly Orchestrator previous = Orchestrator.Current;
        private readonly ILifetimeScope previousScope = LightTestExtensions.ScopedContainer;

        public TeamServerStatusTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            Orchestrator.Current = previous;
            if (LightTestExtensions.ScopedContainer != previousScope)
            {
                LightTestExtensions.ScopedContainer.Dispose();
                LightTestExtensions.ScopedContainer = previousScope;
            }
            Directory.Delete(root, true);
        }

        private static TestStudioSourceControlProvider Connected(Calls server)
        {
            var provider = new TestStudioSourceControlProvider();
            provider.Info = (IRepositoryInfo)new Calls(typeof(IRepositoryInfo), call => SourceControlType.TFS).GetTransparentProxy();
            provider.SourceControl = (ITestStudioSourceControl)server.GetTransparentProxy();
            typeof(SourceControlProviderBase).GetProperty("IsConnected").SetValue(provider, true);
            return provider;
        }

        /// <summary>
        /// A test under source control is checked out when it first becomes dirty (LightProjectModule checks out a test
        /// whose status is Included). The project is put together as a load leaves it (a load doesn't run here: it goes
        /// through the WPF dispatcher): the project's light tests provider, the connected provider, the test's load event.
        /// </summary>
        [Fact]
        public void A_test_the_team_server_has_unchanged_is_checked_out_when_it_becomes_dirty()
        {
            string testPath = Path.Combine(root, "Login.tstest");
            var server = new Calls(typeof(ITestStudioSourceControl), call =>
            {
                switch (call.MethodName)
                {
                    case "QueryStatus":
                        return new Dictionary<string, SourceControlStatus> { { testPath, SourceControlStatus.Unmodified } };
                    case "ShouldUpdateDirtyState": return false; // as TFSServer answers
                }
                return true;
            });
            var provider = Connected(server);
            var manager = new ProjectDataManager();
            var project = new Project(root) { DataManager = manager };
            var lightTests = new LightTestsProvider { Project = project };
            const BindingFlags field = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(FileSystemProvider).GetField("_lightTestsProvider", field).SetValue(manager.FileSystemProvider, lightTests);
            typeof(ProjectDataManager).GetField("sourceControlProvider", field).SetValue(manager, provider);
            manager.FileSystemProvider.SourceControl = provider;
            Orchestrator.Current = null;
            var scope = new ContainerBuilder();
            scope.RegisterInstance(lightTests);
            LightTestExtensions.ScopedContainer = scope.Build();
            Assert.NotNull(manager.LightProject); // the module hooks the provider's load events
            var lightTest = new LightTest("tests", testPath, root);
            typeof(FileSystemProvider).GetMethod("OnLightTestLoaded", field).Invoke(manager.FileSystemProvider, new object[] { lightTest });
            Assert.True(provider.QueryLightProjectElementsState(lightTest));

            lightTest.IsDirty = true;

            Assert.Contains(testPath, (string[])server.Made.Single(c => c.MethodName == "TFSCheckOut").Args[1]);
            Assert.True(lightTest.IsDirty);
        }

        [Fact]
        public void Commit_adds_the_files_the_team_server_reports_uncontrolled_then_checks_in_every_file()
        {
            string newTest = Path.Combine(root, "New.tstest");
            string keptTest = Path.Combine(root, "Kept.tstest");
            File.WriteAllText(newTest, "");
            File.WriteAllText(keptTest, "");
            var server = new Calls(typeof(ITestStudioSourceControl), call =>
            {
                switch (call.MethodName)
                {
                    case "QueryStatus":
                        // as TFSServer's batch QueryStatus answers
                        return new Dictionary<string, SourceControlStatus>
                        {
                            { newTest, SourceControlStatus.Uncontrolled },
                            { keptTest, SourceControlStatus.Unmodified }
                        };
                    case "AddFiles": return true;
                    case "Commit": return new ConflictInfo[0];
                }
                return null;
            });
            var provider = Connected(server);

            Assert.True(provider.CommitFiles("check in", new[] { newTest, keptTest }));

            Assert.Equal(new[] { "QueryStatus", "AddFiles", "Commit" }, server.Made.Select(c => c.MethodName));
            Assert.Equal(new[] { newTest }, (string[])server.Made[1].Args[1]);
            Assert.Equal(new[] { newTest, keptTest }, (string[])server.Made[2].Args[2]);
        }

        /// <summary>
        /// The project explorer asks the provider (through ProjectDataManager.UndoPendingDeletes) to revert the pending
        /// deletes. The changes are the plug-in's own TFSPendingChangeInfo, built as TFSServer.QueryPendingChanges builds
        /// them from the workspace's pending sets.
        /// </summary>
        [Fact]
        public void Undoing_pending_deletes_reverts_only_the_team_server_changes_that_delete_and_returns_their_paths()
        {
            string deleted = Path.Combine(root, "Login.tstest");
            string edited = Path.Combine(root, "Search.tstest");
            Type info = Type.GetType("ArtOfTest.Common.TFSClient.TFSPendingChangeInfo, Telerik.TestStudio.Plugins", true);
            var changes = new[]
            {
                (PendingChangeInfo)Activator.CreateInstance(info, new PendingChange { ChangeType = ChangeType.Delete | ChangeType.Lock, LocalItem = deleted }),
                (PendingChangeInfo)Activator.CreateInstance(info, new PendingChange { ChangeType = ChangeType.Edit, LocalItem = edited })
            };
            var server = new Calls(typeof(ITestStudioSourceControl), call =>
            {
                switch (call.MethodName)
                {
                    case "QueryPendingChanges": return changes;
                    case "UndoPendingChanges": return true;
                }
                return null;
            });
            var provider = Connected(server);

            Assert.Equal(new[] { deleted }, provider.UndoPendingDeletes());

            Assert.Equal(new[] { "QueryPendingChanges", "UndoPendingChanges" }, server.Made.Select(c => c.MethodName));
            Assert.Equal(new[] { deleted }, (string[])server.Made[1].Args[1]);
        }

        /// <summary>
        /// An interface's implementation that answers each call with what it is given and keeps the calls.
        /// </summary>
        private class Calls : RealProxy
        {
            public readonly List<IMethodCallMessage> Made = new List<IMethodCallMessage>();
            private readonly Func<IMethodCallMessage, object> answer;

            public Calls(Type type, Func<IMethodCallMessage, object> answer) : base(type)
            {
                this.answer = answer;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Made.Add(call);
                return new ReturnMessage(answer(call), null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
