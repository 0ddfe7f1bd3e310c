namespace ArtOfTest.WebAii.Design.Repository
{
    using System.Collections.Generic;
    using System.Linq;
    using Common.Design;
    using Telerik.TestStudio.Interfaces.Storage;
    using Telerik.TestStudio.Interfaces.Storage.Cloud;
    using Telerik.TestStudio.Shared.Serialization;
    using Telerik.TestStudio.Shared.Storage.Cloud;

    /// <summary>
    /// A factory implementation for creating a project connected to an internet based document sotrage repository.
    /// </summary>
    public class ProjectCloudStorageRepositoryFactory : IExtendedRepositoryFactory
    {
        private readonly ICloudStorageSession _repoSession;
        private readonly JsonSerializerSettingsDelegate _getSerializationDelegate;
        private readonly IRepositoryResourceMapping _mapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectCloudStorageRepositoryFactory" /> class.
        /// </summary>
        /// <param name="repositorySession">The repository session.</param>
        /// <param name="mapper">The mapper to associate a project with a web service endpoint.</param>
        public ProjectCloudStorageRepositoryFactory(ICloudStorageSession repositorySession, IRepositoryResourceMapping mapper)
        {
            _repoSession = repositorySession;
            _mapper = mapper;
            _getSerializationDelegate = SerializerService.GetFullLoaderSettings;
        }

        /// <summary>
        /// Creates the repository.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pathParts">The path parts.</param>
        /// <returns>
        /// </returns>
        public IStorageRepository<IStorageDocument<T>> CreateRepository<T>(params string[] pathParts)
            where T : class, IDataTransport
        {
            var type = typeof(T);
            var collectionName = _mapper.GetCollectionName(type);
            // Only types the mapper flags get the full loader settings; for the rest, null is
            // passed to the repository.
            var customSerializer = _mapper.IsSpecialSerializerRequired(type) ? _getSerializationDelegate : null;
            List<string> parts = null;
            // A null path array stays null rather than becoming an empty list, and the repository
            // receives that null.
            if (pathParts != null)
            {
                parts = pathParts.ToList();
            }
            // The schema comes from the mapper here, while the lightweight variant below uses the
            // type's full name instead.
            return new CloudStorageRepository<IStorageDocument<T>, T>(_repoSession, collectionName, _mapper.GetSchema(type), parts, customSerializer);
        }

        /// <summary>
        /// Creates the lightweight repository.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="U"></typeparam>
        /// <param name="pathParts">The path parts.</param>
        /// <returns>
        /// </returns>
        public IStorageRepository<IStorageDocument<T>> CreateLightweightRepository<T, U>(params string[] pathParts)
            where T : class, IDataTransport
            where U : class, IDataTransport
        {
            // Collection, serializer choice and schema all come from U, while documents are typed
            // as T. This lets a lighter T be read from the collection that stores U. For example,
            // with T as a summary type and U as a full transport, the repository targets U's
            // collection under the schema U.FullName.
            var type = typeof(U);
            var collectionName = _mapper.GetCollectionName(type);
            var customSerializer = _mapper.IsSpecialSerializerRequired(type) ? _getSerializationDelegate : null;
            List<string> parts = null;
            if (pathParts != null)
            {
                parts = pathParts.ToList();
            }
            // The schema is U's full type name, not the mapper's schema, so it matches only if the
            // mapper also uses full type names for U.
            return new CloudStorageRepository<IStorageDocument<T>, T>(_repoSession, collectionName, type.FullName, parts, customSerializer);
        }
    }
}
