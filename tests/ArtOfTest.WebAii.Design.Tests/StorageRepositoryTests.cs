using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Repository;
using ArtOfTest.WebAii.Design.ResultsServer;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Storage.Local;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The storage repository's data bus and where it keeps each kind of document. The bus is given repositories
    /// on disk (089's local storage) under a temp folder, one folder per collection the mapping names.
    /// </summary>
    public class StorageRepositoryTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DesignStorageRepository_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        [Fact]
        public async Task ReportDefinitionIsKeptOncePerIdAndFoundByItsProject()
        {
            var bus = new RepositoryDataBus(new LocalRepositoryFactory(_folder));
            Guid projectId = Guid.NewGuid();
            var definition = new ReportDefinition { Id = Guid.NewGuid(), ProjectId = projectId, Name = "Weekly" };
            await bus.UploadAsync(definition);
            definition.Name = "Weekly (all lists)";
            await bus.UploadAsync(definition);
            await bus.UploadAsync(new ReportDefinition { Id = Guid.NewGuid(), ProjectId = Guid.NewGuid(), Name = "Other project" });

            var forProject = await bus.DownloadReportDefinitionsForProjectAsync(projectId);

            Assert.Equal(new[] { "Weekly (all lists)" }, forProject.Select(document => document.Data.Name).ToArray());
            Assert.Equal("Weekly (all lists)", (await bus.DownloadReportDefinitionByIdAsync(definition.Id)).Data.Name);
        }

        [Theory]
        [InlineData(typeof(TestIdTransport), "tests", typeof(TestBase), true)]
        [InlineData(typeof(ProjectNameTransport), "projects", typeof(Project), true)]
        [InlineData(typeof(RunResult), "results", typeof(RunResult), true)]
        [InlineData(typeof(TestListResultTransport), "testlistresults", typeof(TestListResultTransport), false)]
        [InlineData(typeof(RunResultCountersTransport), "runresultcounters", typeof(RunResultCountersTransport), false)]
        [InlineData(typeof(string), "", typeof(string), true)]
        public void MappingNamesCollectionSchemaAndSerializer(Type type, string collection, Type schema, bool specialSerializer)
        {
            var mapping = new RepositoryResourceMapping();

            Assert.Equal(collection, mapping.GetCollectionName(type));
            Assert.Equal(schema.FullName, mapping.GetSchema(type));
            Assert.Equal(specialSerializer, mapping.IsSpecialSerializerRequired(type));
        }

        /// <summary>
        /// Repositories on disk: a document type's files go to the folder of the collection that the storage
        /// repository's mapping names for it (for a lightweight repository, the collection of the full type).
        /// </summary>
        internal class LocalRepositoryFactory : IExtendedRepositoryFactory
        {
            private readonly string _root;
            private readonly RepositoryResourceMapping _mapping = new RepositoryResourceMapping();
            private readonly FileReaderWriterSync _files = new FileReaderWriterSync();

            public LocalRepositoryFactory(string root)
            {
                _root = root;
            }

            public IStorageRepository<IStorageDocument<T>> CreateRepository<T>(params string[] pathParts) where T : class, IDataTransport
            {
                return Create<T>(typeof(T));
            }

            public IStorageRepository<IStorageDocument<T>> CreateLightweightRepository<T, U>(params string[] pathParts)
                where T : class, IDataTransport
                where U : class, IDataTransport
            {
                return Create<T>(typeof(U));
            }

            private IStorageRepository<IStorageDocument<T>> Create<T>(Type stored) where T : class, IDataTransport
            {
                var pathBuilder = new CollectionPathBuilder(_files, Path.Combine(_root, _mapping.GetCollectionName(stored)));
                return new LocalStorageRepository<IStorageDocument<T>, T>(_files, pathBuilder);
            }
        }

        private class CollectionPathBuilder : LocalSimplePathBuilder
        {
            public CollectionPathBuilder(FileReaderWriterSync files, string folder)
                : base(files, folder)
            {
            }

            protected override string CollectionPathFormat
            {
                get { return "{0}"; }
            }

            protected override string FilenameFormat
            {
                get { return "{0}.json"; }
            }
        }
    }
}
