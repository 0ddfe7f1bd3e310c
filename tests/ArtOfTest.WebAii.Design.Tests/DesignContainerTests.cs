using System;
using Autofac;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using ArtOfTest.WebAii.Design.UI;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The IDE's application container (DesignModule), which StandaloneHost.Startup builds for a host given none. Opening
    /// a project doesn't run here: the providers load through the WPF dispatcher (BaseProvider.InvokeOnUIThread names
    /// Dispatcher.Invoke(Action), which Mono's WindowsBase lacks), and the views' models are Freezables whose property
    /// setters Mono doesn't implement. So the test makes the resolutions the views and OpenProject make.
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class DesignContainerTests : IDisposable
    {
        private readonly Orchestrator previous = Orchestrator.Current;

        public void Dispose()
        {
            Orchestrator.Current = previous;
        }

        /// <summary>
        /// The project explorer's controller and its data pane get the one project model, set up with the host; each
        /// project scope (OpenProject begins one per project) has its own data manager, the explorer's errors go to the
        /// host's interaction service, and the light tests provider reports to the progress reporter the project model
        /// shows.
        /// </summary>
        [Fact]
        public void Startup_BuildsTheContainer_OfTheProjectViewsModelAndEachProjectsDataManagerAndProviders()
        {
            Orchestrator.Current = null;
            var host = new StandaloneHost();
            string[] introFiles = { System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Intro.html"), System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Intro.png") };
            bool hadIntro = System.IO.File.Exists(introFiles[0]);
            host.Startup();
            Orchestrator orchestrator = Orchestrator.Current;
            try
            {
                var projectModel = host.AppContainer.Resolve<ProjectViewModel>();
                Assert.Same(projectModel, host.AppContainer.Resolve<ProjectViewModel>());
                Assert.Same(host, projectModel.Host);

                using (ILifetimeScope first = host.AppContainer.BeginLifetimeScope())
                using (ILifetimeScope second = host.AppContainer.BeginLifetimeScope())
                {
                    var manager = first.Resolve<ProjectDataManager>();
                    Assert.Same(manager, first.Resolve<ProjectDataManager>());
                    Assert.NotSame(manager, second.Resolve<ProjectDataManager>());
                    Assert.Same(host.InteractionService, first.Resolve<IUserInteractionService>());

                    var provider = first.Resolve<LightTestsProvider>();
                    provider.AppContainer = first;
                    Assert.Same(host.AppContainer.ResolveNamed<IDataProgressReportingService>(LightTestsProvider.PROGRESS_REPORTER_KEY), provider.ProgressReporter);
                }
            }
            finally
            {
                host.ShutDown();
                IRecorderWindowManager recorder;
                if (orchestrator.Recorders.TryGetValue(TestType.Web, out recorder))
                    ((IWebRecorderWindowManager)recorder).Manager.Dispose();
                if (!hadIntro)
                    Array.ForEach(introFiles, System.IO.File.Delete);
            }
        }
    }
}
