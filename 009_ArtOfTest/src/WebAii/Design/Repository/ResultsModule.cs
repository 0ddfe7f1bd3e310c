/*
 * Registers with an Autofac container the services for storing and reading test list results, run
 * results and performance results, in cloud or local storage. Test list result data buses are
 * keyed by StorageType, and repositories are registered under names that combine storage kind and
 * document type, so consumers must ask by key or name. Constructor arguments such as collection
 * and schema are fixed here through NamedParameter. Local path builders are keyed by transport
 * type, and one shared serializer settings delegate is registered as an instance.
 */
namespace ArtOfTest.WebAii.Design.Repository
{
    using System.Diagnostics.CodeAnalysis;
    using Autofac;
    using ArtOfTest.WebAii.Design.Repository.TestListResults;
    using Telerik.TestStudio.Interfaces.Serialization;
    using Telerik.TestStudio.Interfaces.Storage;
    using Telerik.TestStudio.Interfaces.Storage.Local;
    using Telerik.TestStudio.Shared.Communication.Transports;
    using Telerik.TestStudio.Shared.Serialization;
    using Telerik.TestStudio.Shared.Storage;
    using Telerik.TestStudio.Shared.Storage.Cloud;
    using Telerik.TestStudio.Shared.Storage.Local;

    /// <summary>
    /// Module that registers all of the dependencies needed for handling Execution Repository functionality.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ResultsModule : Module
    {
        #region Overridden methods

        /// <summary>
        /// Configures the container.
        /// </summary>
        /// <param name="builder">The builder.</param>
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<FileReaderWriterSync>().As<IFileReaderWriterSync>();
            builder.RegisterType<Common.Design.SerializerService>().As<ISerializerService>();
            // Keyed-only registrations are not available as plain ITestListResultDataBus, so a
            // consumer must resolve with StorageType.Cloud or StorageType.Local.
            builder.RegisterType<CloudTestListResultDataBus>().Keyed(StorageType.Cloud, typeof(ITestListResultDataBus));
            builder.RegisterType<LocalTestListResultDataBus>().Keyed(StorageType.Local, typeof(ITestListResultDataBus));
            // NamedParameter matches constructor parameters by name, so renaming a
            // CloudStorageRepository constructor parameter stops these values from applying. The
            // null delegate means test list results get no custom serializer settings.
            builder.RegisterType<CloudStorageRepository<IStorageDocument<TestListResultTransport>, TestListResultTransport>>()
                .Named<IStorageRepository<IStorageDocument<TestListResultTransport>>>("CloudTestListResultTransport")
                .WithParameters(new[]
                {
                    new NamedParameter("collectionName", "testlistresults"),
                    new NamedParameter("schema", typeof(TestListResultTransport).FullName),
                    new NamedParameter("getSerializationDelegate", null)
                });

            // The serializer factory is set to null for this repository instead of being taken
            // from the container.
            builder.RegisterType<LocalStorageRepository<IStorageDocument<TestListResultTransport>, TestListResultTransport>>()
                .Named<IStorageRepository<IStorageDocument<TestListResultTransport>>>("LocalTestListResultTransport")
                .WithParameter(new NamedParameter("serializerFactory", null));
                
            // Run results and performance results share the "results" collection; their schema
            // strings, the full type names, are the only difference between them here.
            builder.RegisterType<CloudStorageRepository<IStorageDocument<Execution.RunResult>, Execution.RunResult>>()
                .Named<IStorageRepository<IStorageDocument<Execution.RunResult>>>("CloudRunResult")
                .WithParameters(new[]
                {
                    new NamedParameter("collectionName", "results"),
                    new NamedParameter("schema", typeof(Execution.RunResult).FullName)
                });

            // No parameters are supplied, so the container must satisfy every constructor
            // dependency of this local repository.
            builder.RegisterType<LocalStorageRepository<IStorageDocument<Execution.RunResult>, Execution.RunResult>>()
                .Named<IStorageRepository<IStorageDocument<Execution.RunResult>>>("LocalRunResult");

            builder.RegisterType<CloudStorageRepository<IStorageDocument<Execution.Profiler.ResultsFileXmlRoot>, Execution.Profiler.ResultsFileXmlRoot>>()
                .Named<IStorageRepository<IStorageDocument<Execution.Profiler.ResultsFileXmlRoot>>>("CloudPerfResult")
                .WithParameters(new[]
                {
                    new NamedParameter("collectionName", "results"),
                    new NamedParameter("schema", typeof(Execution.Profiler.ResultsFileXmlRoot).FullName)
                });
            // Path builders are keyed by the transport Type, so the lookup key is
            // typeof(TestListResultTransport) or typeof(Execution.RunResult).
            builder.RegisterType<LocalTestListResultPathBuilder>().Keyed<IStoragePathBuilder>(typeof(TestListResultTransport));
            builder.RegisterType<LocalRunResultPathBuilder>().Keyed<IStoragePathBuilder>(typeof(Execution.RunResult));

            builder.RegisterType<TestListResultCombinator>().As<ITestListResultCombinator>();

            // RegisterInstance hands out this one delegate on every resolve; it points to the same
            // full loader settings the cloud factory uses.
            builder.RegisterInstance(new JsonSerializerSettingsDelegate(Common.Design.SerializerService.GetFullLoaderSettings));

            builder.RegisterType<CloudStorageCredentials>();

            builder.RegisterType<CloudRunResultAttachmentsConverter>().As<IRunResultAttachmentsConverter>();
        }

        #endregion
    }
}
