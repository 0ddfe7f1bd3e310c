/*
 * Downloads a project, its tests, test lists and attachments through the data bus and writes them
 * as files under a local project folder. Each project-level save first fetches the project
 * document and points its SolutionPath and ProjectRelativePath at the local target. It then
 * creates the folder layout and writes the settings file. After that it either writes attachments,
 * tests and test lists concurrently, or walks one test and the tests it links to. The file helper,
 * the default project path and the data bus are shared by every method. The data bus has no
 * default and must be supplied for any download. Before writing, each path is checked against its
 * target folder; files outside it are logged and skipped, and an existing file only raises a
 * warning before being overwritten.
 */
namespace ArtOfTest.WebAii.Design.Repository
{
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
    using ArtOfTest.WebAii.Design.ProjectModel;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Telerik.TestStudio.Interfaces.Storage;
    using Telerik.TestStudio.Interfaces.Storage.Cloud;
    using Telerik.TestStudio.Interfaces.Storage.Local;
    using Telerik.TestStudio.Shared.Communication.Transports;
    using Telerik.TestStudio.Shared.Storage;

	public class CloudStorageProjectOpener : ICloudStorageProjectOpener
	{
        /// <summary>
        /// Status texts returned by ConnectionStatus, one per outcome of its checks.
        /// </summary>
        private const string connected = "Connected!";
        private const string notConnected = "Not connected.";
        private const string notAllowed = "No Cloud Storage account associated with this user.";

        /// <summary>
        /// Every path join, directory creation, read and write goes through this; when none is
        /// passed in, a local FileReaderWriterSync is created.
        /// </summary>
        private readonly IFileReaderWriterSync fileReaderWriter;
        /// <summary>
        /// Root folder for downloaded projects: it becomes each downloaded project's SolutionPath,
        /// and GetLocalProjectPath joins names onto it.
        /// </summary>
        private readonly string defaultProjectPath;

        /// <summary>
        /// Source of every download; it is stored as given, so it stays null if the caller passes
        /// none.
        /// </summary>
        private IRepositoryDataBus dataBus;

        public CloudStorageProjectOpener(string defaultProjectPath, IFileReaderWriterSync fileReaderWriter = null, IRepositoryDataBus dataBus = null)
        {
            this.fileReaderWriter = fileReaderWriter;
            if (this.fileReaderWriter == null)
            {
                this.fileReaderWriter = new Telerik.TestStudio.Shared.Storage.Local.FileReaderWriterSync();
            }

            this.dataBus = dataBus;
            this.defaultProjectPath = defaultProjectPath;
        }

		/// <summary>
		/// Checks run in order: no session, then no account or an empty cloud token, both give the
		/// not-connected text. Only an account with a token is then asked whether it may use cloud
		/// storage. An unauthorized account therefore reads "not allowed" only once it has a token.
		/// </summary>
		public string ConnectionStatus
		{
			get
			{
                if (LicenseSession == null)
                    return notConnected;

                var cloudAccount = LicenseSession.Account;

                if (cloudAccount == null || string.IsNullOrEmpty(cloudAccount.CloudToken))
                    return notConnected;

                if (!cloudAccount.IsAuthorizedForCloudStorage())
                    return notAllowed;

                return connected;
			}
		}

        /// <summary>
        /// Null here makes ConnectionStatus report not connected.
        /// </summary>
        public ICloudLicenseSession LicenseSession { get; set; }

        public bool IsCredentialsChanged { get; set; }

        /// <summary>
        /// Joins the project name onto the default root, e.g. root C:\Projects and name Demo give a
        /// path ending in Demo under that root.
        /// </summary>
        public string GetLocalProjectPath(string projectName)
        {
            return fileReaderWriter.PathCombine(defaultProjectPath, projectName);
        }

        /// <summary>
        /// Returns the downloaded project after its folders, settings and attachments are on disk,
        /// or null when the project could not be fetched or its folders could not be created. The
        /// error message reads projectNameDocument.Data, so that must be non-null.
        /// </summary>
        public async Task<Project> SaveProjectLocallyAsync(IStorageDocument<Telerik.TestStudio.Shared.Communication.Transports.ProjectNameTransport> projectNameDocument, string path)
        {
            var downloadDocument = await DownloadProjectLocally(projectNameDocument, path).ConfigureAwait(false);

            // If the download didn't work or the project doesn't exist
            if (downloadDocument == null || downloadDocument.Data == null)
            {
                TraceInfo.Error.WriteLine($"Failed to download project '{projectNameDocument.Data.Name}' with Id '{projectNameDocument.Data.Id.ToString()}'.");
                return null;
            }

            var project = downloadDocument.Data;


            // Project attachments are written relative to ProjectRelativePath, which
            // DownloadProjectLocally has just set to the path argument.
            await SaveAttachmentsToFileAsync(project.ProjectRelativePath, downloadDocument.Attachments);

            return project;
        }

        /// <summary>
        /// Same download as SaveProjectLocallyAsync, plus every test and test list of the project;
        /// skipLoadTests switches to the download that leaves out load tests.
        /// </summary>
        public async Task<Project> SaveProjectWithTestListsAndTestsLocallyAsync(IStorageDocument<Telerik.TestStudio.Shared.Communication.Transports.ProjectNameTransport> projectNameDocument, string path, bool skipLoadTests = false)
        {
            var downloadDocument = await DownloadProjectLocally(projectNameDocument, path).ConfigureAwait(false);

            // If the download didn't work or the project doesn't exist
            if (downloadDocument == null || downloadDocument.Data == null)
            {
                TraceInfo.Error.WriteLine($"Failed to download project '{projectNameDocument.Data.Name}' with Id '{projectNameDocument.Data.Id.ToString()}'.");
                return null;
            }

            var project = downloadDocument.Data;

            // The three writes run concurrently and are awaited together; if any throws, the
            // exception surfaces here only after all three have finished.
            await Task.WhenAll(new List<Task>(3) {
                SaveAttachmentsToFileAsync(project.ProjectRelativePath, downloadDocument.Attachments),
                DownloadAndSaveTestsAsync(project, skipLoadTests),
                DownloadAndSaveTestListsAsync(project)
            }).ConfigureAwait(false);

            return project;
        }

        /// <summary>
        /// Returns false only when the project download fails; otherwise it also fetches the given
        /// test and, recursively, every test it executes.
        /// </summary>
        public async Task<bool> SaveProjectAndTestLocallyAsync(IStorageDocument<Telerik.TestStudio.Shared.Communication.Transports.ProjectNameTransport> projectNameDocument, Guid testId, string path)
        {
            var project = await SaveProjectLocallyAsync(projectNameDocument, path).ConfigureAwait(false);
            if (project != null)
            {
                // A fresh set per call, so the recursion starts with no tests marked as visited.
                await DownloadAndSaveTestTreeAsync(project, testId, new HashSet<Test>()).ConfigureAwait(false);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Works on a project already on disk: it rebuilds a Project from the path, loads its user
        /// settings from the settings file, then downloads the test and its linked tests. The
        /// settings file must exist and be readable.
        /// </summary>
        public async Task SaveTestLocallyAsync(Guid testId, string projectPath)
        {
            // SolutionPath and Name are derived from the parent folder and last folder of
            // projectPath, the same shape DownloadProjectLocally produces.
            var project = new Project(projectPath);
            project.SolutionPath = fileReaderWriter.GetDirectoryName(projectPath);
            project.ProjectRelativePath = projectPath;
            project.Name = fileReaderWriter.GetFolderName(projectPath);

            var settingsFilePath = fileReaderWriter.PathCombine(project.ProjectFullPath, UserSettings.SETTINGS_FILENAME);
            var fileContent = await fileReaderWriter.ReadFileAsync(settingsFilePath).ConfigureAwait(false);

            SerializerService serializer = new SerializerService();
            project.UserSettings = serializer.DeserializeFromJSON<UserSettings>(fileContent, true);
            await DownloadAndSaveTestTreeAsync(project, testId, new HashSet<Test>()).ConfigureAwait(false);
        }

        /// <summary>
        /// Like SaveTestLocallyAsync, but the test id is first looked up on the server from the
        /// project id and the test's relative path.
        /// </summary>
        public async Task SaveTestByPathLocallyAsync(string projectPath, string relativeTestPath)
        {
            var project = new Project(projectPath);
            project.SolutionPath = fileReaderWriter.GetDirectoryName(projectPath);
            project.ProjectRelativePath = projectPath;
            project.Name = fileReaderWriter.GetFolderName(projectPath);

            var settingsFilePath = fileReaderWriter.PathCombine(project.ProjectFullPath, UserSettings.SETTINGS_FILENAME);
            var fileContent = await fileReaderWriter.ReadFileAsync(settingsFilePath).ConfigureAwait(false);

            SerializerService serializer = new SerializerService();
            project.UserSettings = serializer.DeserializeFromJSON<UserSettings>(fileContent, true);

            var testIdDocument = await dataBus.DownloadTestIdByPathAsync(project.Id, relativeTestPath).ConfigureAwait(false);

            if (testIdDocument != null)
            {
                var testId = testIdDocument.Data.Id;

                // A missing document or an empty id means no test matched, and nothing is
                // downloaded.
                if (testId != Guid.Empty)
                {
                    await DownloadAndSaveTestTreeAsync(project, testId, new HashSet<Test>()).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Fetches by the document's own Id, not Data.Id. A null document or null Data is returned
        /// unchanged so callers can log it. A folder-creation failure returns null instead; callers
        /// handle both cases the same way.
        /// </summary>
        private async Task<IStorageDocument<Project>> DownloadProjectLocally(IStorageDocument<Telerik.TestStudio.Shared.Communication.Transports.ProjectNameTransport> projectNameDocument, string path)
        {
            var document = await dataBus.DownloadProjectByIdAsync(projectNameDocument.Id).ConfigureAwait(false);
            if (document == null || document.Data == null)
            {
                return document;
            }

            var project = document.Data;

            // Both paths must be set before the next steps, because folder creation and the
            // settings write resolve their targets from them.
            project.SolutionPath = defaultProjectPath;
            project.ProjectRelativePath = path;

            if (!CreateProjectFolders(project))
            {
                TraceInfo.Error.WriteLine("CloudStorageProjectOpener.SaveProjectLocally- Cannot create Project folders.");
                return null;
            }

            // A failed settings write is only logged; the download still returns the document.
            await SaveProjectSettingsAsync(project).ConfigureAwait(false);

            return document;
        }

        /// <summary>
        /// Creates the project folder, then Data, TestLists and Results inside it. The || chain
        /// stops at the first failed subfolder, and folders already created are left in place when
        /// it returns false.
        /// </summary>
        private bool CreateProjectFolders(Project project)
        {
            // create folder with project name
            var projectRelativePath = project.ProjectRelativePath;

            if (!fileReaderWriter.CreateDirectory(projectRelativePath))
            {
                TraceInfo.Error.WriteLine("CloudStorageProjectOpener.CreateProjectFolders- Cannot create Project directory '" + projectRelativePath + "'.");
                return false;
            }

            // create three project folders
            if (!fileReaderWriter.CreateDirectory(fileReaderWriter.PathCombine(projectRelativePath, "Data"))
            || !fileReaderWriter.CreateDirectory(fileReaderWriter.PathCombine(projectRelativePath, "TestLists"))
            || !fileReaderWriter.CreateDirectory(fileReaderWriter.PathCombine(projectRelativePath, "Results")))
            {
                TraceInfo.Error.WriteLine("CloudStorageProjectOpener.CreateProjectFolders- Cannot create Project subdirectories.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null list is a no-op. Zero-length streams are skipped without being closed. Every
        /// other stream is closed after it is written or rejected.
        /// </summary>
        private async Task SaveAttachmentsToFileAsync(string projectPath, IList<IBinaryStorageDocument> attachments)
        {
            if (attachments == null)
            {
                return;
            }

            var projectUri = new Uri(projectPath.TrimEnd('\\') + "\\");

            foreach (var attachment in attachments)
            {
                if (attachment.StreamData.Length == 0)
                    continue;

                var filepath = fileReaderWriter.PathCombine(projectUri.AbsoluteUri, attachment.Filename);
                var finalPath = new Uri(filepath);
                // IsWithinFolder resolves both sides to full paths, so a file name such as
                // ..\x.txt lands at C:\P\x.txt, outside C:\P\Demo\, and is skipped.
                if (!IsWithinFolder(projectUri.LocalPath, finalPath.LocalPath))
                {
                    TraceInfo.Error.WriteLine("CloudStorageProjectOpener.SaveAttachmentsToFileAsync- Attachment '" + attachment.Filename + "' resolves outside the project folder and was not saved.");
                    attachment.StreamData.Close();
                    continue;
                }

                // Only warns; the following save still overwrites the file.
                CheckForExistingFile(filepath);
                await fileReaderWriter.SaveStreamToFileAsync(finalPath.LocalPath, attachment.StreamData).ConfigureAwait(false);
                attachment.StreamData.Close();
            }
        }

        /// <summary>
        /// The folder is normalized to exactly one trailing separator so that C:\P\Demo does not
        /// accept C:\P\Demo2\a.txt; only C:\P\Demo\a.txt and deeper paths pass. The comparison
        /// ignores case, and relative inputs are resolved against the current directory.
        /// </summary>
        private static bool IsWithinFolder(string folder, string path)
        {
            var folderFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var pathFull = Path.GetFullPath(path);
            return pathFull.StartsWith(folderFull, StringComparison.OrdinalIgnoreCase);
        }

        private void CheckForExistingFile(string fullFilePath)
        {
            if (fileReaderWriter.FileExists(fullFilePath))
            {
                TraceInfo.Warning.WriteLine("Warning- File " + fullFilePath + " already exists, and an attempt was made to overwrite.");
            }
        }

        /// <summary>
        /// Writes the project's user settings as JSON to Settings.aiis under ProjectFullPath; a
        /// failed write is logged and not raised.
        /// </summary>
        private async Task SaveProjectSettingsAsync(Project project)
        {
            var serializer = new SerializerService();
            var userSettings = project.UserSettings;
            var content = serializer.SerializeToJSON(userSettings, true);

            if (!await fileReaderWriter.WriteFileAsync(fileReaderWriter.PathCombine(project.ProjectFullPath, "Settings.aiis"), content).ConfigureAwait(false))
            {
                TraceInfo.Error.WriteLine("CloudStorageProjectOpener.SaveProjectSettingsAsync- Failed To save project settings.");
            }
        }

        private async Task DownloadAndSaveTestsAsync(Project project, bool skipLoadTests = false)
        {
            // Paired with EndFunctionScope in the finally block so the trace scope closes even
            // when a download or write throws.
            TraceInfo.Execution.StartFunctionScope();
            try
            {
                IQueryable<IStorageDocument<TestBase>> updatedDocuments;
                if (skipLoadTests)
                {
                    updatedDocuments = await dataBus.DownloadTestsExcludingLoadAsync(project.Id).ConfigureAwait(false);
                }
                else
                {
                    updatedDocuments = await dataBus.DownloadTestsAsync(project.Id).ConfigureAwait(false);
                }

                // Tests are grouped by their relative Path, and only paths claimed by more than
                // one document are kept for de-duplication.
                var duplicateDocuments = updatedDocuments.GroupBy(test => test.Data.Path)
                                                         .Where(grouping => grouping.Count() > 1);

                var duplicateTestIds = new List<string>();
                foreach (var testGroup in duplicateDocuments)
                {
                    // Take all older tests
                    var duplicateGroup = testGroup.OrderByDescending(document => document.Metadata.LastUpdate).Skip(1);

                    // Save the IDs of all older
                    var duplicateIds = duplicateGroup.Select(oldDocument => oldDocument.Id);

                    duplicateTestIds.AddRange(duplicateIds);
                }

                foreach (var document in updatedDocuments)
                {
                    if (!duplicateTestIds.Contains(document.Id))
                    {
                        // Attachments are written before the test path is checked, so they are
                        // saved even when the test file itself is rejected.
                        await SaveAttachmentsToFileAsync(project.ProjectFullPath, document.Attachments).ConfigureAwait(false);

                        var test = document.Data;
                        // The test is linked to the local project before it is serialized.
                        test.Project = project;

                        SerializerService serializer = new SerializerService();
                        var content = serializer.SerializeToJSON(test, true);

                        string testFullPath = fileReaderWriter.PathCombine(project.ProjectRelativePath, test.Path);
                        if (!IsWithinFolder(project.ProjectRelativePath, testFullPath))
                        {
                            TraceInfo.Error.WriteLine("CloudStorageProjectOpener.DownloadAndSaveTestsAsync- Test path '" + test.Path + "' resolves outside the project folder and was not saved.");
                            continue;
                        }

                        CheckForExistingFile(testFullPath);
                        if (!await fileReaderWriter.WriteFileAsync(testFullPath, content).ConfigureAwait(false))
                        {
                            TraceInfo.Error.WriteLine("CloudStorageProjectOpener.DownloadAndSaveTestsAsync- Failed To save test.");
                        }
                    }
                }
            }
            finally
            {
                TraceInfo.Execution.EndFunctionScope();
            }
        }

        /// <summary>
        /// Each test list is written as TestListName plus .aiilist inside TestLists, e.g. Smoke
        /// becomes &lt;project&gt;\TestLists\Smoke.aiilist.
        /// </summary>
        private async Task DownloadAndSaveTestListsAsync(Project project)
        {
            var updatedDocuments = await dataBus.DownloadTestListsAsync(project.Id).ConfigureAwait(false);
            var serializer = new SerializerService();

            foreach (var document in updatedDocuments)
            {
                var testList = document.Data;

                var testListFileName = testList.TestListName + ".aiilist";
                var content = serializer.SerializeToJSON(testList, true);

                string testListFullPath = fileReaderWriter.PathCombine(project.ProjectRelativePath, "TestLists", testListFileName);
                // The check is against the TestLists folder rather than the project folder, so a
                // name whose path leaves TestLists is rejected even if it stays inside the
                // project.
                if (!IsWithinFolder(fileReaderWriter.PathCombine(project.ProjectRelativePath, "TestLists"), testListFullPath))
                {
                    TraceInfo.Error.WriteLine("CloudStorageProjectOpener.DownloadAndSaveTestListsAsync - Test list '" + testList.TestListName + "' resolves outside the TestLists folder and was not saved.");
                    continue;
                }

                CheckForExistingFile(testListFullPath);
                if (!await fileReaderWriter.WriteFileAsync(testListFullPath, content).ConfigureAwait(false))
                {
                    TraceInfo.Error.WriteLine("CloudStorageProjectOpener.DownloadAndSaveTestListsAsync - Failed to save testlist.");
                }
            }
        }

        /// <summary>
        /// Depth-first download. It saves the test's attachments and JSON file, then, for a Test,
        /// follows each step that executes another test. The document returned for testId is
        /// dereferenced without a null check. A TestBase that is not a Test is saved but neither
        /// recorded nor followed.
        /// </summary>
        private async Task DownloadAndSaveTestTreeAsync(Project project, Guid testId, HashSet<Test> testSet)
        {
            var document = await dataBus.DownloadTestByIdAsync(testId).ConfigureAwait(false);

            await SaveAttachmentsToFileAsync(project.ProjectFullPath, document.Attachments).ConfigureAwait(false);
            var test = document.Data;

            test.Project = project;
            SerializerService serializer = new SerializerService();
            var content = serializer.SerializeToJSON(test, true);

            string fullFilePath = fileReaderWriter.PathCombine(project.ProjectRelativePath, test.Path);
            if (!IsWithinFolder(project.ProjectRelativePath, fullFilePath))
            {
                TraceInfo.Error.WriteLine($"CloudStorageProjectOpener.DownloadAndSaveTestsAsync - Test '{test?.Name}' path '{test.Path}' resolves outside the project folder and was not saved.");
            }
            else
            {
                CheckForExistingFile(fullFilePath);
                if (!await fileReaderWriter.WriteFileAsync(fullFilePath, content).ConfigureAwait(false))
                {
                    TraceInfo.Error.WriteLine($"CloudStorageProjectOpener.DownloadAndSaveTestsAsync - Failed to save test '{test?.Name}' to '{fullFilePath}'.");
                }
            }

            if (document.Data is Test)
            {
                var localTest = document.Data as Test;

                // The test is recorded before its links are followed, which cuts cycles. If A
                // executes B and B executes A, the walk saves A, then B, finds A already in the
                // set, and stops.
                testSet.Add(localTest);

                var linkedTestActions = localTest.Steps.OfType<AutomationStep>()
                    .Where(s => s.AutoStep is ExecuteTestActionDescriptor);

                foreach (var linkedStep in linkedTestActions)
                {
                    var autoTestStep = linkedStep.AutoStep as ExecuteTestActionDescriptor;

                    // Membership is checked by Id rather than by set lookup, so two Test instances
                    // with the same Id count as one visited test.
                    if (testSet.FirstOrDefault(t => t.Id == autoTestStep.TestUniqueId) == null)
                    {
                        await DownloadAndSaveTestTreeAsync(project, autoTestStep.TestUniqueId, testSet).ConfigureAwait(false);
                    }
                }
            }
        }
    }
}
