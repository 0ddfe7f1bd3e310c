// DesignModule is declared in no file of the first commit: written from what the designer resolves from the host's
// AppContainer and its project scopes (ProjectViewModel, TestListsViewModel, the named progress reporters,
// ProjectDataManager and the providers, TestStudioSourceControlProvider).
namespace ArtOfTest.WebAii.Design.ProjectModel
{
    using Autofac;
    using ArtOfTest.WebAii.Design.ProjectModel.Providers;
    using ArtOfTest.WebAii.Design.ProjectModel.Providers.SourceControl;
    using ArtOfTest.WebAii.Design.UI;

    /// <summary>
    /// Module that registers what the designer resolves from the host's application container (StandaloneHost.Startup
    /// builds it) and from the project scope the host begins for each open project.
    /// </summary>
    public class DesignModule : Module
    {
        private readonly StandaloneHost host;

        public DesignModule(StandaloneHost host)
        {
            this.host = host;
        }

        #region Overridden methods

        /// <summary>
        /// Configures the container.
        /// </summary>
        /// <param name="builder">The builder.</param>
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterInstance(host).As<IUIProject>().ExternallyOwned();
            builder.RegisterInstance(host.InteractionService).As<IUserInteractionService>().ExternallyOwned();

            // The views' models live as long as the host: the project explorer's model follows every project the host
            // loads (its controller and the data pane share it), the test lists' grid and its controller share theirs.
            builder.RegisterType<ProjectViewModel>().SingleInstance().OnActivated(e => e.Instance.Initialize(host));
            builder.RegisterType<TestListsViewModel>().SingleInstance();

            // The views' models resolve the progress reporters from the application container, the providers from the
            // project scope: one reporter of each name serves both.
            builder.RegisterType<DataProgressReportingService>().Named<IDataProgressReportingService>(LightTestsProvider.PROGRESS_REPORTER_KEY).SingleInstance();
            builder.RegisterType<DataProgressReportingService>().Named<IDataProgressReportingService>(ElementsProvider.PROGRESS_REPORTER_KEY).SingleInstance();

            // One data manager and one provider of each kind per open project (the host's OpenProject begins its scope).
            builder.RegisterType<ProjectDataManager>().InstancePerLifetimeScope();
            builder.RegisterType<LightTestsProvider>().InstancePerLifetimeScope();
            builder.RegisterType<TestsProvider>().InstancePerLifetimeScope();
            builder.RegisterType<ElementsProvider>().InstancePerLifetimeScope();
            builder.RegisterType<DataSourcesProvider>().InstancePerLifetimeScope();

            // A new one each time the data manager binds the project to source control.
            builder.RegisterType<TestStudioSourceControlProvider>();
        }

        #endregion
    }
}
