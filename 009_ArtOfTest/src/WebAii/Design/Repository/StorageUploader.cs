/*
 * Uploads a project, one of its test lists and the tests that list reaches to storage through a
 * repository data bus, sending only items that are new or whose files changed. There are two entry
 * points: one takes the UI project tree and a test list id, the other takes a test list file path
 * on disk. Each builds one check task per item (project, list, each test). A check task downloads
 * the stored minimal copy, compares it with the local files, and adds any upload it decides on to
 * a shared put list. The caller awaits all check tasks before awaiting that put list, so every
 * upload added is included.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using Telerik.TestStudio.Analytics;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Interfaces.Storage.Local;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Storage;
using IFileReaderWriter = Telerik.TestStudio.Interfaces.Storage.Local.IFileReaderWriterSync;

namespace ArtOfTest.WebAii.Design.Repository
{
    /// <summary>
    /// Decides per project, test list or test whether a stored copy needs replacing, and starts the
    /// uploads through the data bus.
    /// </summary>
    public class StorageUploader : IStorageUploader
    {
        /// <summary>
        /// Used both to download the stored minimal copy of an item and to upload its new data.
        /// </summary>
        private readonly IRepositoryDataBus _dataBus;

        /// <summary>
        /// Used for path joining and for the file existence and timestamp checks that decide
        /// whether an upload is needed.
        /// </summary>
        private readonly IFileReaderWriter _fileReaderWriter;

        public StorageUploader(IRepositoryDataBus dataBus, IFileReaderWriter fileReaderWriter)
        {
            if (dataBus == null)
            {
                throw new ArgumentNullException(nameof(dataBus));
            }

            _dataBus = dataBus;
            _fileReaderWriter = fileReaderWriter;
        }

        /// <summary>
        ///     Uploads the given test list to cloud
        /// </summary>
        public async Task UploadToCloudAsync(
            ProjectNode rootNode,
            string testListId,
            IUIProject host,
            bool useSourceControlVersion)
        {
            // Paired with the EndFunctionScope in the finally block, so the trace scope closes
            // even when an upload throws.
            TraceInfo.TestStudio.StartFunctionScope();
            try
            {
                // taskList holds the check tasks, and putTaskList collects the upload tasks those
                // checks add as they run.
                var taskList = new List<Task>();
                var putTaskList = new List<Task>();
                // The project is checked in both modes.
                taskList.Add(GetProjectTask(rootNode.Project, putTaskList, useSourceControlVersion));

                // With the source control version only the project is checked; the test list and
                // its tests are skipped, and GetProjectTask also leaves out the API testing files.
                if (!useSourceControlVersion)
                {
                    // The test list id is matched without regard to case.
                    var testListNode = rootNode.TestLists.TestListNodes.FirstOrDefault(
                        t => string.Compare(testListId, t.TestList.TestListId, true) == 0);

                    taskList.Add(GetTestListTask(rootNode, testListNode, putTaskList));

                    // The tree includes tests reached as steps, whether referenced in the project
                    // model or called from code-behind.
                    var testTree = GetTestTreeFromTestList(testListNode.TestList, host);
                    foreach (var test in testTree)
                    {
                        // Each light test is resolved to its full test by id, and
                        // rootNode.FilePath serves as the folder its path is combined with.
                        taskList.Add(GetTestTask(host.SelectedProject.DataManager.ProjectModule.GetTest(test.Id, false), rootNode.FilePath, putTaskList));
                    }
                }

                // Check tasks must finish first because they are what fill putTaskList;
                // Task.WhenAll takes the list as it stands when called.
                await Task.WhenAll(taskList);
                await Task.WhenAll(putTaskList);
            }
            finally
            {
                TraceInfo.TestStudio.EndFunctionScope();
            }
        }

        /// <summary>
        ///     Given a TestList, starting at the root, build the entire test tree as a list
        /// </summary>
        private HashSet<LightTest> GetTestTreeFromTestList(TestList testList, IUIProject host)
        {
            // lightTests is a lazy OfType query, so each lookup in the recursion walks the project
            // elements again.
            var resultSet = new HashSet<LightTest>();
            var lightTests = host.SelectedProject.DataManager.LightProject.LightProjectElements.OfType<LightTest>();

            foreach (var test in testList.Tests)
            {
                GetTestTreeFromTest(test.Id, lightTests, resultSet, host);
            }

            return resultSet;
        }

        /// <summary>
        ///     Given a starting test, traverse through all steps (test as step only)
        ///     and finish the tree with all tests used including tests used in tests as steps tests
        /// </summary>
        private void GetTestTreeFromTest(string startingTestId, IEnumerable<LightTest> lightTests, HashSet<LightTest> resultSet, IUIProject host)
        {
            // An id that is not a Guid is skipped without any trace message.
            if (Guid.TryParse(startingTestId, out var uniqueId))
            {
                var currentTest = lightTests.FirstOrDefault(test => test.Id == uniqueId);

                if (currentTest == null)
                {
                    TraceInfo.Error.WriteLine("Attempted to upload a test with id {0} that was not in project!", uniqueId);
                    return;
                }

                // In the case that a coded test will implement another test as a step which has a codebehind,
                // upload should do its own smart crawl checking the target test file for test's as steps
                if (currentTest.HasCodeBehind)
                {
                    GetCodedTestAsSteps(currentTest, lightTests, resultSet, host);
                }

                // The test is added before its step references are walked, so a test that
                // references itself, or a cycle back to it, stops at the check below.
                resultSet.Add(currentTest);

                // Bail extra checks for speed for load tests
                if (currentTest.TestType == TestType.Load)
                {
                    return;
                }

                // After checking code behind for dependencies, check list of test steps, but these steps may not be code behind steps
                // walk the entire tree for other tests and add them to the result list
                foreach (var step in host.SelectedProject.DataManager.LightProject.TestAsStepReferences.Where(r => r.ExtractedFrom == currentTest.Path))
                {
                    // Already collected tests are not walked again, which ends the recursion on
                    // shared or circular references.
                    if (resultSet.FirstOrDefault(t => t.Id == step.RefId) == null)
                    {
                        GetTestTreeFromTest(step.RefId.ToString(), lightTests, resultSet, host);
                    }
                }
            }
        }

        private void GetCodedTestAsSteps(LightTest currentTest, IEnumerable<LightTest> lightTests, HashSet<LightTest> resultSet, IUIProject host)
        {
            // With no code-behind file the step list stays empty and nothing is added.
            string[] steps = new string[] { };
            if (currentTest.ExistsCodeBehindFile())
            {
                var codefile = currentTest.LightCodeFile;
                steps = host.CodeService.GetCodedTestAsSteps(codefile);
            }

            // Step paths are matched by directory plus file name, rebuilt with a backslash on both
            // sides, so both are compared in the same form. Each match is added and its own code
            // file is searched in turn. Tests already in the result set are skipped, so tests that
            // reference each other in code are walked only once.
            foreach (var match in steps)
            {
                var foundTest = lightTests.FirstOrDefault(m => (Path.GetDirectoryName(m.RelativePath) + "\\" + Path.GetFileName(m.RelativePath)).Equals(Path.GetDirectoryName(match) + "\\" + Path.GetFileName(match)));
                if (foundTest != null && resultSet.All(t => t.Id != foundTest.Id))
                {
                    resultSet.Add(foundTest);
                    GetCodedTestAsSteps(foundTest, lightTests, resultSet, host);
                }
            }
        }

        /// <summary>
        /// Works from a test list file on disk without the UI. The project folder is taken as two
        /// levels above the file, e.g. C:\Proj\TestLists\a.aiilist gives C:\Proj.
        /// </summary>
        public async Task UploadToCloudAsync(string testListPath)
        {
            var taskList = new List<Task>();
            var putTaskList = new List<Task>();

            // Checked before any path handling, so an empty path fails with this message rather
            // than inside Directory.GetParent.
            if (string.IsNullOrEmpty(testListPath))
            {
                throw new ArgumentNullException(nameof(testListPath), "Cannot upload a null or empty test");
            }

            var testListDir = Directory.GetParent(testListPath).Parent;
            if (testListDir == null)
            {
                throw new ArgumentException("Cannot upload a testlist that is not in a project");
            }

            // Upload project
            var project = CommandLineHelper.PrepareProject(testListDir.FullName);
            taskList.Add(GetProjectTask(project, putTaskList));

            // Upload test list
            var testList = TestList.LoadFromFile(testListPath);
            // The list's project path is set to the derived folder rather than to whatever the
            // file holds.
            testList.ProjectPath = testListDir.FullName;
            taskList.Add(GetTestListTask(testList, testListPath, putTaskList));

            // Upload test list with child tests
            FileOpenResult testFileHandlingResult;
            var embeddedTests = new List<TestBase> ();
            foreach (var test in testList.Tests)
            {
                var fullTestPath = Path.Combine(testListDir.FullName, test.Path);
                // Tests that fail to load come back null; they add no children and the load result
                // is not examined.
                test.Test = TestFileHandler.LoadFromDisk(fullTestPath, out testFileHandlingResult);
                if (test.Test != null)
                {
                    // Only what GetChildTestsRecursively returns is gathered, resolved against the
                    // project folder; these are the tests uploaded below.
                    embeddedTests.AddRange(test.Test.GetChildTestsRecursively(project.GetProjectFolder(), true));
                }
            }

            foreach (var embeddedTest in embeddedTests)
            {
                // The project is attached before GetTestTask, which combines paths from the test
                // with the project folder.
                embeddedTest.Project = project;
                taskList.Add(GetTestTask(embeddedTest, project.GetProjectFolder(), putTaskList));
            }

            await Task.WhenAll(taskList);
            await Task.WhenAll(putTaskList);
        }

        /// <summary>
        /// Gathers the settings file, every file in the Data folder, .dll references, the elements
        /// code file and, unless the source control version is used, the API testing files, then
        /// runs the shared check for the project.
        /// </summary>
        private async Task GetProjectTask(Project project, List<Task> putTaskList,
            bool useSourceControl = false)
        {
            var projectfile = _fileReaderWriter.PathCombine(project.ProjectFullPath, UserSettings.SETTINGS_FILENAME);
            var files = new List<string>
                        {
                            projectfile
                        };
            // Directory.GetFiles throws if the Data folder does not exist, which fails the whole
            // upload.
            var projectDataFiles = Directory.GetFiles(Path.Combine(project.ProjectFullPath, "Data"));
            files.AddRange(projectDataFiles);

            // The ".dll" match is case-sensitive, so references with other casing are not
            // included.
            project.UserSettings.ProjectReferences
                .Where(r => r.EndsWith(".dll"))
                .ToList()
                .ForEach(
                    ext => { files.Add(_fileReaderWriter.PathCombine(project.ProjectFileFullPath, ext)); });

            var elementCodeFileRelativePath = project.GetElementsCodeFilePath();
            if (File.Exists(elementCodeFileRelativePath))
            {
                files.Add(elementCodeFileRelativePath);
            }

            if (!useSourceControl)
            {
                files.AddRange(ApiTestingFileHandler.GetApiTestingFilePaths(project.ProjectFullPath));
            }

            // Duplicates are removed because the file count is later compared with the stored
            // attachment count.
            files = files.Distinct().ToList();
            await CreateGetAndUploadTask(project.Id, files, () => project,
                async (data, document) => await _dataBus.UploadAsync(data, document), putTaskList);
        }

        private async Task GetTestListTask(ProjectNode rootNode, TestListNode testListNode,
            List<Task> putTaskList)
        {
            // The list file path is rebuilt from the project folder, the TestLists folder and the
            // list name with the .aiilist extension.
            var testListPath = _fileReaderWriter.PathCombine(rootNode.Project.ProjectFullPath, "TestLists",
                $"{testListNode.TestList.TestListName}.aiilist");
            await GetTestListTask(testListNode.TestList, testListPath, putTaskList);
        }

        private async Task GetTestListTask(TestList list, string testListPath, List<Task> putTaskList)
        {
            var files = new List<string>
                        {
                            testListPath
                        };

            await CreateGetAndUploadTask(list.Id, files, () => list,
                async (data, document) => await _dataBus.UploadAsync(data, document), putTaskList);
        }

        /// <summary>
        /// The test file always comes first; code-behind, element images and profiler configuration
        /// are added only if they exist, so the expected attachment count follows what is on disk.
        /// </summary>
        private async Task GetTestTask(TestBase test, string projectFolder, List<Task> putTaskList)
        {
            var path = _fileReaderWriter.PathCombine(projectFolder, test.Path);
            var files = new List<string> { path };

            var dataTransport = test as Test;
            if (dataTransport != null)
            {
                // Generate the code-behind location
                var codeBehind = Path.Combine(dataTransport.ProjectRootPath, dataTransport.CodeBehindFilePath);
                if (File.Exists(codeBehind))
                {
                    files.Add(codeBehind);
                }

                // Generate Element image file location
                var imagesFile = Path.Combine(dataTransport.ProjectRootPath, dataTransport.ElementImageStoreFilePath);
                if (File.Exists(imagesFile))
                {
                    files.Add(imagesFile);
                }

                // The profiler configuration path is checked as it stands, not combined with the
                // project root.
                if (File.Exists(dataTransport.ProfilerConfigurationFilePath))
                {
                    files.Add(dataTransport.ProfilerConfigurationFilePath);
                }
            }

            await CreateGetAndUploadTask(test.Id, files, () => test,
                async (data, document) => await _dataBus.UploadAsync(data, document), putTaskList);
        }

        /// <summary>
        /// Uploads when there is no stored copy, when the stored attachment count differs from the
        /// local file count minus one, or when any local file is newer than the stored LastUpdate.
        /// Example: three local files expect two attachments; a stored copy with one attachment is
        /// uploaded again without any timestamp check.
        /// </summary>
        private async Task CreateGetAndUploadTask<T>(Guid id, List<string> filePathsToData, Func<T> dataGetter, Func<T, IStorageDocument<T>, Task> uploadTask, List<Task> putTaskList) where T : class, IDataTransport
        {
            // A null result means nothing is stored under this id yet.
            var downloadTask = await Task.Run(async () => await _dataBus.DownloadMinimalTransportById<T>(id));

            // We did not already have the file, upload it first time
            if (downloadTask == null)
            {
                // A null document marks a first upload, with no stored id or metadata to carry
                // over.
                putTaskList.Add(uploadTask(dataGetter(), null));
                return;
            }

            var lastUpdate = downloadTask.Metadata.LastUpdate;
            // Missing attachment ids count as zero.
            var fileIdCount = downloadTask.Metadata.AttachmentIds?.Count() ?? 0;
            //If there are more files attached to the TestTransport than referenced, we need a reupload
            //Must subtract 1 because we include the transport file in the reference list
            if (fileIdCount != filePathsToData.Count - 1)
            {
                AddUploadTask(dataGetter, uploadTask, putTaskList, downloadTask);
                return;
            }

            var needsUpload = false;
            // The loop stops at the first newer file; a missing file only logs a warning and
            // counts as not newer.
            foreach (var filePath in filePathsToData)
            {
                var fileExists = _fileReaderWriter.FileExists(filePath);
                if( !fileExists ) TraceInfo.Warning.WriteLine("Attempt to do time stamp compare on a file [{0}] that does not exist", filePath );
                var fileData = _fileReaderWriter.GetFileInfo(filePath);
                // The comparison is strict, so a file written exactly at LastUpdate does not
                // trigger an upload.
                needsUpload = fileExists && fileData.LastWriteTimeUtc.HasValue && fileData.LastWriteTimeUtc.Value > lastUpdate;
                if (needsUpload)
                {
                    break;
                }
            }

            if (needsUpload)
            {
                AddUploadTask(dataGetter, uploadTask, putTaskList, downloadTask);
            }
        }

        /// <summary>
        /// Builds the document from the stored copy's Id and Metadata with freshly fetched local
        /// data, then hands both to the upload delegate.
        /// </summary>
        private void AddUploadTask<T>(Func<T> dataGetter, Func<T, IStorageDocument<T>, Task> uploadTask, List<Task> putTaskList, IStorageDocument<MinimalTransport> minimalTransport) where T : class, IDataTransport
        {
            var data = dataGetter();
            var document = new StorageDocument<T>
            {
                Id = minimalTransport.Id,
                Metadata = minimalTransport.Metadata,
                Data = data
            };

            // The upload starts here but is not awaited; the entry point awaits it through
            // putTaskList.
            putTaskList.Add(uploadTask(data, document));
        }
    }
}
