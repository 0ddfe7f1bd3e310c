using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ResultsServer;
using Autofac;
using Telerik.TestingFramework.Extensions;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Interfaces.Storage.Local;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Storage.Cloud;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.IO;

namespace ArtOfTest.WebAii.Design.Repository
{
   public class RepositoryDataBus : IRepositoryDataBus
   {
      /// <summary>
      /// Field paths for documents whose data is stored under a "__value" wrapper. For example,
      /// "Id" becomes "Data.__value.Id".
      /// </summary>
      public const string ValuePrefix = "Data.__value.";
      /// <summary>
      /// Field paths for documents whose data sits directly under "Data". For example, "TestListId"
      /// becomes "Data.TestListId".
      /// </summary>
      public const string DataPrefix = "Data.";
      private const string CONTENT_TYPE = "application/octet-stream";
      /// <summary>
      /// Field list for the minimal repositories. Only the data Id, the last-update time and the
      /// attachment ids are fetched, which is enough to find a document's storage Id and Metadata
      /// without loading its body.
      /// </summary>
      private const string MINIMAL_FIELDS = "Data.__value.Id, Metadata.LastUpdate, Metadata.AttachmentIds";

      private IStorageRepository<IStorageDocument<Project>> _projectRepo;
      private IStorageRepository<IStorageDocument<TestBase>> _testRepo;
      private IStorageRepository<IStorageDocument<LightTestTransport>> _lightTestRepo;
      private IStorageRepository<IStorageDocument<LightProjectTransport>> _lightProjectRepo;
      private IStorageRepository<IStorageDocument<LightTestListTransport>> _lightTestListRepo;
      private IStorageRepository<IStorageDocument<ReportDefinition>> _reportDefinitionRepo;
      private IStorageRepository<IStorageDocument<LightTestListResultTransport>> _lightTestListResultRepo;
      private IStorageRepository<IStorageDocument<RunResultCountersTransport>> _runResultCountersRepo;
      private IStorageRepository<IStorageDocument<LightRunResultSingleTestTransport>> _lightTestResultRepo;
      private IStorageRepository<IStorageDocument<TestList>> _testListRepo;
      private IStorageRepository<IStorageDocument<RunResult>> _runResultRepo;
      private IStorageRepository<IStorageDocument<LightRunResultTransport>> _lightRunResultRepo;
      private IStorageRepository<IStorageDocument<ResultsFileXmlRoot>> _perfResultRepo;
      private IStorageRepository<IStorageDocument<TestListResultTransport>> _testListResultRepo;
      private IExtendedRepositoryFactory _repoFactory;
      private readonly IFileReaderWriterSync _fileReaderWriter;
      /// <summary>
      /// Holds one minimal repository per data type, keyed by the type passed to
      /// DownloadMinimalTransportById. It is cleared when RepositoryFactory changes, so the
      /// repositories are rebuilt from the new factory.
      /// </summary>
      private ConcurrentDictionary<Type, IStorageRepository<IStorageDocument<MinimalTransport>>> _minimalRepos = new ConcurrentDictionary<Type, IStorageRepository<IStorageDocument<MinimalTransport>>>();

      /// <summary>
      /// Constructor for the TS Service subscriber service
      /// </summary>
      public RepositoryDataBus(IExtendedRepositoryFactory repositoryFactory)
      {
         // With this constructor _fileReaderWriter stays unset. Uploading projects, tests and run
         // results reads files through it, so those uploads need the two-argument constructor.
         RepositoryFactory = repositoryFactory;
      }

      /// <summary>
      /// Constructor for TS Service Run result publisher. In this case, we pass a file reader / writer that we can reuse that also has logging capability.
      /// </summary>
      /// <param name="repositoryFactory"></param>
      /// <param name="fileReaderWriter"></param>
      public RepositoryDataBus(IExtendedRepositoryFactory repositoryFactory, IFileReaderWriterSync fileReaderWriter)
         : this(repositoryFactory)
      {
         _fileReaderWriter = fileReaderWriter;
      }

      private IStorageDocument<T> CreateDocument<T>(T data)
      {
         var document = new Telerik.TestStudio.Shared.Storage.StorageDocument<T>();
         document.Data = data;
         return document;
      }

      private async Task AddAttachmentAsync(ConcurrentBag<IBinaryStorageDocument> attachments, string fullFilePath, Uri baseUri)
      {
         // A file that does not exist is skipped silently rather than failing the upload. The
         // stream opened below is handed to the attachment document and is not closed here.
         if (_fileReaderWriter.FileExists(fullFilePath))
         {
            var fileUri = new Uri(fullFilePath);
            // The base URI must end with a separator so it is treated as a directory. With base
            // "C:\p\", the file "C:\p\Data\a.txt" becomes "Data/a.txt". Without the trailing
            // separator, the last folder name "p" would be kept in the result.
            var relativeUri = baseUri.MakeRelativeUri(fileUri);
            attachments.Add(new CloudBinaryStorageDocument
                                {
                                   Filename = relativeUri.ToString(),
                                   ContentType = RepositoryDataBus.CONTENT_TYPE,
                                   StreamData = _fileReaderWriter.OpenRead(fullFilePath)
                                });
         }
      }
      private async Task AddAttachmentsFromFolderAsync(ConcurrentBag<IBinaryStorageDocument> attachments, string basePath, string subfolderPath)
      {
         var soureSubfolder = _fileReaderWriter.PathCombine(basePath, subfolderPath);
         if (_fileReaderWriter.DirectoryExists(soureSubfolder))
         {
            var files = _fileReaderWriter.GetFiles(soureSubfolder);
            // The trailing backslash is forced so MakeRelativeUri yields paths relative to
            // basePath itself, not to its parent.
            var baseUri = new Uri(basePath.TrimEnd('\\') + "\\");
            foreach (var file in files)
            {
               // A file is left out only when its name starts with "~$" and it is also hidden. A
               // "~$" file that is not hidden is still attached.
               if(!Path.GetFileName(file).StartsWith("~$") || (File.GetAttributes(file) & FileAttributes.Hidden) != FileAttributes.Hidden)
               {
                  var localFile = file;
                  await AddAttachmentAsync(attachments, localFile, baseUri);
               }
            }
         }
      }

      private IQueryable<string> GetFilteredFiles(IQueryable<string> filenames)
      {
         // Each ignore filter adds one Where clause, and a name is kept only if it matches none of
         // the suffixes. EndsWith is the default comparison here, so matching is case-sensitive.
         var filters = ProjectModel.StandaloneHost.GetKnownProjectFolderFileTypesToIgnore();
         for(int i = 0; i < filters.Length; i++)
         {
            // The filter is copied into a variable declared inside the loop. The Where clauses run
            // later, when the files are enumerated, so each lambda has to capture its own value
            // rather than a shared loop variable.
            var filter = filters[i];
            filenames = filenames.Where(name => !name.EndsWith(filter));            
         }

         return filenames;
      }

      private async Task AddFilteredFilesToBagAsync(string baseDir, string currentDir, ConcurrentBag<IBinaryStorageDocument> bag)
      {
         // AsQueryable lets the files go through GetFilteredFiles. The filters are applied only
         // when the foreach below enumerates the files.
         var files = _fileReaderWriter.GetFiles(currentDir).AsQueryable();
         files = GetFilteredFiles(files);

         // Attachment names are made relative to baseDir, not currentDir, so files in subfolders
         // keep their folder path inside the project.
         var baseUri = new Uri(baseDir.TrimEnd('\\') + "\\");
         foreach (var file in files)
         {
            await AddAttachmentAsync(bag, file, baseUri);
         }
      }

      /// <summary>
      /// Depth-first walk. Each folder's own files are added first, then its subfolders are walked
      /// recursively, all relative to the same baseDir.
      /// </summary>
      private async Task ParseFileTreeAsync(string baseDir, IEnumerable<string> baseFolders, ConcurrentBag<IBinaryStorageDocument> bag)
      {
         foreach (var currentDir in baseFolders)
         {            
            await AddFilteredFilesToBagAsync(baseDir, currentDir, bag);

            var subFolders = _fileReaderWriter.GetDirectories(currentDir);
            await ParseFileTreeAsync(baseDir, subFolders, bag);
         }
      }

      /// <summary>
      /// Collects the files that are uploaded as project attachments. The order is: the data folder
      /// with no ignore filters, the filtered root files, the API testing files, and then every
      /// visible subfolder, recursively and filtered.
      /// </summary>
      private async Task<IList<IBinaryStorageDocument>> GetProjectDependenciesAsync(Project data)
      {
         var bag = new ConcurrentBag<IBinaryStorageDocument>();
         await AddAttachmentsFromFolderAsync(bag, data.ProjectFullPath, DataFolderNode.DATAFOLDER_FILENAME);

         string projectDir = data.ProjectFullPath;
         await AddFilteredFilesToBagAsync(projectDir, projectDir, bag);
         await AddApiTestingFilesToBagAsync(projectDir, bag);
         // Hidden folders are dropped by exact full-path comparison. These paths therefore have to
         // be built the same way GetDirectories returns them, or Except will not remove them.
         var hiddenFolders = FolderNode.HIDDEN_FOLDERS.Select(folder => _fileReaderWriter.PathCombine(projectDir, folder));
         // Only direct subfolders of the project are compared against the hidden list. Folders
         // nested deeper are reached through ParseFileTreeAsync and are not checked against it.
         var visibleFolders = _fileReaderWriter.GetDirectories(projectDir).Except(hiddenFolders);
         await ParseFileTreeAsync(projectDir, visibleFolders, bag);

         return bag.ToList();
      }

      private async Task AddApiTestingFilesToBagAsync(string baseDir,ConcurrentBag<IBinaryStorageDocument> bag)
      {
         var apiTestingFiles = ApiTestingFileHandler.GetApiTestingFilePaths(baseDir);
         var baseUri = new Uri(baseDir.TrimEnd('\\') + "\\");
         foreach (var path in apiTestingFiles)
         {
            await AddAttachmentAsync(bag, path, baseUri);
         }

      }
      /// <summary>
      /// Only a Test carries dependency files. Any other TestBase gets null, which means no
      /// attachments are set.
      /// </summary>
      private async Task<IList<IBinaryStorageDocument>> GetTestDependenciesAsync(TestBase data)
      {
         var bag = new ConcurrentBag<IBinaryStorageDocument>();
         var test = data as Test;
         if (test == null)
         {
            return null;
         }

         // Attachment names are relative to the project folder, while the code-behind and
         // image-store paths are combined with ProjectRootPath.
         var baseUri = new Uri(test.Project.ProjectFullPath.TrimEnd('\\') + "\\");

         await AddAttachmentAsync(bag, test.ProfilerConfigurationFilePath, baseUri);
         await AddAttachmentAsync(bag, Path.Combine(test.ProjectRootPath, test.CodeBehindFilePath), baseUri);
         await AddAttachmentAsync(bag, Path.Combine(test.ProjectRootPath, test.ElementImageStoreFilePath), baseUri);

         return bag.ToList();
      }

      /// <summary>
      /// Returns null when there are no test results or the results folder is missing. In that case
      /// the run result is uploaded without attachments.
      /// </summary>
      private async Task<IList<IBinaryStorageDocument>> GetRunResultDependenciesAsync(RunResult runResult)
      {
         if (runResult.TestResults == null || runResult.TestResults.Count == 0)
         {
            return null;
         }

         var resultsPath = runResult.ResultsPath;
         if (!_fileReaderWriter.DirectoryExists(resultsPath))
         {
            return null;
         }

         // Here the base is closed with "/" rather than "\", so the relative names are computed
         // against the results folder.
         var baseUri = new Uri(resultsPath.TrimEnd('/') + "/");
         var bag = new ConcurrentBag<IBinaryStorageDocument>();
         // Breadth-first walk over the results. A test used as a step carries its own TestResult,
         // which is queued so its nested step files are collected as well.
         var resultsToCheck = new Queue<TestResult>(runResult.TestResults);

         while (resultsToCheck.Any())
         {
            var testResult = resultsToCheck.Dequeue();
            foreach (var stepResult in testResult.StepResults)
            {
               var testAsStepResult = stepResult as Execution.TestAsStepResult;
               if (testAsStepResult != null && testAsStepResult.TestResult != null)
               {
                  resultsToCheck.Enqueue(testAsStepResult.TestResult);
                  // For a test used as a step, only its nested result is examined. Its own host
                  // state is not checked.
                  continue;
               }

               // When a step has an exception, the host state recorded with the exception is used
               // instead of the step's State. Only AutomationHostState supplies DOM and image
               // files.
               var hostState = (stepResult.Exception != null ? stepResult.Exception.HostState : stepResult.State) as AutomationHostState;
               if (hostState != null)
               {
                  // DOM and image paths are relative to resultsPath. Blank paths are skipped.
                  if (!string.IsNullOrWhiteSpace(hostState.DomFilePath))
                  {
                     await AddAttachmentAsync(bag, _fileReaderWriter.PathCombine(resultsPath, hostState.DomFilePath), baseUri);
                  }

                  if (!string.IsNullOrWhiteSpace(hostState.ImageFilePath))
                  {
                     await AddAttachmentAsync(bag, _fileReaderWriter.PathCombine(resultsPath, hostState.ImageFilePath), baseUri);
                  }
               }
            }
         }

         return bag.ToList();
      }
      /// <summary>
      /// Upsert keyed on the data Id. Attachments are gathered first, then the existing cloud
      /// document is looked up by its data Id. If it exists, its storage Id and Metadata are copied
      /// so Update replaces that document; otherwise a new document is added.
      /// </summary>
      private async Task AddOrUpdateAsync<T>(IStorageRepository<IStorageDocument<T>> repo,
                                            T data,
                                            Func<T, Task<IList<IBinaryStorageDocument>>> getFileDependenciesAsync) where T : class, IDataTransport
      {
         var document = CreateDocument(data);
         await ExtractDependencies(document, getFileDependenciesAsync);

         var docId = data.Id;
         // This costs one extra minimal query per upload. That is the query the cached-document
         // overloads avoid.
         var result = await DownloadMinimalTransportById<T>(docId);
         if (result != null)
         {
            document.Id = result.Id;
            document.Metadata = result.Metadata;
            await repo.Update(document);
         }
         else
         {
            await repo.Add(document);
         }
      }
      /// <summary>
      /// Adds without checking whether a document with the same data Id already exists. Calling it
      /// twice for the same data stores two documents.
      /// </summary>
      private async Task AddAsync<T>(IStorageRepository<IStorageDocument<T>> repo,
                                            T data,
                                            Func<T, Task<IList<IBinaryStorageDocument>>> getFileDependenciesAsync) where T : class, IDataTransport
      {
         var document = CreateDocument(data);
         await ExtractDependencies(document, getFileDependenciesAsync);

         await repo.Add(document);
      }
      private async Task UpdateAsync<T>(IStorageRepository<IStorageDocument<T>> repo,
                                            T data,
                                            Func<T, Task<IList<IBinaryStorageDocument>>> getFileDependenciesAsync,
                                            IStorageDocument<T> cachedDocument) where T : class, IDataTransport
      {
         // Without a cached document, the existing cloud document has to be found by querying, so
         // this falls back to the upsert.
         if (cachedDocument == null)
         {
            await AddOrUpdateAsync(repo, data, getFileDependenciesAsync);
            return;
         }

         // The cached document, not data, is what gets sent. Attachments are built from
         // cachedDocument.Data, so the caller must have already put the current state into it.
         await ExtractDependencies(cachedDocument, getFileDependenciesAsync);
         await repo.Update(cachedDocument);
      }

      private async Task ExtractDependencies<T>(IStorageDocument<T> document,
                                                      Func<T, Task<IList<IBinaryStorageDocument>>> getFileDependenciesAsync)
      {
         // A null dependency function leaves Attachments as they are. That means none on a new
         // document, and the cached ones on an update.
         if (getFileDependenciesAsync != null)
         {
            document.Attachments = await getFileDependenciesAsync(document.Data);
         }
      }

      public IExtendedRepositoryFactory RepositoryFactory
      {
         get
         {
            return _repoFactory;
         }
         set
         {
            // Repositories are created lazily from the factory. When a different factory is
            // assigned, these fields are reset so the next call creates repositories from the new
            // one.
            if (_repoFactory != value)
            {
               _repoFactory = value;

               _projectRepo = null;
               _testRepo = null;
               _lightTestRepo = null;
               _testListRepo = null;
               _runResultRepo = null;
               _perfResultRepo = null;
               _testListResultRepo = null;
               _lightProjectRepo = null;
               _lightTestListRepo = null;
               _reportDefinitionRepo = null;
               _lightTestListResultRepo = null;
               _runResultCountersRepo = null;
               _lightTestResultRepo = null;
               _lightRunResultRepo = null;

               _minimalRepos.Clear();
            }
         }
      }

      /// <summary>
      /// Uploads the project to the central storage
      /// </summary>
      /// <param name="project">The current project status.</param>
      /// <param name="cachedDocument">Can be null (only on first upload). But if set, it means we already sent this item to Azure and we get the last known state cached locally for optimization. It helps avoid querying the cloud each time to retrieve the current cloud metadata, in order to extract the cloud Id etc..</param>
      /// <returns></returns>
      public async Task UploadAsync(Project project, IStorageDocument<Project> cachedDocument)
      {
         if (_projectRepo == null)
         {
            _projectRepo = RepositoryFactory.CreateRepository<Project>();
         }

         // A null cache is treated as a first upload and added directly, without checking the
         // cloud for an existing copy.
         if (cachedDocument == null)
         {
            await AddAsync(_projectRepo, project, GetProjectDependenciesAsync);
            return;
         }

         await UpdateAsync(_projectRepo, project, GetProjectDependenciesAsync, cachedDocument);
      }

      /// <summary>
      /// Uploads the test to the central storage
      /// </summary>
      /// <param name="test"></param>
      /// <param name="cachedDocument"> Can be null (only on first upload). But if set, it means we already sent this item to Azure and we get the last known state cached locally for optimization. It helps avoid querying the cloud each time to retrieve the current cloud metadata, in order to extract the cloud Id etc..</param>
      /// <returns></returns>
      public async Task UploadAsync(TestBase test, IStorageDocument<TestBase> cachedDocument)
      {
         if (_testRepo == null)
         {
            _testRepo = RepositoryFactory.CreateRepository<TestBase>();
         }

         if (cachedDocument == null)
         {
            await AddAsync(_testRepo, test, GetTestDependenciesAsync);
            return;
         }

         await UpdateAsync(_testRepo, test, GetTestDependenciesAsync, cachedDocument);
      }


      /// <summary>
      /// Uploads the testlist to the central storage
      /// </summary>
      /// <param name="testList">The current test list status.</param>
      /// <param name="cachedDocument"> Can be null (only on first upload). But if set, it means we already sent this item to Azure and we get the last known state cached locally for optimization. It helps avoid querying the cloud each time to retrieve the current cloud metadata, in order to extract the cloud Id etc..</param>
      /// <returns></returns>
      public async Task UploadAsync(TestList testList, IStorageDocument<TestList> cachedDocument)
      {
         if (_testListRepo == null)
         {
            _testListRepo = RepositoryFactory.CreateRepository<TestList>();
         }

         if (cachedDocument == null)
         {
            // Test lists are uploaded without attachments.
            await AddAsync(_testListRepo, testList, null);
            return;
         }

         await UpdateAsync(_testListRepo, testList, null, cachedDocument);
      }

      /// <summary>
      /// Uploads a TestList RunResult to the central storage.
      /// </summary>
      /// <param name="runResult"></param>
      /// <returns></returns>
      public async Task UploadAsync(RunResult runResult, bool newItemsOnly = false)
      {
         if (_runResultRepo == null)
         {
            _runResultRepo = RepositoryFactory.CreateRepository<RunResult>();
         }

         // newItemsOnly skips the existence lookup and always adds. Use it only when the run
         // result is known to be new.
         if (newItemsOnly)
         {
            await AddAsync(_runResultRepo, runResult, GetRunResultDependenciesAsync);
         }
         else
         {
            await AddOrUpdateAsync(_runResultRepo, runResult, GetRunResultDependenciesAsync);
         }
      }

      /// <summary>
      /// Uploads a TestListResultTransport to the central storage.
      /// </summary>
      /// <param name="testListRunHeader"></param>
      /// <returns></returns>
      public async Task UploadAsync(TestListResultTransport testListRunHeader)
      {
         if (_testListResultRepo == null)
         {
            _testListResultRepo = RepositoryFactory.CreateRepository<TestListResultTransport>();
         }

         // Upsert on the header's data Id, so re-uploading a header as a run progresses updates
         // the same document.
         await AddOrUpdateAsync(_testListResultRepo, testListRunHeader, null);
      }

      /// <summary>
      /// Uploads a ResultsFileXmlRoot, which is an after action results for a function test, to the central storage.
      /// </summary>
      /// <param name="perfResult"></param>
      /// <returns></returns>
      public async Task UploadAsync(ResultsFileXmlRoot perfResult)
      {
         if (_perfResultRepo == null)
         {
            _perfResultRepo = RepositoryFactory.CreateRepository<ResultsFileXmlRoot>();
         }

         // Always added, never updated. Each upload creates a new performance result document.
         await AddAsync(_perfResultRepo, perfResult, null);
      }

      /// <summary>
      /// Uploads a ReportDefinition, which is a saved set of filters for the report date range for a table or chart.
      /// </summary>
      /// <param name="reportDefinition"></param>
      /// <returns></returns>
      public async Task UploadAsync(ReportDefinition reportDefinition)
      {
         if (_reportDefinitionRepo == null)
         {
            _reportDefinitionRepo = RepositoryFactory.CreateRepository<ReportDefinition>();
         }

         await AddOrUpdateAsync(_reportDefinitionRepo, reportDefinition, null);
      }

      /// <summary>
      /// Downloads all the available projects.
      /// </summary>
      /// <returns>A collection of projects document>.</returns>
      public async Task<IQueryable<IStorageDocument<Project>>> DownloadProjectsAsync()
      {
         if (_projectRepo == null)
         {
            _projectRepo = RepositoryFactory.CreateRepository<Project>();
         }

         return await _projectRepo.All();
      }

      /// <summary>
      /// Downloads a specific project based on its document id in the storage.
      /// </summary>
      /// <returns>The project document.</returns>
      public async Task<IStorageDocument<Project>> DownloadProjectByIdAsync(string documentId)
      {
         if (_projectRepo == null)
         {
            _projectRepo = RepositoryFactory.CreateRepository<Project>();
         }

         return await _projectRepo.GetById(documentId);
      }

      /// <summary>
      /// Downloads a specific project based on its unique id value similar to the local type DirectoryNode  and Solution
      /// </summary>
      /// <returns>The project document.</returns>
      public async Task<IStorageDocument<Project>> DownloadProjectByTestStudioIdAsync(Guid projectId)
      {
         if (_projectRepo == null)
         {
            _projectRepo = RepositoryFactory.CreateRepository<Project>();
         }

         // Matches on the data Id, not the storage document Id used by DownloadProjectByIdAsync.
         return await _projectRepo.GetSingle((d) => d.Data.Id == projectId);
      }

      /// <summary>
      /// Downloads all the test from the storage for the given project id.
      /// </summary>
      /// <returns>A collection of test documents associated with the given project.</returns>
      public async Task<IQueryable<IStorageDocument<TestBase>>> DownloadTestsAsync(Guid projectId)
      {
         if (_testRepo == null)
         {
            _testRepo = RepositoryFactory.CreateRepository<TestBase>();
         }

         List<IStorageDocument<TestBase>> tests = new List<IStorageDocument<TestBase>>();

         // Done in two steps. First only the minimal fields of the matching tests are read, then
         // each full test is fetched by its storage Id. A test deleted between the two steps comes
         // back null and is skipped.
         var testIds = await RepositoryFactory.CreateRepository<TestIdTransport>(MINIMAL_FIELDS).All(d => d.Data.ProjectId == projectId);
         foreach (var document in testIds)
         {
            var fullTest = await _testRepo.GetById(document.Id);
            if (fullTest != null)
            {
               tests.Add(fullTest);
            }
         }

         return tests.AsQueryable();
      }

      /// <summary>
      /// Downloads all the test from the storage for the given project id excluding http load tests.
      /// </summary>
      /// <returns>A collection of test documents associated with the given project.</returns>
      public async Task<IQueryable<IStorageDocument<TestBase>>> DownloadTestsExcludingLoadAsync(Guid projectId)
      {
         if (_testRepo == null)
         {
            _testRepo = RepositoryFactory.CreateRepository<TestBase>();
         }
         List<IStorageDocument<TestBase>> tests = new List<IStorageDocument<TestBase>>();

         // Same as DownloadTestsAsync, except that documents whose TestType is 3 are excluded in
         // the query.
         var testIds = await RepositoryFactory.CreateRepository<TestIdTransport>(MINIMAL_FIELDS).All(d => d.Data.ProjectId == projectId && d.Data.TestType != 3);
         foreach (var document in testIds)
         {
            var fullTest = await _testRepo.GetById(document.Id);
            if (fullTest != null)
            {
               tests.Add(fullTest);
            }
         }

         return tests.AsQueryable();
      }

      /// <summary>
      /// Downloads all the test from the storage as minimal tests for the given project id.
      /// </summary>
      /// <returns>A collection of light test downloads.</returns>
      public async Task<IQueryable<IStorageDocument<LightTestTransport>>> DownloadLightTestsAsync(Guid projectId)
      {
         if (_lightTestRepo == null)
         {
            // The light repository reads only the listed fields, prefixed with "Data.__value.",
            // from TestBase documents.
            _lightTestRepo = RepositoryFactory.CreateLightweightRepository<LightTestTransport, TestBase>(CreateValueFieldNames(LightTestTransport.MinimalFields).ToArray());
         }

         return await _lightTestRepo.All(d => d.Data.ProjectId == projectId);
      }

      /// <summary>
      /// Downloads TestList documents with all the fields for the ProjectID given.
      /// </summary>
      /// <param name="projectId"></param>
      /// <returns></returns>
      public async Task<IQueryable<IStorageDocument<TestList>>> DownloadTestListsAsync(Guid projectId)
      {
         if (_testListRepo == null)
         {
            _testListRepo = RepositoryFactory.CreateRepository<TestList>();
         }

         return await _testListRepo.All(d => d.Data.ProjectId == projectId);
      }

      /// <summary>
      /// Downloads Performance result documents with all the fields for the TestId given.
      /// </summary>
      /// <param name="testId"></param>
      /// <returns></returns>
      public async Task<IQueryable<IStorageDocument<ResultsFileXmlRoot>>> DownloadPerfResultsAsync(Guid testId)
      {
         if (_perfResultRepo == null)
         {
            _perfResultRepo = RepositoryFactory.CreateRepository<ResultsFileXmlRoot>();
         }

         return await _perfResultRepo.All(d => d.Data.TestId == testId);
      }

      /// <summary>
      /// Downloads TestListResults documents with all the fields all the top level headers
      /// </summary>
      /// <returns></returns>
      public async Task<IQueryable<IStorageDocument<TestListResultTransport>>> DownloadTopLevelTestListResults()
      {
         if (_testListResultRepo == null)
         {
            _testListResultRepo = RepositoryFactory.CreateRepository<TestListResultTransport>();
         }

         return await _testListResultRepo.All();
      }

      /// <summary>
      /// Downloads TestListResults documents with all the fields all the top level headers for a batch and return a tupple with the list of items and the total count (for paging)
      /// </summary>
      /// <returns></returns>
      public async Task<IStorageCollection<IStorageDocument<TestListResultTransport>>> DownloadTopLevelTestListResults(int skip = 0, int take = 0, string sort = null)
      {
         if (_testListResultRepo == null)
         {
            _testListResultRepo = RepositoryFactory.CreateRepository<TestListResultTransport>();
         }

         // The sort string is passed through the fields argument. With the defaults of 0 for both
         // skip and take, the values go to the repository unchanged.
         return await _testListResultRepo.All(criteria: null, token: CancellationToken.None, skip: skip, take: take, sort: sort);
      }

      /// <summary>
      /// Downloads TestListResults documents for all the top level headers for a given test list and return a tupple with the list of items and the total count (for paging)
      /// </summary>
      /// <returns></returns>
      public async Task<IStorageCollection<IStorageDocument<TestListResultTransport>>> DownloadTopLevelTestListResultsForTestList(Guid testListId, int skip = 0, int take = 0, string sort = null)
      {
         if (_testListResultRepo == null)
         {
            _testListResultRepo = RepositoryFactory.CreateRepository<TestListResultTransport>();
         }

         // Only finished runs of the given test list are returned.
         return await _testListResultRepo.All(criteria: (tl) => tl.Data.TestListId == testListId && tl.Data.IsFinished == true, token: CancellationToken.None, skip: skip, take: take, sort: sort);
      }

      public async Task<IStorageCollection<IStorageDocument<LightTestListResultTransport>>> DownloadTopLevelTestListResultsForTestListForPeriod(Guid testListId, DateTime fromStartDate, DateTime toStartDate, int skip = 0, int take = 0, string sort = null)
      {
         if (_lightTestListResultRepo == null)
         {
            // Light test list results use the "Data." prefix, not "Data.__value.", because their
            // fields sit directly under Data.
            _lightTestListResultRepo = RepositoryFactory.CreateLightweightRepository<LightTestListResultTransport, TestListResultTransport>(CreateDataFieldNames(LightTestListResultTransport.MinimalFields).ToArray());
         }

         // Both date bounds are inclusive, so a run starting exactly at fromStartDate or
         // toStartDate is included.
         return await _lightTestListResultRepo.All(criteria: (tl) => tl.Data.TestListId == testListId && tl.Data.IsFinished == true && tl.Data.StartTime >= fromStartDate && tl.Data.StartTime <= toStartDate, token: CancellationToken.None, skip: skip, take: take, sort: sort);
      }

      /// <summary>
      /// Downloads a compiled list of information about the result counters for time series graphing.
      /// </summary>
      /// <param name="fromStartDate"></param>
      /// <param name="toStartDate"></param>
      /// <returns></returns>
      public async Task<IQueryable<IStorageDocument<RunResultCountersTransport>>> DownloadRunResultsCounters(Guid[] testListIds, DateTime fromStartDate, DateTime toStartDate)
      {
         if (_runResultCountersRepo == null)
         {
            _runResultCountersRepo = RepositoryFactory.CreateRepository<RunResultCountersTransport>();
         }

         // The criteria are built as an expression tree because the number of test list ids is
         // only known at run time.
         return await _runResultCountersRepo.All(BuildRunResultCountersCriteriaLambdaExpression(testListIds, fromStartDate, toStartDate));
      }

      public async Task<IStorageCollection<IStorageDocument<LightRunResultTransport>>> DownloadLightRunResultsForTestListRun(Guid testListRunId, int skip = 0, int take = 0, string sort = null)
      {
         if (_lightRunResultRepo == null)
         {
            _lightRunResultRepo = RepositoryFactory.CreateLightweightRepository<LightRunResultTransport, RunResult>(CreateValueFieldNames(LightRunResultTransport.MinimalFields).ToArray());
         }

         // Run results belong to a test list run through DispatchGroupId, which holds the header's
         // data Id.
         return await _lightRunResultRepo.All(criteria: (rr) => rr.Data.DispatchGroupId == testListRunId, token: CancellationToken.None, skip: skip, take: take, sort: sort);
      }

      public async Task<IStorageCollection<IStorageDocument<LightTestListResultTransport>>> DownloadLightTestListResultsForTestList(Guid testListId, int skip = 0, int take = 0, string sort = null)
      {
         if (_lightTestListResultRepo == null)
         {
            _lightTestListResultRepo = RepositoryFactory.CreateLightweightRepository<LightTestListResultTransport, TestListResultTransport>(CreateDataFieldNames(LightTestListResultTransport.MinimalFields).ToArray());
         }

         return await _lightTestListResultRepo.All(criteria: (tl) => tl.Data.TestListId == testListId && tl.Data.IsFinished == true, token: CancellationToken.None, skip: skip, take: take, sort: sort);
      }

      /// <summary>
      /// Returns a TestListResultTransport object associated with the specified header id
      /// </summary>
      /// <param name="headerId">The header id to look up</param>
      /// <returns></returns>
      public async Task<IStorageDocument<TestListResultTransport>> DownloadTopLevelTestListResult(Guid headerId)
      {
         if (_testListResultRepo == null)
         {
            _testListResultRepo = RepositoryFactory.CreateRepository<TestListResultTransport>();
         }

         return await _testListResultRepo.GetSingle(d => d.Data.Id == headerId);
      }

      /// <summary>
      /// Returns a list of TestListResultTransport objects associated with the specified project id
      /// </summary>
      /// <param name="projectId">The project id to look up</param>
      /// <returns></returns>
      public async Task<IQueryable<IStorageDocument<TestListResultTransport>>> DownloadTopLevelTestListResultsPerProject(Guid projectId)
      {
         if (_testListResultRepo == null)
         {
            _testListResultRepo = RepositoryFactory.CreateRepository<TestListResultTransport>();
         }

         return await _testListResultRepo.All(r => r.Data.ProjectId == projectId);
      }

      public async Task DeleteTopLevelTestListResults(string documentId)
      {
         if (_testListResultRepo == null)
         {
            _testListResultRepo = RepositoryFactory.CreateRepository<TestListResultTransport>();
         }

         if (_runResultRepo == null)
         {
            _runResultRepo = RepositoryFactory.CreateRepository<RunResult>();
         }

         // A missing header is a no-op, and its run results are not touched.
         var itemToDelete = await _testListResultRepo.GetById(documentId);
         if (itemToDelete == null)
         {
            return;
         }

         // The header is deleted before its run results. If a child delete fails, the header is
         // already gone and the remaining run results stay in storage.
         await _testListResultRepo.Delete(itemToDelete);

         // Children are matched on the header's data Id, not on the storage documentId that was
         // passed in.
         var itemDeleteGuid = itemToDelete.Data.Id; //The testlisttopLevel header Guid
         var runResultsChildren = await _runResultRepo.All(child => child.Data.DispatchGroupId == itemDeleteGuid);

         foreach (var child in runResultsChildren)
         {
            await _runResultRepo.Delete(child);
         }
      }

      public async Task<bool> DeleteReportDefinition(Guid definitionId)
      {
         if (_reportDefinitionRepo == null)
         {
            _reportDefinitionRepo = RepositoryFactory.CreateRepository<ReportDefinition>();
         }

         var reportToDelete = await _reportDefinitionRepo.GetSingle(r => r.Data.Id == definitionId);
         if (reportToDelete == null)
         {
            return false;
         }

         await _reportDefinitionRepo.Delete(reportToDelete);

         // The result is the Deleted flag from the document's Metadata after Delete has run, not
         // simply whether the definition was found.
         return reportToDelete.Metadata.Deleted;
      }

      /// <summary>
      /// Downloads a specific test based on its unique id value similar to the local type TestNode , returns the storage document or null if not found
      /// </summary>
      /// <returns></returns>
      public async Task<IStorageDocument<TestBase>> DownloadTestByIdAsync(Guid testId)
      {
         if (_testRepo == null)
         {
            _testRepo = RepositoryFactory.CreateRepository<TestBase>();
         }

         // The test data Id is first resolved to its storage Id through the minimal repository,
         // then the full document is fetched by that storage Id.
         var document = await DownloadMinimalTransportById<TestBase>(testId);
         if (document != null)
         {
            return await _testRepo.GetById(document.Id);
         }

         return null;
      }

      public async Task<IStorageDocument<MinimalTransport>> DownloadMinimalTransportById<T>(Guid id) where T : class, IDataTransport
      {
         IStorageRepository<IStorageDocument<MinimalTransport>> typedRepo;
         // Repositories are created on demand per type. If another thread adds one for the same
         // type first, TryAdd fails and that thread's instance is read back, so all callers share
         // one repository per type.
         if (!_minimalRepos.TryGetValue(typeof(T), out typedRepo))
         {
            typedRepo = RepositoryFactory.CreateLightweightRepository<MinimalTransport, T>(MINIMAL_FIELDS);
            if (!_minimalRepos.TryAdd(typeof(T), typedRepo))
            {
               _minimalRepos.TryGetValue(typeof(T), out typedRepo);
            }
         }

         return await typedRepo.GetSingle(d => d.Data.Id == id);
      }

      public async Task<IStorageDocument<TestIdTransport>> DownloadTestIdByPathAsync(Guid projectId, string path)
      {
         // A new minimal repository is created on every call. Project and path together are
         // expected to identify one test.
         return await RepositoryFactory.CreateRepository<TestIdTransport>(MINIMAL_FIELDS).GetSingle(d => d.Data.ProjectId == projectId && d.Data.Path == path);
      }

      /// <summary>
      /// Downloads a specific testlist based on its unique id value similar to the local type TestListNode , returns the storage document or null if not found
      /// </summary>
      /// <returns></returns>
      public async Task<IStorageDocument<TestList>> DownloadTestListByIdAsync(Guid testListId)
      {
         if (_testListRepo == null)
         {
            _testListRepo = RepositoryFactory.CreateRepository<TestList>();
         }

         return await _testListRepo.GetSingle(d => d.Data.Id == testListId);
      }

      /// <summary>
      /// Downloads a collection of minimal TestList transports for a project
      /// </summary>
      /// <returns></returns>
      public async Task<IStorageCollection<IStorageDocument<LightTestListTransport>>> DownloadLightTestListsByProjectIdAsync(Guid projectId)
      {
         if (_lightTestListRepo == null)
         {
            _lightTestListRepo = RepositoryFactory.CreateLightweightRepository<LightTestListTransport, TestList>(CreateValueFieldNames(LightTestListTransport.MinimalFields).ToArray());
         }

         // skip and take are both 0 here, and the results are sorted by test list name.
         return await _lightTestListRepo.All(r => r.Data.ProjectId == projectId, token: CancellationToken.None, skip: 0, take: 0, sort: "TestListName asc");
      }


      /// <summary>
      /// Downloads a collection of minimal TestList transports for the given test list ids
      /// </summary>
      /// <returns></returns>
      public async Task<IStorageCollection<IStorageDocument<LightTestListTransport>>> DownloadLightTestListsForTestListIds(Guid[] testListIds)
      {
         if (_lightTestListRepo == null)
         {
            _lightTestListRepo = RepositoryFactory.CreateLightweightRepository<LightTestListTransport, TestList>(CreateValueFieldNames(LightTestListTransport.MinimalFields).ToArray());
         }

         return await _lightTestListRepo.All(BuildLightTestListsForTestListIdsCriteriaLambdaExpression(testListIds), token: CancellationToken.None, skip: 0, take: 0, sort: "TestListName asc");
      }


      /// <summary>
      /// Downloads a collection of minimal project transports 
      /// </summary>
      /// <returns></returns>
      public async Task<IStorageCollection<IStorageDocument<LightProjectTransport>>> DownloadLightProjectsAsync()
      {
         if (_lightProjectRepo == null)
         {
            _lightProjectRepo = RepositoryFactory.CreateLightweightRepository<LightProjectTransport, Project>(CreateValueFieldNames(LightProjectTransport.MinimalFields).ToArray());
         }

         // A null criteria returns every project, sorted by name.
         return await _lightProjectRepo.All(null, token: CancellationToken.None, skip: 0, take: 0, sort: "Name asc");
      }

      /// <summary>
      /// Downloads the report definitions for a given project
      /// </summary>
      /// <param name="projectId"></param>
      /// <returns></returns>
      public async Task<IStorageCollection<IStorageDocument<ReportDefinition>>> DownloadReportDefinitionsForProjectAsync(Guid projectId)
      {
         if (_reportDefinitionRepo == null)
         {
            _reportDefinitionRepo = RepositoryFactory.CreateRepository<ReportDefinition>();
         }

         return await _reportDefinitionRepo.All(r => r.Data.ProjectId == projectId, token: CancellationToken.None, skip: 0, take: 0);
      }

      /// <summary>
      /// Downloads a report definition by its internal ID 
      /// </summary>
      /// <param name="id"></param>
      /// <returns></returns>
      public async Task<IStorageDocument<ReportDefinition>> DownloadReportDefinitionByIdAsync(Guid id)
      {
         if (_reportDefinitionRepo == null)
         {
            _reportDefinitionRepo = RepositoryFactory.CreateRepository<ReportDefinition>();
         }

         return await _reportDefinitionRepo.GetSingle(r => r.Data.Id == id);
      }

      /// <summary>
      /// Downloads RunResult documents with all the fields for the TestListRunResult.Id given.
      /// </summary>
      /// <param name="dispatchGroupId"></param>
      /// <returns></returns>
      public async Task<IStorageCollection<IStorageDocument<RunResult>>> DownloadRunResultsForTestListRun(Guid dispatchGroupId, int skip = 0, int take = 0, string sort = null)
      {
         if (_runResultRepo == null)
         {
            _runResultRepo = RepositoryFactory.CreateRepository<RunResult>();
         }

         return await _runResultRepo.All(criteria: (rr) => rr.Data.DispatchGroupId == dispatchGroupId, token: CancellationToken.None, skip: skip, take: take, sort: sort);
      }

      /// <summary>
      /// Downloads TestResult data for TestRunResult documents with all the fields for the TestListRunResult.Id given.
      /// </summary>
      /// <param name="dispatchGroupId"></param>
      /// <returns></returns>
      public async Task<IStorageCollection<IStorageDocument<LightRunResultSingleTestTransport>>> DownloadSingleTestRunResultsForTestListRun(Guid dispatchGroupId, int skip = 0, int take = 0, string sort = null)
      {
         if (_lightTestResultRepo == null)
         {
            _lightTestResultRepo = RepositoryFactory.CreateLightweightRepository<LightRunResultSingleTestTransport, RunResult>(CreateValueFieldNames(LightRunResultSingleTestTransport.MinimalFields).ToArray());
         }

         // Light documents with only the listed fields, plus the TestResults collection requested
         // through the included argument.
         return await _lightTestResultRepo.All(criteria: (rr) => rr.Data.DispatchGroupId == dispatchGroupId, token: CancellationToken.None, skip: skip, take: take, sort: sort, unwindField: "TestResults");
      }



      private IEnumerable<string> CreateValueFieldNames(IList<string> fieldNames)
      {
         // The names are produced lazily. Callers call ToArray when they need a fixed list.
         return fieldNames.Select(fieldName => { return RepositoryDataBus.ValuePrefix + fieldName; });
      }

      private IEnumerable<string> CreateDataFieldNames(IList<string> fieldNames)
      {
         return fieldNames.Select(fieldName => { return RepositoryDataBus.DataPrefix + fieldName; });
      }

      #region Lamda expressions
      private Expression<Func<IStorageDocument<RunResultCountersTransport>, bool>>
              BuildRunResultCountersCriteriaLambdaExpression(Guid[] ids, DateTime fromStartDate, DateTime toStartDate)
      {
         // Builds Data.TestListId in ids AND Data.IsFinished == true AND fromStartDate <=
         // Data.StartTime <= toStartDate. For ids {a, b} this gives ((Id == a || Id == b) &&
         // IsFinished == true) && (StartTime >= from && StartTime <= to).
         var parameter = Expression.Parameter(typeof(IStorageDocument<RunResultCountersTransport>));
         var _dataMemberExpression = Expression.PropertyOrField(parameter, "Data");

         //Testlist ids OR
         Expression idsCondition = BuildOrExpressionFromArray<Guid>(ids, _dataMemberExpression, "TestListId");

         //StartTime start and end
         MemberExpression leftStartTimeExpression = Expression.Property(_dataMemberExpression, "StartTime");
         ConstantExpression leftStartTimeConstantExpression = Expression.Constant(fromStartDate);
         BinaryExpression rangeFromStartCondition = Expression.GreaterThanOrEqual(leftStartTimeExpression, leftStartTimeConstantExpression);
         ConstantExpression rightStartTimeConstantExpression = Expression.Constant(toStartDate);
         BinaryExpression rangeToStartCondition = Expression.LessThanOrEqual(leftStartTimeExpression, rightStartTimeConstantExpression);
         BinaryExpression timeRangeCondition = Expression.AndAlso(rangeFromStartCondition, rangeToStartCondition);

         //Test list IsFinished == true.
         MemberExpression leftTestIsFinishedExpression = Expression.Property(_dataMemberExpression, "IsFinished");
         ConstantExpression leftTestListFinishedExpression = Expression.Constant(true);
         BinaryExpression testListIsFinishedCondition = Expression.Equal(leftTestIsFinishedExpression, leftTestListFinishedExpression);

         //Build global condition
         Expression resultExpression = Expression.AndAlso(Expression.AndAlso(idsCondition, testListIsFinishedCondition), timeRangeCondition);

         // The lambda must use the same parameter object that the member expressions were built
         // from, or the expression cannot be compiled or translated.
         return Expression.Lambda<Func<IStorageDocument<RunResultCountersTransport>, bool>>(resultExpression, new List<ParameterExpression>() { parameter });
      }
      private Expression<Func<IStorageDocument<LightTestListTransport>, bool>>
              BuildLightTestListsForTestListIdsCriteriaLambdaExpression(Guid[] ids)
      {
         // Builds Data.Id == id1 || Data.Id == id2 || ... for the given test list ids.
         var parameter = Expression.Parameter(typeof(IStorageDocument<LightTestListTransport>));
         var _dataMemberExpression = Expression.PropertyOrField(parameter, "Data");

         //Testlist ids OR
         Expression idsCondition = BuildOrExpressionFromArray<Guid>(ids, _dataMemberExpression, "Id");

         return Expression.Lambda<Func<IStorageDocument<LightTestListTransport>, bool>>(idsCondition, new List<ParameterExpression>() { parameter });
      }


      /// <summary>
      /// Dynamically create an Expression for a list of values to test for equality against a single item by OR-ing them.
      /// </summary>
      /// <typeparam name="T"></typeparam>
      /// <param name="elements"></param>
      /// <param name="leftPrefixPropertyExpression"></param>
      /// <param name="leftPropertyName"></param>
      /// <returns></returns>
      private Expression BuildOrExpressionFromArray<T>(T[] elements,
                                                      MemberExpression leftPrefixPropertyExpression,
                                                      string leftPropertyName)
      {
         // Folds the comparisons from the left. For values {x, y, z} this gives ((p == x || p ==
         // y) || p == z). An empty array gives a constant false.
         Expression resultExpression = null;
         foreach (T id in elements)
         {
            // A fresh member access is built for every element. Each one reads the same property
            // on the same parameter.
            MemberExpression leftTestListIdExpression = Expression.Property(leftPrefixPropertyExpression, leftPropertyName);
            ConstantExpression rightCompareToConstantExpression = Expression.Constant(id);
            BinaryExpression testInSelectedTestsCondition = Expression.Equal(leftTestListIdExpression, rightCompareToConstantExpression);
            if (resultExpression == null)
            {
               resultExpression = testInSelectedTestsCondition;
            }
            else
            {
               resultExpression =
                  Expression.OrElse(resultExpression, testInSelectedTestsCondition);
            }
         }
         return resultExpression ?? Expression.Constant(false);
      }
      #endregion

   }
}
