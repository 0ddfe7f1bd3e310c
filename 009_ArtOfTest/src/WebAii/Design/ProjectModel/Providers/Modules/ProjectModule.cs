using System;
using System.Collections.ObjectModel;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers.Modules
{
    /// <summary>
    /// Defines a module that exposes access to Project data.
    /// </summary>
    public class ProjectModule : ModuleBase
    {
        /// <summary>
        /// Occurs before a project has been loaded
        /// </summary>
        public event Action<BeforeProjectLoadArgs> BeforeProjectLoad;

        /// <summary>
        /// Occurs when a test has been opened
        /// </summary>
        public event Action<TestBase> TestOpened;

        /// <summary>
        /// Set once by the constructor and cleared in CleanUp. Members must not be used after
        /// CleanUp.
        /// </summary>
        private FileSystemProvider _fileSystemProvider;

        /// <summary>
        /// Gets the parent FileSystemProvider
        /// </summary>
        protected FileSystemProvider FileSystemProvider
        {
            get
            {
                return _fileSystemProvider;
            }
        }

        /// <summary>
        /// Gets a collection of opened tests. These may include test that are currently open in the UI and shared tests that
        /// are contained by another test.
        /// </summary>
        public ReadOnlyCollection<TestBase> CachedTests
        {
            get
            {
                return FileSystemProvider.CachedTests;
            }
        }

        /// <summary>
        /// Always read through the provider, so the owner project is whatever the provider
        /// currently holds.
        /// </summary>
        protected override Project Project
        {
            get
            {
                return FileSystemProvider.OwnerProject;
            }
        }


        /// <summary>
        /// Subscribes at construction, so the provider must not be null. CleanUp undoes the
        /// subscription.
        /// </summary>
        internal ProjectModule(FileSystemProvider provider)
            : base()
        {
            _fileSystemProvider = provider;
            HookFileSystemProviderEvents();
        }

        /// <summary>
        /// Open a test asynchronously
        /// </summary>
        /// <param name="testId">Test's id</param>
        public void OpenTestAsync(Guid testId)
        {
            // Returns immediately. The loaded test arrives through the TestOpened event.
            FileSystemProvider.OpenTestAsync(testId);
        }

        /// <summary>
        /// Returns a loaded (in memory) test.
        /// </summary>
        /// <param name="testId">Id of the test to load.</param>
        /// <param name="waitForElementsToLoad">
        /// If true it will wait for any shared elements to be cached.
        /// </param>
        /// <returns>A loaded test.</returns>
        public TestBase GetTest(Guid testId, bool waitForElementsToLoad = false)
        {
            return FileSystemProvider.OpenTest(testId, waitForElementsToLoad);
        }

        /// <summary>
        /// Gets a loaded (in memory) test.
        /// </summary>
        /// <param name="path">Absolute path to the test file or .vdproj path to the test (e.g. UnitTests\foo.test).</param>
        /// <param name="waitForElementsToLoad">
        /// If true it will wait for any shared elements to be cached.
        /// </param>
        /// <returns>A loaded test.</returns>
        /// <remarks>
        /// Note that the .vdproj required path is similar to the full path however it must be relative from the .vdproj file and 
        /// can be unqualified without the backslash prefix:
        /// Project.VsProjectPath = C:\Projects\Sample\Sample\Sample.vdproj
        /// Valid test.UserCodeFile.Path values:
        ///   apps\websites\tests\admin\requests_approval.cs
        ///   \websites\tests\admin\requests_approval.cs
        ///   C:\Projects\Sample\Sample\websites\tests\admin\requests_approval.cs
        /// </remarks>
        public TestBase GetTest(string path, bool waitForElementsToLoad = false)
        {
            return FileSystemProvider.OpenTest(path, waitForElementsToLoad);
        }

        #region PrivateMethods
        /// <summary>
        /// Events are unhooked while the provider reference is still valid, and only then is it
        /// cleared.
        /// </summary>
        internal override void CleanUp()
        {
            UnHookFileSystemProviderEvents();
            base.CleanUp();
            _fileSystemProvider = null;
        }

        private void HookFileSystemProviderEvents()
        {
            FileSystemProvider.BeforeProjectLoad += OnBeforeProjectLoad;
            FileSystemProvider.TestOpened += OnTestOpened;
        }

        private void UnHookFileSystemProviderEvents()
        {
            FileSystemProvider.BeforeProjectLoad -= OnBeforeProjectLoad;
            FileSystemProvider.TestOpened -= OnTestOpened;
        }

        /// <summary>
        /// Raises the BeforeProjectLoad event.
        /// </summary>
        protected virtual void OnBeforeProjectLoad(BeforeProjectLoadArgs args)
        {
            if (BeforeProjectLoad != null)
            {
                BeforeProjectLoad(args);
            }
        }

        protected virtual void OnTestOpened(TestBase testBase)
        {
            if (TestOpened != null)
            {
                TestOpened(testBase);
            }
        }
        #endregion
    }
}
