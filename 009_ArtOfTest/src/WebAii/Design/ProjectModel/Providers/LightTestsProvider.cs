/*
 * Finds test files (.tstest and .aii) under a project folder, builds an in-memory folder tree and
 * a Guid-keyed cache of lightweight test records, and keeps both in step with renames, imports,
 * exclusions and refreshes. Load(location) reads the settings file and builds a Project.
 * Load(Project) then searches the disk, may upgrade the project, builds folders with LoadFolders,
 * and loads each found path through LoadLightTest. LoadLightTest parses the JSON "__value" object,
 * attaches the test to its parent folder, replaces ids that clash or come from another project,
 * caches it, and starts a background task that records test-as-step references. The folder list
 * holds the project root at index 0, so folders must exist before tests load; folder, project-load
 * and item-loaded notifications go through InvokeOnUIThread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators;

using ArtOfTest.Common;
using System.Collections.ObjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting;
using Newtonsoft.Json.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.SourceControl;
using Telerik.TestStudio.Aws;
using static ArtOfTest.Common.Design.SafeFileOperations;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Threading.Tasks;
using ArtOfTest.Common.Design.Extensibility;
using System.ServiceModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.SourceControl;
using Autofac;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    public class LightTestsProvider : BaseProvider<LightTest>
    {
        public const string PROGRESS_REPORTER_KEY = "LightTestsProviderReporterKey";
        /// <summary>
        /// Lower-cased copy of FolderNode.HIDDEN_FOLDERS, filled once by the static constructor.
        /// IsInHiddenFolder compares it against the first segment of a lower-cased path, so hidden
        /// names match whatever their case on disk.
        /// </summary>
        internal static readonly string[] HIDDEN_FOLDERS_LOWER;

        /// <summary>
        /// Full paths of discovered test files, appended by SearchFileSystemForTests and walked by
        /// TriggerTestsLoading. A path stays here even when loading it fails, because LoadLightTest
        /// only returns null and leaves this list alone.
        /// </summary>
        private List<string> filePaths;

        /// <summary>
        /// Cache of loaded tests keyed by Id. LoadLightTest gives a test a fresh Guid when its id
        /// is empty or already present, so two files carrying the same UniqueId still get separate
        /// entries.
        /// </summary>
        private Dictionary<Guid, LightTest> cachedTests;

        /// <summary>
        /// References from a test's steps to the tests they execute. ExtractTestAsStepsAsync fills
        /// this from thread-pool tasks, so the constructor makes it a SynchronizedCollection rather
        /// than a plain list.
        /// </summary>
        private IList<LightTestAsStepReference> testAsStepRefs;

        /// <summary>
        /// Flat list of every known folder; the tree itself is formed by each folder's Parent and
        /// Children links. After LoadFolders, index 0 is the LightProject root, which ProjectRoot
        /// and LoadExcludedFoldersIfNeededByTest read directly.
        /// </summary>
        private List<LightFolder> projectFolders;

        public event Action<BeforeProjectLoadArgs> BeforeLightProjectLoad;

        public event Action TestsDiscovered;

        public event Action<LightFolder> FolderDiscovered;

        public event Action<ConvertTestArgs> RequestTestConversion;

        static LightTestsProvider()
        {
            // Runs once per process, before any instance is used, so the lookup array is ready for
            // the first IsInHiddenFolder call.
            HIDDEN_FOLDERS_LOWER = new string[FolderNode.HIDDEN_FOLDERS.Length];
            for (int i = 0; i < FolderNode.HIDDEN_FOLDERS.Length; i++)
            {
                HIDDEN_FOLDERS_LOWER[i] = FolderNode.HIDDEN_FOLDERS[i].ToLower();
            }
        }

        public LightTestsProvider()
        {
            filePaths = new List<string>();
            cachedTests = new Dictionary<Guid, LightTest>();
            testAsStepRefs = new System.Collections.Generic.SynchronizedCollection<LightTestAsStepReference>();
            projectFolders = new List<LightFolder>();
        }

        public LightProject ProjectRoot
        {
            get
            {
                // Before LoadFolders runs, or after Clear, the list is empty and there is no root,
                // so callers receive null.
                if (projectFolders.Count == 0)
                    return null;

                return projectFolders[0] as LightProject;
            }
        }

        public ReadOnlyCollection<LightTest> CachedTests
        {
            get
            {
                // Builds a fresh read-only snapshot on every call. GetItem and CreateItem
                // therefore scan a copy linearly instead of using the dictionary, and later cache
                // changes do not show in a snapshot already taken.
                return cachedTests.Values.ToList().AsReadOnly();
            }
        }

        public List<string> TestsFilePaths
        {
            get
            {
                // Returns the live list, not a copy. Whatever callers add or remove here changes
                // what TriggerTestsLoading, SmartRefresh and UpgradeProject see.
                return filePaths;
            }
        }

        public IList<LightTestAsStepReference> TestAsStepRefs
        {
            get
            {
                return testAsStepRefs;
            }
        }

        public List<LightFolder> ProjectFolders
        {
            get
            {
                return projectFolders;
            }
        }

        /// <summary>
        /// Compiled output file; HasCodeToCompile compares its last write time with the write times
        /// of the project's code files.
        /// </summary>
        internal string BinaryFilePath { get; set; }

        /// <summary>
        /// Registers the path and loads it with makeDirtyOnLoad set. If the load fails, nothing is
        /// cached under that path, so the lookup finds no match and the method returns null. The
        /// path still stays in TestsFilePaths.
        /// </summary>
        public LightTest CreateItem(string testPath)
        {
            TestsFilePaths.Add(testPath);
            LoadLightTest(testPath, true);
            return CachedTests.FirstOrDefault(t => t.Path == testPath);
        }

        /// <summary>
        /// When folderCreated is false, path is relative to the project: it is combined with
        /// ProjectLocation, made unique by NextAvailableFolderName, and created on disk. When true,
        /// the folder is taken as already existing. Either way a created folder is linked to a
        /// parent found by exact path, added to the list, and announced. It returns null only when
        /// creation fails.
        /// </summary>
        public LightFolder CreateFolderItem(string path, bool folderCreated)
        {
            if (!folderCreated)
            {
                path = System.IO.Path.Combine(ProjectLocation, path);
                path = NextAvailableFolderName(path);

                // path is passed by ref, so the LightFolder below is built from whatever path
                // CreateFolder leaves in it, not necessarily the name chosen above.
                folderCreated = SafeFileOperations.CreateFolder(ref path);
            }

            if (folderCreated)
            {
                LightFolder newLightFolder = new LightFolder(Key, path, ProjectLocation);
                // Exact, case-sensitive match on the parent path. If nothing matches, the folder
                // is still added to projectFolders and announced, but is not linked into the tree.
                LightFolder parentFolder = projectFolders.FirstOrDefault(p => p.Path == newLightFolder.ParentFolderPath);

                if (parentFolder != null)
                {
                    newLightFolder.Parent = parentFolder;
                    parentFolder.Children.Add(newLightFolder);
                }

                projectFolders.Add(newLightFolder);
                OnFolderDiscovered(newLightFolder);
                return newLightFolder;
            }

            return null;
        }

        /// <summary>
        /// Replaces the cached light test of the same id; false when no test of that id is cached.
        /// </summary>
        public override bool TryUpdateItem(LightTest item)
        {
            if (item == null || !cachedTests.ContainsKey(item.Id))
                return false;
            cachedTests[item.Id] = item;
            return true;
        }

        public override LightTest GetItem(Guid id)
        {
            // Scans the snapshot rather than indexing cachedTests; returns null when no cached
            // test has that id.
            return CachedTests.FirstOrDefault(item => item.Id == id);
        }

        public LightTest GetItem(string testFullPath)
        {
            // Matches on OriginalPath, not Path, with an ordinal case-sensitive comparison.
            return CachedTests.FirstOrDefault(item => item.OriginalPath == testFullPath);
        }

        /// <summary>
        /// Removes only in-memory data: step references extracted from this test's file, its path
        /// and its cache entry. The folder tree and the files on disk are left alone, and any
        /// exception is reported and swallowed.
        /// </summary>
        public void DeleteLightTestData(LightTest item)
        {
            try
            {
                // ToList copies the matches first, so removing them does not change the collection
                // while the query is still enumerating it.
                TestAsStepRefs.Where(r => r.ExtractedFrom == item.Path).ToList().ForEach(r =>
                {
                    TestAsStepRefs.Remove(r);
                });
                filePaths.Remove(item.Path);
                cachedTests.Remove(item.Id);
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }
        }

        /// <summary>
        /// Files are moved on disk only when there is no VS project path and the old test file
        /// exists; otherwise only the in-memory model is updated. With a connected source control
        /// and a test not in Added status, moves go through the provider. If any move fails, the
        /// method calls itself without source control to fall back to File.Move; that call
        /// re-checks that the old file still exists before moving anything.
        /// </summary>
        public void RenameTest(LightTest lTest, string newTestPath, SourceControlProviderBase sourceControl = null)
        {
            if (string.IsNullOrWhiteSpace(Project.VsProjectPath) && System.IO.File.Exists(lTest.Path))
            {
                if (sourceControl != null && sourceControl.IsConnected && lTest.SourceControlStatus != SourceControlStatus.Added)
                {
                    if (!TryMoveFiles(lTest, newTestPath, (string oldFile, string newFile) =>
                    {
                        var success = sourceControl.MoveItem(oldFile, newFile);

                        if (!success)
                        {
                            TraceInfo.TestStudio.WriteLine("SourceControl move failed!");
                        }

                        return success;
                    }))
                    {
                        RenameTest(lTest, newTestPath, null);
                        return;
                    }
                }
                else
                {
                    TryMoveFiles(lTest, newTestPath, (string oldFile, string newFile) =>
                    {
                        System.IO.File.Move(oldFile, newFile);
                        return true;
                    });
                }
            }

            // This bookkeeping runs whether or not any file was moved, so the model always takes
            // the new path and name.
            TestsFilePaths.Remove(lTest.Path);
            TestsFilePaths.Add(newTestPath);
            lTest.Path = newTestPath;
            lTest.FriendlyName = Path.GetFileNameWithoutExtension(newTestPath);
            lTest.OverrideOriginalFilePath();

            // Detaching from the old folder first stops the test from appearing under two folders
            // once it is attached to the new one.
            if (lTest.Parent != null)
            {
                (lTest.Parent as LightFolder).Children.Remove(lTest);
            }

            var destFolderName = Path.GetDirectoryName(newTestPath);
            // Compared case-insensitively. If no folder matches, the error is traced and the test
            // is not added to any folder's Children.
            var testFolder = ProjectFolders.FirstOrDefault(f => f.Path.ToLower() == destFolderName.ToLower());
            if (testFolder != null)
            {
                lTest.Parent = testFolder;
                testFolder.Children.Add(lTest);
            }
            else
            {
                TraceInfo.TestStudio.WriteLine("ERROR: LightTestsProvider.Rename -> new parent folder is NULL!");
            }
        }

        /// <summary>
        /// A missing companion file counts as success. For example, moving "A\Login.tstest" to
        /// "B\Login.tstest" with ".resx" moves "A\Login.resx" to "B\Login.resx" only if that file
        /// exists.
        /// </summary>
        bool MoveFileWithExtension(LightTest lTest, string newTestPath, Func<string, string, bool> move, string extension)
        {
            if (System.IO.File.Exists(Path.ChangeExtension(lTest.Path, extension)))
            {
                if (!move(Path.ChangeExtension(lTest.Path, extension), Path.ChangeExtension(newTestPath, extension)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Moves the test file first, then its .resx, then its .imgstore, and stops at the first
        /// failure. Files already moved before a failure stay where they are; the caller only
        /// learns that some move failed.
        /// </summary>
        bool TryMoveFiles(LightTest lTest, string newTestPath, Func<string, string, bool> move)
        {
            if (!move(lTest.Path, newTestPath))
            {
                return false;
            }

            if (!MoveFileWithExtension(lTest, newTestPath, move, ".resx"))
            {
                return false;
            }

            if (!MoveFileWithExtension(lTest, newTestPath, move, ".imgstore"))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Copies the test and each companion file the args report as present, but only when source
        /// and target differ. It then makes sure the target's folder chain exists, registers the
        /// path once, and loads the test marked dirty. File.Copy does not overwrite, so an existing
        /// target throws; the exception is reported and null is returned.
        /// </summary>
        public LightTest ImportTest(ImportTestArgs args)
        {
            try
            {
                if (args.ToPath != args.FromPath)
                {
                    System.IO.File.Copy(args.FromPath, args.ToPath);

                    if (args.HasResourcesFile)
                        System.IO.File.Copy(args.FromPathResx, args.ToPathResx);

                    if (args.HasImageStoreFile)
                        System.IO.File.Copy(args.FromPathImageStore, args.ToPathImageStore);

                    if (args.HasCodeBehind)
                        System.IO.File.Copy(args.FromPathCodeBehind, args.ToPathCodeBehind);
                }

                // Has to run before LoadLightTest, which looks up the parent folder by directory
                // path and needs it in projectFolders.
                LoadExcludedFoldersIfNeededByTest(args.ToPath);

                if (!filePaths.Contains(args.ToPath))
                    filePaths.Add(args.ToPath);

                return LoadLightTest(args.ToPath, true);
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }

            return null;
        }

        /// <summary>
        /// Expects the code-behind beside the test as "&lt;name&gt;.tstest.cs" or ".tstest.vb".
        /// ChangeExtension on "X.tstest" with ".tstest.cs" gives "X.tstest.cs". Any language other
        /// than CSharp is treated as VB. If the file is missing, the user is asked whether to pick
        /// one, and the chosen file is copied into the expected place. Returns false on refusal,
        /// cancel or any exception.
        /// </summary>
        public bool SearchForCodeBehind(ImportTestArgs args)
        {
            try
            {
                string codeExtension = "";

                if (Project.ProjectLanguage == CodeGenerationLanguage.CSharp)
                {
                    codeExtension = ".cs";
                }
                else
                {
                    codeExtension = ".vb";
                }


                if (System.IO.File.Exists(Path.ChangeExtension(args.ToPath, ".tstest" + codeExtension)))
                {
                    return true;
                }
                else
                {
                    var uiService = AppContainer.Resolve<IUserInteractionService>();

                    var prompt = new Prompt
                    {
                        Message = string.Format("Code-behind file for '{0}' is missing!\n Do you want to search for it?",
                            Path.GetFileName(args.ToPath))
                    };

                    uiService.TriggerPromptRequest(prompt);


                    // Option 0 is taken as the user agreeing to search; any other answer returns
                    // false.
                    if (prompt.Option == 0)
                    {
                        var codePicker = new OpenFileDialog();
                        codePicker.Filter = "Code File|*" + codeExtension;
                        codePicker.Title = "Select code-behind file";
                        if (codePicker.ShowDialog() == DialogResult.OK)
                        {
                            System.IO.File.Copy(codePicker.FileName, Path.ChangeExtension(args.ToPath, ".tstest" + codeExtension));
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                return false;
            }
        }

        /// <summary>
        /// Same flow as SearchForCodeBehind for the image store, which is expected beside the test
        /// with its extension replaced by ".imgstore".
        /// </summary>
        public bool SearchForImageStore(ImportTestArgs args)
        {
            try
            {
                string imgStoreExtension = ".imgstore";

                if (System.IO.File.Exists(Path.ChangeExtension(args.ToPath, imgStoreExtension)))
                {
                    return true;
                }
                else
                {
                    var uiService = AppContainer.Resolve<IUserInteractionService>();

                    var prompt = new Prompt
                    {
                        Message = string.Format("Image store file for '{0}' is missing!\n Do you want to search for it?",
                            Path.GetFileName(args.ToPath))
                    };
                    uiService.TriggerPromptRequest(prompt);


                    if (prompt.Option == 0)
                    {
                        var imgStorePicker = new OpenFileDialog();
                        imgStorePicker.Filter = "Image Store Fille|*" + imgStoreExtension;
                        imgStorePicker.Title = "Select image store file";
                        if (imgStorePicker.ShowDialog() == DialogResult.OK)
                        {
                            System.IO.File.Copy(imgStorePicker.FileName, Path.ChangeExtension(args.ToPath, imgStoreExtension));
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                return false;
            }
        }

        /// <summary>
        /// Null without a project; otherwise the test path with its extension swapped, so
        /// "Login.tstest" gives "Login.resx".
        /// </summary>
        public string GetTestResxPath(LightTest lightTest)
        {
            if (Project == null)
                return null;

            return Path.ChangeExtension(lightTest.Path, ".resx");
        }

        public string GetTestImageStorePath(LightTest lightTest)
        {
            if (Project == null)
                return null;

            return Path.ChangeExtension(lightTest.Path, ".imgstore");
        }

        /// <summary>
        /// Unlike the resx and image-store helpers, this appends instead of replacing:
        /// "Login.tstest" gives "Login.tstest.cs". It also returns an empty string rather than null
        /// when there is no project, no code-behind, or a language other than C# or VB.
        /// </summary>
        public string GetCodeBehindPath(LightTest lightTest)
        {
            if (Project == null)
                return String.Empty;

            if (!lightTest.HasCodeBehind)
                return string.Empty;

            if (Project.ProjectLanguage == CodeGenerationLanguage.CSharp)
                return string.Concat(lightTest.Path, ".cs");

            if (Project.ProjectLanguage == CodeGenerationLanguage.VisualBasic)
                return string.Concat(lightTest.Path, ".vb");

            return string.Empty;
        }

        /// <summary>
        /// Adds newly found folders, then rescans the disk into filePaths and returns the paths
        /// that were not there before. Paths that disappeared are dropped from filePaths but not
        /// reported, and the cache is not touched. New tests are returned, not loaded. For example,
        /// before {a, b} and after {b, c} returns {c}.
        /// </summary>
        public IList<string> SmartRefresh()
        {
            RefreshFolders();
            var allTests = new List<string>(filePaths);
            filePaths.Clear();
            SearchFileSystemForTests(ProjectLocation);
            var newTests = new List<string>();
            filePaths.ForEach(p =>
            {
                if (!allTests.Contains(p))
                {
                    newTests.Add(p);
                }
            });
            return newTests;
        }

        /// <summary>
        /// filePaths is cleared before the rescan because SearchFileSystemForTests only appends.
        /// Folders and cached tests are left as they were.
        /// </summary>
        public override void UpdateProjectLocation(string newLocation)
        {
            base.UpdateProjectLocation(newLocation);
            filePaths.Clear();

            SearchFileSystemForTests(ProjectLocation);
        }
        /// <summary>
        /// Removes the test from its folder, the cache and the path list. Step references, the
        /// files on disk and the ExcludedFiles setting are not changed here.
        /// </summary>
        public void ExcludeLightTest(LightTest lTest)
        {
            if (lTest.Parent != null)
            {
                (lTest.Parent as LightFolder).Children.Remove(lTest);
            }

            cachedTests.Remove(lTest.Id);

            filePaths.Remove(lTest.Path);
        }

        /// <summary>
        /// The path must already be lower case, because only the project path is lowered before
        /// being stripped. For a project at "c:\p", "c:\p\bin\x" becomes "bin\x", and the first
        /// segment "bin" is checked against the hidden list. A path with no separator left is
        /// checked whole.
        /// </summary>
        private bool IsInHiddenFolder(string path)
        {
            var relativePath = path.Replace(Project.ProjectFullPath.ToLower() + Path.DirectorySeparatorChar, string.Empty);
            var separator = relativePath.IndexOf(Path.DirectorySeparatorChar);
            var testFolder = (separator == -1 ? relativePath : relativePath.Substring(0, separator));

            return HIDDEN_FOLDERS_LOWER.Contains(testFolder);
        }

        /// <summary>
        /// Loads every path in list order. A failed load returns null and does not stop the loop,
        /// but LoadFolders must have run first so each parent folder can be found.
        /// </summary>
        internal void TriggerTestsLoading()
        {
            filePaths.ForEach(filePath =>
            {
                LoadLightTest(filePath);
            });
        }

        /// <summary>
        /// makeDirtyOnLoad marks the test dirty. updateNamespace forces new test and project ids
        /// and code-behind language handling. A JsonReaderException asks subscribers to convert the
        /// file and, if that succeeds, loads it again with updateNamespace set. Any other exception
        /// is reported and null is returned.
        /// </summary>
        LightTest LoadLightTest(string filePath, bool makeDirtyOnLoad = false, bool updateNamespace = false)
        {

            try
            {
                using (StreamReader file = System.IO.File.OpenText(filePath))
                {
                    var reader = new Newtonsoft.Json.JsonTextReader(file);
                    // The test's fields live under the root's "__value" property; the indexing
                    // below assumes that object exists.
                    var jTest = JToken.ReadFrom(reader)["__value"];

                    var lTest = new LightTest(Key, filePath, ProjectLocation);
                    //When test is needed to be copied to another projects with different namespace, UniqueId is preserved. Then, test is loaded in multiple projects.  
                    if (jTest["UniqueId"] != null)
                    {
                        lTest.Id = new Guid(jTest["UniqueId"].ToString());
                    }

                    if (jTest["ProjectId"] != null)
                    {
                        lTest.ProjectId = new Guid(jTest["ProjectId"].ToString());
                    }

                    lTest.FriendlyName = Path.GetFileNameWithoutExtension(filePath);
                    lTest.Path = filePath;
                    // TestType, Description, Priority, Owner and Path are read without null
                    // checks. A file missing one of them throws, the general catch reports it, and
                    // the test is not loaded.
                    lTest.TestType = (TestType)((int)jTest["TestType"]);
                    lTest.Description = jTest["Description"].ToString();
                    lTest.Priority = (int)jTest["Priority"];
                    lTest.Owner = jTest["Owner"].ToString();
                    lTest.OriginalStoredTestPath = jTest["Path"].ToString();

                    // Exact path match on the file's directory. The parent folder must already be
                    // in projectFolders, which Load guarantees by calling LoadFolders before
                    // TriggerTestsLoading.
                    var parentFolder = projectFolders.FirstOrDefault(f => f.Path == Path.GetDirectoryName(filePath));

                    parentFolder.Children.Add(lTest);
                    lTest.Parent = parentFolder;

                    // Load tests skip IsManual and HasCodeBehind, so those keep the LightTest
                    // defaults for that type.
                    if (lTest.TestType != TestType.Load)
                    {
                        lTest.IsManual = (bool)jTest["IsManual"];
                        lTest.HasCodeBehind = (bool)jTest["HasCodeBehind"];
                    }

                    if (jTest["TestClass"] != null)
                    {
                        lTest.TestClass = jTest["TestClass"].ToString();
                    }

                    //Check If this test was copied from other project, then its project id wont match the active solution project id. 
                    //And updateNamespace will be true, if user checked "Update Namespace" while exporting a test.
                    //When Updating NameSpace is true or Test has valid and different ProjectId
                    //update namespace in both cs and designer files
                    //also, set new Test and Project Ids
                    if (lTest.ProjectId != this.ProjectRoot.Project.Id || updateNamespace)
                    {
                        lTest.Id = Guid.NewGuid();
                        lTest.ProjectId = this.ProjectRoot.Project.Id;
                        lTest.IsDirty = true;

                        if (lTest.HasCodeBehind && Project.DataManager != null)
                        {
                            EnsureProjectLanguage(lTest.Path);
                        }
                    }

                    // Compares the current project-relative path with the path stored in the file,
                    // ignoring case. A difference means the file was moved or copied on disk; for
                    // example, stored "A\T.tstest" found at "B\T.tstest" marks the test dirty. If
                    // another cached test already has this id, the copy gets a new one.
                    if (string.Compare(lTest.RelativePath, lTest.OriginalStoredTestPath, true) != 0)
                    {
                        if (CachedTests.Any(t => t.Id == lTest.Id))
                        {
                            //This can happen in some cases where the user copies existing tests from one project
                            //to the other
                            lTest.Id = Guid.NewGuid();
                        }

                        lTest.IsDirty = true;
                    }
                    else if (string.Compare(lTest.FriendlyName, jTest["Name"].ToString(), false) != 0)
                    {
                        //name changed need to update path
                        lTest.IsDirty = true;
                    }


                    // CreateItem and ImportTest set this so newly created or imported tests are
                    // marked dirty.
                    if (makeDirtyOnLoad)
                    {
                        lTest.IsDirty = true;
                    }

                    if (jTest["DataInfo"] != null)
                    {
                        // Enum.Parse throws on an unknown DataType name, which aborts the whole
                        // load. Only tests whose type is not None keep the raw DataInfo JSON in
                        // DynamicProperties.
                        lTest.IsDataDriven = (TestDataType)System.Enum.Parse(typeof(TestDataType), jTest["DataInfo"]["__value"]["DataType"].ToString()) != TestDataType.None;

                        if (lTest.IsDataDriven)
                        {
                            lTest.DynamicProperties.Add("DataInfo", new GenericJsonLightObject(jTest["DataInfo"].ToString()));
                        }
                    }

                    // Each link is kept as raw JSON wrapped in GenericJsonLightObject, and stored
                    // only when the array is non-empty.
                    if (jTest["TestLinks"] != null && jTest["TestLinks"].Any())
                    {
                        var arr = jTest["TestLinks"].ToList();
                        var list = new List<GenericJsonLightObject>();

                        foreach (var item in arr)
                        {
                            list.Add(new GenericJsonLightObject(item.ToString()));
                        }

                        lTest.DynamicProperties.Add("TestLinks", list);
                    }

                    if (jTest["CustomProperty1"] != null)
                    {
                        lTest.CustomProperty1 = jTest["CustomProperty1"].ToString();
                    }

                    if (jTest["CustomProperty2"] != null)
                    {
                        lTest.CustomProperty2 = jTest["CustomProperty2"].ToString();
                    }

                    if (jTest["CustomProperty3"] != null)
                    {
                        lTest.CustomProperty3 = jTest["CustomProperty3"].ToString();
                    }

                    if (lTest.TestType != TestType.Load)
                    {
                        // Both fields are required for non-load tests. The Silverlight flag
                        // compares the lower-cased text, so "True" and "true" both count.
                        lTest.HasPerformanceConfig = !String.IsNullOrWhiteSpace(jTest["ProfilerResultsDirectory"].ToString());

                        lTest.IsSilverlightApp = (jTest["IsSilverlightApp"].ToString().ToLower() == "true");
                    }

                    // A test that is loaded is treated as included, so any exclusion entry for its
                    // relative path is dropped from the settings.
                    if (this.Project.UserSettings.ExcludedFiles.Contains(lTest.RelativePath))
                    {
                        this.Project.UserSettings.ExcludedFiles.Remove(lTest.RelativePath);
                    }

                    // InDevelopment comes only from the settings list, matched on the exact
                    // relative path.
                    lTest.InDevelopment = this.Project.UserSettings.InDevelopmentFiles.Contains(lTest.RelativePath);

                    // Final duplicate guard after all earlier id changes. If two files in one
                    // project carry the same UniqueId, the first is cached under it and the second
                    // gets a new Guid and is marked dirty.
                    if (cachedTests.ContainsKey(lTest.Id))
                    {
                        lTest.Id = Guid.NewGuid();
                        lTest.IsDirty = true;
                    }

                    // A file without UniqueId, or with an empty one, leaves an empty id; it is
                    // replaced so the dictionary key is never Guid.Empty.
                    if (Guid.Empty.Equals(lTest.Id))
                    {
                        lTest.Id = Guid.NewGuid();
                        lTest.IsDirty = true;
                    }

                    if (!cachedTests.ContainsKey(lTest.Id))
                    {
                        cachedTests.Add(lTest.Id, lTest);
                    }

                    OnItemLoaded(lTest);

                    // Copied to a local before the null check. Each loaded test advances progress
                    // by one, which matches the TotalCount that Load sets to filePaths.Count.
                    var reporter = ProgressReporter;
                    if (reporter != null)
                    {
                        reporter.ReportProgress(1);
                    }

                    if (lTest.TestType != TestType.Load)
                    {
                        // Runs on the thread pool and is not awaited, so testAsStepRefs may still
                        // be filling after this method and even after Load return.
                        Task.Run(async () =>
                                    {
                                        ExtractTestAsStepsAsync(jTest, filePath);
                                    });
                    }

                    return lTest;
                }
            }
            catch (JsonReaderException)
            {
                // The retry passes updateNamespace as true, so a converted test always gets a new
                // Id and the current project's id.
                if (OnRequestTestConversion(filePath))
                {
                    var tryAgain = LoadLightTest(filePath, makeDirtyOnLoad, true);
                    return tryAgain;
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }

            return null;
        }

        /// <summary>
        /// Drops every list, the cache and the Project. ProjectRoot returns null until LoadFolders
        /// runs again.
        /// </summary>
        public override void Clear()
        {
            filePaths.Clear();
            projectFolders.Clear();
            testAsStepRefs.Clear();
            cachedTests.Clear();
            Project = null;
        }

        /// <summary>
        /// Appends to filePaths without clearing it. Each top-level directory that is not hidden is
        /// searched recursively, with results reversed per directory. The hidden check applies only
        /// to top-level names, so a hidden-named folder deeper down is still searched. Root-level
        /// files come last. Exclusions are removed by exact combined path.
        /// </summary>
        internal void SearchFileSystemForTests(string folder)
        {
            foreach (var dir in Directory.GetDirectories(folder))
            {
                if (!IsInHiddenFolder(dir.ToLower()))
                {
                    filePaths.AddRange(Directory.GetFiles(dir, "*.tstest", SearchOption.AllDirectories).Reverse());
                    filePaths.AddRange(Directory.GetFiles(dir, "*.aii", SearchOption.AllDirectories).Reverse());
                }
            }
            // Get files from the project directory itself
            filePaths.AddRange(Directory.GetFiles(folder, "*.tstest", SearchOption.TopDirectoryOnly));
            filePaths.AddRange(Directory.GetFiles(folder, "*.aii", SearchOption.TopDirectoryOnly));

            foreach (var item in this.Project.UserSettings.ExcludedFiles)
            {
                string excludedPath = Path.Combine(folder, item);

                filePaths.Remove(excludedPath);
            }

            // A three-character extension pattern such as "*.aii" also matches longer extensions
            // that start with it, for example "Settings.aiis". This filter keeps only exact
            // ".tstest" and ".aii" files, compared case-sensitively.
            filePaths.RemoveAll(path => Path.GetExtension(path) != ".tstest" &&
                                        Path.GetExtension(path) != ".aii");
        }

        /// <summary>
        /// Walks the flattened step list from PopulateStepsRecursive and records a
        /// LightTestAsStepReference for every step whose descriptor type is
        /// ExecuteTestActionDescriptor. One try covers all steps, so a bad Runtime ID or
        /// TestUniqueId stops the remaining steps of this test. A non-numeric Order only leaves
        /// StepOrder unset.
        /// </summary>
        void ExtractTestAsStepsAsync(JToken jTest, string filePath)
        {
            try
            {
                if (jTest["Steps"] == null)
                {
                    return;
                }

                var allSteps = jTest["Steps"]["__value"].ToList();
                allSteps = PopulateStepsRecursive(allSteps);

                allSteps.ForEach(s =>
                {
                    var stepType = s["__value"]["Step"];
                    var stepDescriptor = stepType["__value"];

                    if (stepType["__type"].ToString() == "ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.ExecuteTestActionDescriptor")
                    {
                        var stepId = new Guid(s["__value"]["Runtime ID"].ToString());
                        var stepName = stepDescriptor["TestName"].ToString();
                        var stepPath = stepDescriptor["TestPath"].ToString();
                        var other = Guid.Parse(stepDescriptor["TestUniqueId"].ToString());
                        var stepOrder = 0;

                        var testStepRef = new LightTestAsStepReference(filePath)
                        { RefId = other, RefPath = stepPath, RefName = stepName, StepId = stepId };

                        if (int.TryParse(s["__value"]["Order"].ToString(), out stepOrder))
                        {
                            testStepRef.StepOrder = stepOrder;
                        }

                        testAsStepRefs.Add(testStepRef);
                    }
                });
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }
        }

        /// <summary>
        /// Loads with no VS solution or project path, so SolutionPath defaults to the parent of
        /// location.
        /// </summary>
        public override void Load(string location)
        {
            Load(location, string.Empty, string.Empty);
        }

        /// <summary>
        /// Fails fast when the settings file is missing. That exception, and any other during
        /// setup, is reported and then announced through BeforeLightProjectLoad with false and the
        /// message. Project may then still be null or the previous project. The settings fix the
        /// project language and version before Load(Project) runs.
        /// </summary>
        public override void Load(string location, string vsSolutionPath, string vsProjectPath)
        {
            try
            {
                var settingsFile = System.IO.Path.Combine(location, UserSettings.SETTINGS_FILENAME);
                if (!System.IO.File.Exists(settingsFile))
                {
                    throw new Exception(string.Format("{0} file is missing!", settingsFile));
                }

                ProgressReporter.OperationName = "Loaded";
                ProgressReporter.BusyText = "Locating Test(s)...";
                ProgressReporter.IsReporting = true;

                var fileHandler = new FileHandler<UserSettings>();
                var userSettings = fileHandler.LoadFromDisk(settingsFile, true);

                Project = new Project(
                AppContainer.Resolve<IUIProject>(),
                    location,
                    vsProjectPath, userSettings.ProjectLanguage.ToString());

                Project.UserSettings = userSettings;
                Project.Version = userSettings.ProjectVersion;

                Project.SolutionPath = string.IsNullOrWhiteSpace(vsSolutionPath) ? System.IO.Path.GetDirectoryName(location) : vsSolutionPath;

                Load(Project);
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);

                OnBeforeLightProjectLoad(new BeforeProjectLoadArgs(Project, false, ex.Message));
            }
        }

        /// <summary>
        /// Order matters. The search runs before the upgrade so UpgradeProject gets the discovered
        /// paths. Folders are built only when the upgrade succeeds, tests load after the folders
        /// exist, and TestsDiscovered is raised last. A failed upgrade returns without loading
        /// folders or tests.
        /// </summary>
        public virtual void Load(Project project)
        {
            Project = project;
            Project.UserSettings.ReadPerUserSettings();

            base.Load(project.ProjectFullPath);

            ProgressReporter.IsIndeterminate = true;
            ProgressReporter.IsReporting = true;

            SearchFileSystemForTests(ProjectLocation);

            // Without an orchestrator, or in the standalone SKU, the default TestsProvider
            // registration is used; otherwise the one keyed by this project's VS project path.
            if (Orchestrator.Current == null || Orchestrator.Current.SKU == DesignSKU.Standalone)
            {
                TestUpgrader.TestsProvider = AppContainer.Resolve<TestsProvider>();
            }
            else
            {
                TestUpgrader.TestsProvider = AppContainer.ResolveKeyed<TestsProvider>(project.VsProjectPath);
            }

            string error;
            var backup = UpgradeProject(out error);

            var bpArgs = new BeforeProjectLoadArgs(Project, backup, error);
            OnBeforeLightProjectLoad(bpArgs);

            if (!backup)
            {
                return;
            }

            ProgressReporter.IsIndeterminate = false;
            ProgressReporter.TotalCount = filePaths.Count;

            LoadFolders();

            TriggerTestsLoading();

            OnTestsDiscovered();

            ProgressReporter.IsReporting = false;
        }

        /// <summary>
        /// Appends to projectFolders. The root LightProject goes in first so it sits at index 0,
        /// then every collected folder. Linking is a second pass that starts at 1 so the root gets
        /// no parent. All folders are already in the list before linking, so the order of
        /// CollectFolderPaths does not matter for finding parents.
        /// </summary>
        internal void LoadFolders(string projectLocation = "")
        {
            if (projectLocation != "")
            {
                ProjectLocation = projectLocation;
            }

            var projectFolder = new LightProject(Key, ProjectLocation, ProjectLocation, Project);
            projectFolders.Add(projectFolder);
            OnFolderDiscovered(projectFolder);
            CollectFolderPaths().ForEach(fp =>
            {
                projectFolders.Add(new LightFolder(Key, fp, ProjectLocation));
            });

            for (int i = 1; i < projectFolders.Count; i++)
            {
                var folder = projectFolders[i];
                var parentFolder = projectFolders.FirstOrDefault(p => p.Path == folder.ParentFolderPath);

                if (parentFolder != null)
                {
                    folder.Parent = parentFolder;
                    parentFolder.Children.Add(folder);
                }

                OnFolderDiscovered(folder);
            }
        }

        /// <summary>
        /// Returns every directory under the project except those whose top-level segment is hidden
        /// and those exactly matching an excluded entry, ignoring case. Only exact paths are
        /// compared, so excluding "Old" drops "&lt;project&gt;\Old" but still returns
        /// "&lt;project&gt;\Old\Sub".
        /// </summary>
        private List<string> CollectFolderPaths()
        {
            var allFolders = new List<string>();
            var dirs = Directory.GetDirectories(ProjectLocation, "*.*", SearchOption.AllDirectories);

            foreach (var dir in dirs)
            {
                var dirLower = dir.ToLower();
                if (!IsInHiddenFolder(dirLower))
                {
                    bool add = true;

                    foreach (var item in Project.UserSettings.ExcludedFiles)
                    {
                        if (dir.ToLower() == Path.Combine(ProjectLocation, item).ToLower())
                        {
                            add = false;
                            break;
                        }
                    }

                    if (add)
                        allFolders.Add(dir);
                }
            }

            return allFolders;
        }

        /// <summary>
        /// True only when some subscriber sets State to SuccessfulConversion. With no subscribers
        /// it returns false, so LoadLightTest gives up on the file and returns null.
        /// </summary>
        bool OnRequestTestConversion(string fullFilePath)
        {
            if (RequestTestConversion != null)
            {
                var args = new ConvertTestArgs(fullFilePath, Project);
                RequestTestConversion(args);
                return args.State == ConvertTestState.SuccessfulConversion;
            }

            return false;
        }

        protected virtual void OnBeforeLightProjectLoad(BeforeProjectLoadArgs args)
        {
            if (BeforeLightProjectLoad != null)
            {
                InvokeOnUIThread(() =>
                {
                    BeforeLightProjectLoad(args);
                }, true);
            }
        }

        /// <summary>
        /// Raised on the calling thread, unlike the folder and project-load events, which go
        /// through InvokeOnUIThread.
        /// </summary>
        protected virtual void OnTestsDiscovered()
        {
            if (TestsDiscovered != null)
            {
                TestsDiscovered();
            }
        }

        protected virtual void OnFolderDiscovered(LightFolder folder)
        {
            if (FolderDiscovered != null)
            {
                InvokeOnUIThread(() =>
                {
                    FolderDiscovered(folder);
                }, true);
            }
        }

        protected override void OnItemLoaded(LightTest item)
        {
            InvokeOnUIThread(() =>
            {
                base.OnItemLoaded(item);
            }, true);
        }

        protected override string GetReporterKey()
        {
            // To be able to distinguish the reporter of THIS provider
            return PROGRESS_REPORTER_KEY;
        }
        /// <summary>
        /// Navigates from the file's root token, not from "__value", so callers include that
        /// segment themselves, for example ("__value", "Owner"). A missing file returns default(T)
        /// directly. A missing segment makes the next index call fail; that exception is reported
        /// and default(T) is returned.
        /// </summary>
        public T ExtractTestProperty<T>(LightTest lightTest, params string[] jsonPropertyPath)
        {
            try
            {
                if (!File.Exists(lightTest.Path))
                    return default(T);
                using (StreamReader file = File.OpenText(lightTest.Path))
                {
                    var reader = new JsonTextReader(file);
                    var jTest = JToken.ReadFrom(reader);
                    foreach (var item in jsonPropertyPath)
                    {
                        jTest = jTest[item];
                    }

                    return jTest.ToObject<T>();
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }

            return default(T);
        }

        /// <summary>
        /// Only projects whose stored version is below the version in the condition are upgraded.
        /// The user is notified, and the upgrader runs over every discovered test path. On failure
        /// it returns false with the upgrader's error. Otherwise references are rebuilt, the
        /// settings file is made writable and saved, and true lets Load continue. A version string
        /// that Version cannot parse throws to the caller.
        /// </summary>
        protected virtual bool UpgradeProject(out string error)
        {
            error = string.Empty;

            if (new System.Version(Project.Version) < new System.Version("2020.1.306.0"))
            {
                ProgressReporter.BusyText = "Upgrading project...";

                var notification = new Notification
                {
                    Message = "The project will be upgraded!" + Environment.NewLine + "A pre-upgrade project copy will be stored in the Backup folder."
                };

                var uiService = AppContainer.Resolve<IUserInteractionService>();

                uiService.TriggerNotificationRequest(notification);

                var args = new ProjectUpgradeArgs(Project, TestsFilePaths.ToArray());
                ProjectUpgrader.UpgradeProject(args);

                if (args.State == ProjectUpgradeStates.UgradeFailed)
                {
                    error = args.Error;
                    return false;
                }

                var userSettingsPath = System.IO.Path.Combine(ProjectLocation, "Settings.aiis");

                // When a test does not have explicit references defined it will get the default references from userSettings
                // So we can remove those now.
                SmartResetProjectReferences();
                // Clears read-only state on the settings file first so the SaveToDisk call below
                // can write it.
                TestUpgrader.TestsProvider.TryFixReadOnlyFiles(userSettingsPath, false);

                var fileHandler = new FileHandler<UserSettings>();
                fileHandler.SaveToDisk(userSettingsPath, Project.UserSettings);
            }

            return true;
        }

        /// <summary>
        /// Adds only folders not already known, compared case-insensitively. The parent is looked
        /// up by exact path; a new folder whose parent is not found is still added to the list, but
        /// is neither linked nor announced.
        /// </summary>
        private void RefreshFolders()
        {
            CollectFolderPaths().ForEach(fp =>
            {
                if (!projectFolders.Any(lFolder => lFolder.Path.ToLower() == fp.ToLower()))
                {
                    var newLightFolder = new LightFolder(Key, fp, ProjectLocation);

                    var parentFolder = projectFolders.FirstOrDefault(pFolder => pFolder.Path == newLightFolder.ParentFolderPath);
                    projectFolders.Add(newLightFolder);

                    if (parentFolder != null)
                    {
                        newLightFolder.Parent = parentFolder;
                        parentFolder.Children.Add(newLightFolder);
                        OnFolderDiscovered(newLightFolder);
                    }
                }
            });
        }

        /// <summary>
        /// Walks the test's directory one segment at a time from the project root, creating and
        /// announcing any missing folder and removing it from ExcludedFiles. For project "C:\P" and
        /// test "C:\P\A\B\t.tstest", the relative part "\A\B" splits into "", "A", "B". The empty
        /// segment combines back to "C:\P", which matches the root, so A hangs under the root and B
        /// under A.
        /// </summary>
        internal void LoadExcludedFoldersIfNeededByTest(string testFullPath)
        {
            var relativeDirPath = Path.GetDirectoryName(testFullPath).Replace(ProjectLocation, string.Empty);
            var pathParts = relativeDirPath.Split(Path.DirectorySeparatorChar);
            var currPath = ProjectLocation;
            LightFolder currFolder = null;
            LightFolder parent = projectFolders[0];//Project in Index: 0

            foreach (var part in pathParts)
            {
                currPath = Path.Combine(currPath, part);
                // Once a segment already exists, parent moves forward to it, so a missing folder
                // below an existing one is attached to its real parent.
                currFolder = projectFolders.FirstOrDefault(f => f.Path == currPath);

                if (currFolder == null)
                {
                    currFolder = new LightFolder(Key, currPath, ProjectLocation);
                    currFolder.Parent = parent;
                    parent.Children.Add(currFolder);
                    projectFolders.Add(currFolder);

                    OnFolderDiscovered(currFolder);
                    //Check if user excluded this folder
                    if (Project.UserSettings.ExcludedFiles.Contains(currFolder.RelativePath))
                    {
                        Project.UserSettings.ExcludedFiles.Remove(currFolder.RelativePath);
                    }
                }

                parent = currFolder;
            }
        }

        /// <summary>
        /// Always numbers the original path, not the previous attempt: "Tests" becomes "Tests(1)",
        /// then "Tests(2)", until no such directory exists.
        /// </summary>
        string NextAvailableFolderName(string folderPath)
        {
            var suffixNumber = 0;
            var initialPath = folderPath;

            while (Directory.Exists(folderPath))
            {
                suffixNumber++;
                folderPath = string.Format("{0}({1})", initialPath, suffixNumber);
            }

            return folderPath;
        }

        /// <summary>
        /// False when no cached test has code-behind. True when the binary path is unset or the
        /// file is missing. Otherwise true when any code file from GetCodeFiles(true) was written
        /// at or after the binary's last write time, so a file saved in the same instant still
        /// counts as newer.
        /// </summary>
        internal bool HasCodeToCompile()
        {
            bool hasCodeBehindFiles = CachedTests.Any(t => t.HasCodeBehind);

            if (!hasCodeBehindFiles)
                return false;

            if (String.IsNullOrEmpty(BinaryFilePath) || !System.IO.File.Exists(BinaryFilePath))
                return true;

            DateTime binDate = System.IO.File.GetLastWriteTime(BinaryFilePath);

            return hasCodeBehindFiles &&
                   Project.GetCodeFiles(true).Any(file => System.IO.File.GetLastWriteTime(file) >= binDate);
        }

        /// <summary>
        /// Takes a copy of the current references, resets them to the defaults, and then re-adds
        /// each old reference whose simple name (the text before the first comma) is not already
        /// present, ignoring case. For example, an old "Foo, Version=…" is dropped if the defaults
        /// already contain any "foo, …". A failure on one reference is reported with its text, and
        /// the rest are still processed.
        /// </summary>
        void SmartResetProjectReferences()
        {
            var removedReferences = Project.UserSettings.ProjectReferences.ToList();
            Project.UserSettings.ResetProjectReferences();

            foreach (var removed in removedReferences)
            {
                try
                {
                    // Assembly name without the Version, Culture, and PublicKeyToken
                    var assemblyName = removed.Split(',')[0];

                    // If there is already a reference by this name, then skip it
                    if (Project.UserSettings.ProjectReferences.Any(r =>
                        r.Split(',')[0].Equals(assemblyName, StringComparison.OrdinalIgnoreCase)))
                    {
                        continue;
                    }

                    Project.UserSettings.ProjectReferences.Add(removed);
                }
                catch (Exception ex)
                {
                    TraceInfo.TestStudio.ReportException(ex, "Ref: " + removed);
                }
            }
        }
    }
}
