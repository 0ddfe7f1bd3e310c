namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    #region Using Statements

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Xml;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.Common.Serialization;
    using ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting;
    using Autofac;
    using Element = ArtOfTest.WebAii.ObjectModel.Element;
    using Newtonsoft.Json;
    using Extensions;
    using System.IO;
    using Telerik.TestingFramework.Extensions;
    using LoadTest = ArtOfTest.WebAii.Design.ProjectModel.Test;

    #endregion //Using Statements

    /// <summary>
    /// Provides methods for manipualting tests in the in memory cache and on disk.
    /// Doesn't actually work directly with the serialization of tests and elements.
    /// It uses the TestFileHandler for that.
    /// </summary>
    public class TestsProvider : BaseProvider<TestBase>
    {
        #region Fields

        private readonly List<TestBase> _cachedTests;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the underlying data provider that
        /// provides persistence.
        /// </summary>
        public TestsProvider()
        {

            this._cachedTests = new List<TestBase>();
        }


        #endregion //Constructor

        #region Properties

        /// <summary>
        /// This list is the overall cache that is used currently to store the tests in memory.
        /// Tests that are requested and not yet in the cache are loaded from disk and added to it.
        /// </summary>
        public List<TestBase> CachedTests
        {
            get
            {
                return this._cachedTests;
            }
        }

        public LightTestsProvider LightTestProvider
        {
            get
            {
                // Standalone, or no orchestrator, uses the single global instance. Otherwise each
                // project path has its own keyed instance, so Project must be set.
                if (Orchestrator.Current == null || Orchestrator.Current.SKU == DesignSKU.Standalone)
                {
                    return AppContainer.Resolve<LightTestsProvider>();
                }
                else
                {
                    return AppContainer.ResolveKeyed<LightTestsProvider>(this.Project.VsProjectPath);
                }
            }
        }

        public ElementsProvider ElementsProvider
        {
            get
            {
                if (Orchestrator.Current == null || Orchestrator.Current.SKU == DesignSKU.Standalone)
                {
                    return AppContainer.Resolve<ElementsProvider>();
                }
                else
                {
                    return AppContainer.ResolveKeyed<ElementsProvider>(this.Project.VsProjectPath);
                }
            }
        }

        #endregion //Properties

        #region Methods

        public TestBase CreateItem(TestType type, string testPath)
        {
            // The package for the given type must be registered, or the indexer throws. testPath
            // is relative to the project location.
            TestBase newTest = Orchestrator.Current.Packages[type].CreateTest(Path.Combine(this.ProjectLocation, testPath), this.ProjectLocation, type);
            
            newTest.UniqueId = Guid.NewGuid();
            newTest.Project = this.Project;

            //if the test is coded set proper assembly properties
            if (newTest is LoadTest)
            {
                var loadTest = newTest as LoadTest;
                (newTest as LoadTest).TestAssemblyPath = this.Project.UserSettings.OutputFolder ?? "bin";
                loadTest.TestAssembly = this.Project.UserSettings.AssemblyName + ".dll";
            }

            //write test file
            string warning;
            // The save result and warning are ignored, so the test is cached even if writing the
            // file failed.
            TestFileHandler.SaveToDisk(newTest, out warning, Project);

            //update cache
            this._cachedTests.Add(newTest);

            return newTest;
        }

        /// <summary>
        /// Should be called on close of the project. Very important that this be called
        /// because the provider is a singleton service, so it will be maintained across projects
        /// if it is not cleared.
        /// </summary>
        public override void Clear()
        {
            //lets clear up everything here.
            this._cachedTests.ForEach(t => { t.Project = null; });
            this._cachedTests.Clear();
            this.Project = null;
        }

        /// <summary>
        /// Tries to Save the item to disk. On success returns true.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool TryUpdateItem(TestBase item)
        {
            try
            {
                string fullPath = item.GetFullPath();
                // The save is attempted only when the test file and all its companion files could
                // be made writable.
                if (this.TryFixReadOnlyFiles(fullPath))
                {
                    string warning;
                    return TestFileHandler.SaveToDisk(item, out warning, Project);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                TraceInfo.TestStudio.ReportException(e);
                return false;
            }
        }

        /// <summary>
        /// Retrieves the actual instance of the test from the data provider.
        /// </summary>
        /// <param name="id">
        /// Unique id of the test being requested.
        /// </param>
        /// <returns></returns>
        public override TestBase GetItem(Guid id)
        {
            bool isNew;
            return this.GetItem(id, out isNew, false);
        }

        public TestBase GetItem(Guid id, out bool isNew, bool waitForElements)
        {
            isNew = true;
            //Check to see if it is in the cach first.
            var t = this._cachedTests.FirstOrDefault(t1 => t1.UniqueId == id);

            if (t != null)
            {
                isNew = false;
                return t;
            }

            //otherwise load it from disk and add it in the cache.
            LightTest lt = this.LightTestProvider.GetItem(id);
            if (lt == null)
                return null;

            // if test location has been changed, load the test from the orginal path NOT
            // the new one since the new one might only exist if it's changed to be saved
            string path = lt.Path;
            if (lt.HasLocationChanged)
            {
                path = lt.OriginalPath;
            }

            FileOpenResult openResult;
            t = TestFileHandler.LoadFromDisk(path, false, out openResult);
            // An error only shows a message to the user; the result is not cached and may be null,
            // so the caller must check it.
            if (openResult == FileOpenResult.Error)
            {
                AppContainer.Resolve<IUserInteractionService>()
                    .TriggerErrorRequest(new Error()
                        {
                            Message = string.Format("Unable to load test from '{0}'. \n\r See the application log for details.", path)
                        });
            }
            else if (openResult == FileOpenResult.DeserializationCompleted)
            {
                t.Project = this.Project;

                //*START... reconcile LightTest and maybe update...*
                if (t.UniqueId != lt.Id)
                {
                    t.UniqueId = lt.Id;
                    lt.IsDirty = true;
                }

                //Sync the displayname.based on the lighttest meta data
                if (lt != null)
                {
                    // The name and relative path also come from the light test. Paths are compared
                    // case-insensitively, so a change only in letter case is not copied over.
                    if (t.Name != lt.FriendlyName ||
                        t.Path.ToLower() != lt.RelativePath.ToLower())
                    {
                        t.Name = lt.FriendlyName;
                        t.Path = lt.RelativePath;
                    }
                }

                //*END... reconcile LightTest and maybe update...*
                if (t.TestType != TestType.Load)
                {
                    // This cast assumes every test that is not a load test is a LoadTest; another
                    // TestBase type would throw a NullReferenceException here.
                    LoadTest lTestBase = t as LoadTest;
                    lTestBase.ResourceFilePath = Path.ChangeExtension(lt.RelativePath, "resx");
                    lTestBase.Resources.LoadResources();

                    lTestBase.ElementImageStoreFilePath = Path.ChangeExtension(lt.RelativePath, "imgstore");
                    // The image store path is made absolute against the project root, while
                    // ElementImageStoreFilePath stays relative.
                    lTestBase.ElementImageStore.FilePath = Path.Combine(lTestBase.ProjectRootPath, lTestBase.ElementImageStoreFilePath);

                    if (lTestBase.HasCodeBehind != lt.HasCodeBehind)
                    {
                        lTestBase.HasCodeBehind = lt.HasCodeBehind;
                        lt.IsDirty = true;
                    }

                    // The test class is synced only for tests that have code behind.
                    if (lt.HasCodeBehind && lt.TestClass != lTestBase.TestClass)
                    {
                        lTestBase.TestClass = lt.TestClass;
                        lt.IsDirty = true;
                    }

                    this.ElementsProvider.ReplaceExtractedElements(t, waitForElements);
                }
                else
                {
                    t.LoadResources();
                }

                // The test is cached only after it has been fully reconciled. A test that fails to
                // deserialize is never cached, so it is read from disk again on the next request.
                this._cachedTests.Add(t);
            }

            return t;
        }

        public TestBase GetTestByPath(string path, out bool isNew, bool waitForElements = false)
        {
            isNew = true;

            // Lookup by full path is case-insensitive, matching Windows file system behavior.
            var t = this._cachedTests.FirstOrDefault(t1 => t1.GetFullPath().ToLower() == path.ToLower());

            if (t != null)
            {
                isNew = false;
                return t;
            }

            FileOpenResult openResult;
            t = TestFileHandler.LoadFromDisk(path, out openResult);

            if (openResult == FileOpenResult.DeserializationCompleted)
            {
                t.Project = this.Project;
                // Unlike GetItem, a test with no matching light test is still cached, but it keeps
                // the id and name stored in its file.
                var lightTest = this.LightTestProvider.CachedTests.FirstOrDefault(lt => lt.Path.ToLower() == path.ToLower());

                if (lightTest != null)
                {
                    if (t.UniqueId != lightTest.Id)
                    {
                        t.UniqueId = lightTest.Id;
                        lightTest.IsDirty = true;
                    }

                    if (t.Name != lightTest.FriendlyName ||
                        !t.Path.Equals(lightTest.RelativePath, StringComparison.OrdinalIgnoreCase))
                    {
                        t.Name = lightTest.FriendlyName;
                        t.Path = lightTest.RelativePath;
                    }
                }

                if (t.TestType != TestType.Load)
                {
                    this.ElementsProvider.ReplaceExtractedElements(t, waitForElements);
                }

                this._cachedTests.Add(t);

                LoadTest test = t as LoadTest;

                // Resource and image store paths are set only when a light test was found. This
                // happens after the test is already cached, so other readers may briefly see it
                // without them.
                if (test != null && lightTest != null)
                {
                    test.ResourceFilePath = Path.ChangeExtension(lightTest.RelativePath, "resx");
                    test.Resources.LoadResources();

                    test.ElementImageStoreFilePath = Path.ChangeExtension(lightTest.RelativePath, "imgstore");
                    test.ElementImageStore.Init();

                    if (lightTest.HasCodeBehind)
                    {
                        test.TestAssemblyPath = this.Project.UserSettings.OutputFolder ?? "bin";
                        test.TestAssembly = this.Project.UserSettings.AssemblyName + ".dll";
                    }
                }
            }

            return t;
        }

        internal LightTest FindLightTest(string path)
        {
            return this.LightTestProvider.CachedTests.FirstOrDefault(lt => lt.Path.ToLower() == path.ToLower());
        }


        public void DeleteTest(TestBase test, LightTest lightTest, bool deleteFromDisk)
        {
            //Note: our assumption in this method is that the test has already been deleted from the lighttests provider.

            //Remove the item from the cache.
            this._cachedTests.Remove(test);

            if (deleteFromDisk)
            {
                //also remove its path from the indevelopment list (if included),
                if (this.Project.UserSettings.InDevelopmentFiles.Contains(lightTest.RelativePath))
                {
                    this.Project.UserSettings.InDevelopmentFiles.Remove(lightTest.RelativePath);
                }

                if (lightTest.HasCodeBehind)
                {
                    if (lightTest.LightCodeFile != null)
                    {
                        if (this.Project.UserSettings.InDevelopmentFiles.Contains(lightTest.LightCodeFile.RelativePath))
                        {
                            this.Project.UserSettings.InDevelopmentFiles.Remove(lightTest.LightCodeFile.RelativePath);
                        }
                    }
                }

                //also delete the on disk version.
                string errors;
                // A failed delete is only logged; the caller is not told.
                bool result = TestFileHandler.DeleteTestFilesFromDisk(lightTest, out errors, Project);

                if (!result)
                {
                    TraceInfo.TestStudio.WriteLine($"TestsProvider :: DeleteItem ERROR :: {errors}");
                }
            }
        }

        /// <summary>
        /// Takes the path to a xml file (*.tstest) and removes the read only flag on 
        /// the attributes. This is useful when dealing with files that may need to 
        /// be updated after version changes, or other unexpected causes.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool TryFixReadOnlyFiles(string path, bool promptToOverride=true)
        {
            try
            {
                // Companion files share the test's base name. For example "a.tstest" gives
                // "a.resx", "a.imgstore" and "a.tstest.cs". Paths that do not exist are skipped.
                List<string> otherPaths = new List<string>()
                {
                    Path.ChangeExtension(path, ".resx"),
                    Path.ChangeExtension(path, ".imgstore"),
                    Path.ChangeExtension(path, ".tstest.cs"),
                    Path.ChangeExtension(path, ".tstest.vb"),
                    Path.ChangeExtension(path, ".aii.cs"),
                    Path.ChangeExtension(path, ".aii.vb")
                };

                // The companion files are touched only if the main file was made writable, because
                // of the short-circuit &&.
                return RemoveReadOnlyAttribute(path, promptToOverride) && TryFixFiles(otherPaths);
            }
            catch (Exception e)
            {
                TraceInfo.TestStudio.ReportException(e);
                return false;
            }
        }

        internal bool TryFixFiles(IEnumerable<string> paths)
        {
            try
            {
                paths.ForEach(path =>
                {
                    if (File.Exists(path) && (File.GetAttributes(path)
                        & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        // Only the read-only bit is cleared; all other attributes are kept.
                        File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.ReadOnly);
                    }
                });
           
                return true;
            }
            catch (Exception e)
            {
                TraceInfo.TestStudio.ReportException(e);
                return false;
            }
        }

        #endregion //Methods
    }
}
