/*
 * Plugs WebAii tests into the Visual Studio test framework as the ITip for their test type: Load
 * turns a .tstest path into a collection of ITestElement objects, MergeResults reconciles run
 * results, and the other interface members do nothing. Load first checks edition and license, then
 * either builds a lightweight MSTest-mode test or works through the package singleton
 * WebAiiVSIP.Instance, opening its project, reloading or creating the test, and linking its
 * resource and code-behind files in the DTE solution. State is shared through that singleton
 * (VsProject, WebAiiTests, CurrentTipTest) and through the static Orchestrator.Current, which
 * MSTestSetup replaces.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.Common;
using Microsoft.VisualStudio.TestTools.Exceptions;
using System.Diagnostics;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using System.IO;
using System.Windows.Forms;
using EnvDTE80;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI;
using Telerik.Licensing;
using Project = ArtOfTest.WebAii.Design.ProjectModel.Project;

namespace ArtOfTest.WebAiiVSIP
{
    internal sealed class WebAiiTestTip : ITip
    {
        #region Constructors
        
        /// <summary>
        /// Both constructors leave the instance without state and the ITmi argument is not stored,
        /// so members work only from their parameters and the shared singletons.
        /// </summary>
        public WebAiiTestTip(ITmi tmi)
        {
        }

        public WebAiiTestTip()
        {
        }

        /// <summary>
        /// Reports the WebAii test type this tip handles, taken from WebAiiTest.
        /// </summary>
        public TestType TestType
        {
            get
            {
                return WebAiiTest.WebAiiTestType;
            }
        }

        #endregion

        /// <summary>
        /// This is needed for MSTest Debuging
        /// </summary>
        private void SetProcId()
        {
            // Publishes the current process ID in the process environment variable WTSPROCID,
            // which child processes started after this call inherit.
            Environment.SetEnvironmentVariable("WTSPROCID", System.Diagnostics.Process.GetCurrentProcess().Id.ToString());
        }

        /// <summary>
        /// A null projectData marks a load of the project file itself and a non-null one a test
        /// inside a Visual Studio project; the result is a list of zero or one ITestElement, or an
        /// exception when edition, license, file or project state rules the load out.
        /// </summary>
        public ICollection Load(string location, ProjectData projectData, IWarningHandler warningHandler)
        {
            if (projectData == null) //this is the project file
            {                
                // With no orchestrator yet, or one already on the execution SKU, the project file
                // takes the MSTest path and the rest of the method is skipped; since MSTestSetup
                // installs an execution-SKU orchestrator, later project-file loads stay on this
                // path.
                if (Orchestrator.Current == null ||
                    Orchestrator.Current.SKU == ArtOfTest.Common.Design.DesignSKU.ExecutionTestStudio
                   )
                {
                    try
                    {
                        MSTestExecution();
                        SetProcId();
                    }
                    catch (Exception)
                    {
                        throw new InvalidTestObjectException("Test Studio License could not be validated.  Please obtain a valid activation code from http://www.testvendor.example");
                    }
                    // MSTestSetup receives the null projectData here, so the test it builds
                    // carries none.
                    return MSTestSetup(location, projectData);
                }
            }
            // Every other load must pass the editing check: NormalExecution throws a bare
            // InvalidOperationException for a non-developer edition, which the catch turns into
            // the execution-edition message, a TimeoutException keeps its own message, and any
            // other failure becomes the generic license message.
            try
            {
                NormalExecution();
                SetProcId();
            }
            catch(Exception e)
            {
                // A XAML parse failure during the check is reported as an incompatible add-in
                // version rather than a license problem.
                if (e is System.Windows.Markup.XamlParseException)
                {
                    throw new InvalidOperationException("You have incompatible JustCode version to use Test Studio please upgrade the products and restart VisualStudio");
                }
                if (e is InvalidOperationException)
                {
                    throw new InvalidOperationException("Execution Test Edition cannot open WebAii tests for editing please use ArtOfTest.Runner or MSTest for test execution");
                }
                if (e is TimeoutException)
                {
                    throw new InvalidTestObjectException(e.Message);
                }
                throw new InvalidTestObjectException("Test Studio license could not be validated.  Please obtain a valid activation code from http://www.testvendor.example");                
            }            

            // The package project is opened lazily on the first non-MSTest load, because the
            // branch for tests inside a project dereferences VsProject.
            if(WebAiiVSIP.Instance.VsProject == null)
                WebAiiVSIP.Instance.OpenProject();

            if (projectData == null) 
            {
                // Reloading re-reads the test from disk and swaps the fresh Test into its wrapper
                // in WebAiiTests; CurrentTipTest is cleared afterwards so a later CreateNewTest
                // for the same path is not taken for a call already in progress.
                bool testReloaded = ReloadTestForTip(location);

                WebAiiVSIP.Instance.CurrentTipTest = string.Empty;
                if (testReloaded)
                {
                    // Looks the wrapper up again by location, which ReloadTestForTip already
                    // matched case-insensitively.
                    return GetLoadedTest(location);
                }
                else
                {
                    return new List<ITestElement>();
                }
            }
            else 
            {
                // CreateOrLoadProject binds the package project to this projectData and location
                // before the test is looked up; if the project stays unloaded or no orchestrator
                // exists, the load fails with InvalidTestObjectException.
                WebAiiVSIP.Instance.VsProject.CreateOrLoadProject(projectData, location);
                if (Orchestrator.Current != null && 
                    projectData != null && 
                    WebAiiVSIP.Instance.VsProject.IsLoaded)
                {
                    // A test already known to the package is returned as is, so repeated loads of
                    // one path share one element; otherwise a new one is built from the path with
                    // its on-disk file-name casing.
                    if (WebAiiVSIP.Instance.IsTestLoaded(location))
                    {
                        return new List<ITestElement>{WebAiiVSIP.Instance.GetTest(location)};

                    }

                        return CreateNewTest(GetRealFilePath(location), projectData);
                    
                }
                else
                {
                    throw new InvalidTestObjectException();
                }
            }
        }

        /// <summary>
        /// Re-Creates a new test case and stores it in the currently loaded test.
        /// </summary>
        bool ReloadTestForTip(string location)
        {
            string fullPathToTest;
            LoadTestResult lrt;
            // Returns true only when the reload reports Success and a wrapper with that storage
            // path exists; the reloaded Test then replaces the first such wrapper's TestCase in
            // place, so the wrapper object itself stays the same.
            Test testReloaded = ReloadTest(location, out fullPathToTest, out lrt);

            if (lrt == LoadTestResult.Success) 
            {
                List<ITestElement> loadedTests = (List<ITestElement>)GetLoadedTest(fullPathToTest);
                if (loadedTests.Count > 0)
                {
                    ((WebAiiTest)loadedTests[0]).TestCase = testReloaded;
                    return true;
                }                
            }
            return false;
        }

        /// <summary>
        /// This method removes the current test form the project and
        /// Recreates a new instance of it in the current project
        /// </summary>
        internal static Test ReloadTest(string location, out string fullPathToTest, out LoadTestResult loadResult)
        {
            // Get the test project
            Project proj = Project.GetProjectFromTestPath(location);

            // Locate the test item with the same location as we have
            int testIdx = -1;
            // fullPathToTest is overwritten for every test examined, so when none matches it holds
            // the last test's path, or stays empty if the project has no tests.
            fullPathToTest = string.Empty;
            foreach (Test test in proj.Tests)
            {
                fullPathToTest = test.GetFullPath(proj);
                if (location.Equals(fullPathToTest, StringComparison.OrdinalIgnoreCase))
                {
                    testIdx = proj.Tests.IndexOf(test);
                    break;
                }
            }

            // FileNotFound stands unless a matching test is found; on a match GetTestFromPath
            // overwrites it with its own result.
            loadResult = LoadTestResult.FileNotFound;
            Test newTestReference = null;
            if (testIdx >= 0 && testIdx < proj.Tests.Count)
            {
                // Get the item
                Test oldTestReference = proj.Tests[testIdx];
                // The old entry is removed before GetTestFromPath runs with its last argument
                // true; if that returns null the old Test is added back at the end of the list,
                // not at its former index, and returned instead.
                proj.Tests.RemoveAt(testIdx);
                //now re-load the test
                newTestReference = proj.GetTestFromPath(fullPathToTest, out loadResult, true);
                if (newTestReference == null) // add the old test back
                {
                    proj.Tests.Add(oldTestReference);
                    newTestReference = oldTestReference;                    
                }
            }
            return newTestReference;
        }

        /// <summary>
        /// Builds, validates and registers one WebAiiTest for an existing file and returns it in a
        /// one-item list; a missing file throws ErrorReadingStorageException with the path as
        /// message.
        /// </summary>
        static ICollection CreateNewTest(string location, ProjectData projectData)
        {
            if (File.Exists(location))
            {
                // CurrentTipTest holds the path while a creation is in progress (set below,
                // cleared in finally), so a call for the same path, compared case-insensitively,
                // in that window gets an empty list instead of a second element.
                if (WebAiiVSIP.Instance.CurrentTipTest != null && WebAiiVSIP.Instance.CurrentTipTest.Equals(location, StringComparison.OrdinalIgnoreCase))
                {
                    return new List<ITestElement>();
                }

                WebAiiVSIP.Instance.CurrentTipTest = location;
                try
                {
                    WebAiiTest webAiiTest = new WebAiiTest(location);
                    
                    // A test that parsed with errors is rejected before any project wiring, and
                    // the finally block still clears CurrentTipTest.
                    if (webAiiTest.TestCase.InError)
                    {
                        throw new ErrorReadingStorageException("File '" + location + "' is corrupted");
                    }
                    webAiiTest.ProjectData = projectData;
                    webAiiTest.Storage = location;
                    // LastModified and the checksum are taken from the file as it is now, before
                    // FixDependencies can prompt the user or regenerate resources.
                    webAiiTest.LastModified = File.GetLastWriteTime(location);
                    webAiiTest.UpdateChecksum();
                    // FixDependencies may show dialogs and throws ErrorReadingStorageException
                    // when the user cancels, in which case the test is never registered.
                    FixDependencies(webAiiTest);
                    // Contains uses WebAiiTest's Equals, so the shared list does not get a second
                    // entry equal to one it already holds.
                    if (!WebAiiVSIP.Instance.WebAiiTests.Contains(webAiiTest))
                    {
                        WebAiiVSIP.Instance.WebAiiTests.Add(webAiiTest);
                    }

                    return new List<ITestElement>{webAiiTest};
                }
                finally
                {
                    WebAiiVSIP.Instance.CurrentTipTest = string.Empty;
                }
            }
            else
            {
                throw new ErrorReadingStorageException(location);
            }
        }

        /// <summary>
        /// Lists the directory with the file name as search pattern to get the name as stored on
        /// disk, so a request for login.tstest returns the same directory with Login.tstest when
        /// that is the stored name; any failure, including no match making [0] throw, returns the
        /// path unchanged.
        /// </summary>
        private static string GetRealFilePath(string location)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(location);
                return fileInfo.Directory.GetFileSystemInfos(fileInfo.Name)[0].FullName;
            }
            catch { return location; }
        }

        // make sure the resource file is linked to the project.tstest file
        private static void FixDependencies(WebAiiTest test)
        {
            // The DTE automation object gives access to the open solution, where the test file's
            // project item is found by its full path.
            DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
            string fullPathToTest = test.TestCase.GetFullPath((Project)test.TestCase.Project);

            ProjectItem item = dte.Solution.FindProjectItem(fullPathToTest);
            // Without a project item there is nothing to nest files under, so the method returns
            // before checking the resource file.
            if (item == null) //should never happen. The project must have the item
            {
                return;
            }            

            // Handle the case when the .tstest.resx is missing.
            string resxFileFullPath = Project.GetFullPath(test.TestCase.ResourceFilePath, test.TestCase);
            if (!File.Exists(resxFileFullPath)) 
            {
                string msg = string.Format("Resource file for test '{0}' is missing.  Locate the file?", test.Name);
                DialogResult res = MessageBoxes.ShowWarningDialog(msg, MessageBoxButtons.YesNoCancel);
                // Yes lets the user pick a .resx to copy to the expected path, No offers to
                // regenerate it, and Cancel, also reached by goto when the browse or regeneration
                // is declined, throws and aborts the load.
                switch (res)
                {
                    case DialogResult.Yes: // Let the user browse for the file.
                        OpenFileDialog dlg = new OpenFileDialog();
                        dlg.Filter = "Resource files (*.resx)|*.resx";
                        dlg.InitialDirectory = Path.GetDirectoryName(fullPathToTest);
                        // Any result but OK from the browse dialog, including closing it, counts
                        // as cancel.
                        if (dlg.ShowDialog() != DialogResult.OK)
                            goto case DialogResult.Cancel; // throw an exception, if no file is selected.
                        else
                            File.Copy(dlg.FileName, resxFileFullPath);
                        break;

                    case DialogResult.No: // Offer to re-generate the resource file.
                        if (MessageBoxes.ShowWarningDialog("Would you like to generate a new resource file for the test? Selecting 'Yes' will discard previously captured DOM states (if any) and storyboard images.", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            test.TestCase.Resources.SaveResources(false);
                        else
                            goto case DialogResult.Cancel;
                        break;
                    case DialogResult.Cancel:
                        throw new ErrorReadingStorageException("Resource file missing; test load cancelled");
                }
            }

            // The resource file is nested under the test's project item unless it is already a
            // child; FileIsSubprojectOf also resets an existing .resx child's Build Action to
            // None.
            if (!FileIsSubprojectOf(resxFileFullPath, item))
            {
                item.ProjectItems.AddFromFile(resxFileFullPath);
            }

            // It is needed in the case where tests do not get auto opened in the studio. If these are left open (when test studio is closed and re-opened), the resx file is opened.
            if (test.TestCase.HasCodeBehind)
                FixCodeBehindDependency(test.TestCase);

            // Runs on every call that gets this far, whether or not anything else changed.
            item.Properties.Item("CopyToOutputDirectory").Value = 0; //dont copy to output dir
        }

        /// <summary>
        /// Nests the code-behind file, named as the test's full path plus .cs or .vb (Login.tstest
        /// gives Login.tstest.cs in a C# project), under the test's project item; nothing happens
        /// when that file is missing or already a child.
        /// </summary>
        internal static void FixCodeBehindDependency(Test test)
        {
            DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
            ProjectItem item = dte.Solution.FindProjectItem(
                    Project.GetFullPath(test.Path, test));
            string codeBehindFile = Project.GetFullPath(test.Path, test) + GetCodeFileExtension(test) ;
            if (File.Exists(codeBehindFile))
            {
                // Check if code file exists, see if it is a subset of the resx file (they were originally nested, but we decided to flatten them)
                if (!FileIsSubprojectOf(codeBehindFile, item))
                {
                    item.ProjectItems.AddFromFile(codeBehindFile);
                }
            }

        }

        /// <summary>
        /// Only a C# project language yields .cs; every other language falls back to .vb.
        /// </summary>
        internal static string GetCodeFileExtension(Test test)
        {
            if (test.Project.ProjectLanguage == CodeGenerationLanguage.CSharp)
            {
                return ".cs";
            }
            return ".vb";
        }

        /// <summary>
        /// Scans the item's direct children and every file name each holds, comparing
        /// case-insensitively, and returns true at the first match; grandchildren are not searched.
        /// </summary>
        private static bool FileIsSubprojectOf(string filePath, ProjectItem item)
        {
            bool found = false;
            foreach (ProjectItem subItem in item.ProjectItems)
            {
                for (short i = 0; i < subItem.FileCount; ++i)
                {
                    if (filePath.Equals(subItem.get_FileNames(i), StringComparison.OrdinalIgnoreCase))
                    {
                        // For a matching .resx whose Build Action is not 0 (None), the action is
                        // set to None with project code generation switched off around the change;
                        // any exception from the property is swallowed and the file still counts
                        // as found.
                        try // Corrupt files have no "Build Action"
                        {if(filePath.EndsWith(".resx") && (int)subItem.Properties.Item("BuildAction").Value != 0){ 
                            Orchestrator.Current.Project.DisableProjectCodeGen = true; 
                            subItem.Properties.Item("BuildAction").Value = 0; // None
                        Orchestrator.Current.Project.DisableProjectCodeGen = false;}}
                        catch { }
                        found = true;
                        goto end;
                    }
                }
            }
            end: return found;
        }

        /// <summary>
        /// Wraps the first registered test whose Storage matches case-insensitively in a one-item
        /// list, or returns an empty list; callers cast the result to List&lt;ITestElement&gt;.
        /// </summary>
        private static ICollection GetLoadedTest(string location)
        {
            foreach (ITestElement element in WebAiiVSIP.Instance.WebAiiTests)
            {
                if (element.Storage.Equals(location, StringComparison.OrdinalIgnoreCase))
                {
                    return new List<ITestElement>(){element}; 
                }
            }
            return new List<ITestElement>();
        }

        /// <summary>
        /// We setup the Test SKU
        /// </summary>
        private static ICollection MSTestSetup(string location, ProjectData projectData)
        {
            // A new execution-SKU orchestrator replaces any existing one as the global
            // Orchestrator.Current.
            Orchestrator orc = new Orchestrator { SKU = DesignSKU.ExecutionTestStudio };
            Orchestrator.Current = orc;

            List<ITestElement> tests = new List<ITestElement>();

            if (File.Exists(location))
            {
                // The MSTest test gets no checksum, dependency fixing or registration in
                // WebAiiTests, unlike CreateNewTest, and is flagged with IsMSTest.
                WebAiiTest webAiiTest = new WebAiiTest(location);
                webAiiTest.ProjectData = projectData;
                webAiiTest.Storage = location;
                webAiiTest.IsMSTest = true;
                tests.Add(webAiiTest);
            }
            else
            {
                throw new ErrorReadingStorageException(location);
            }

            return tests;
        }

        public void Save(ITestElement[] tests, string location, ProjectData projectData)
        {
            //Nothing to do hear. Cannot be called when we open a project.
            //WebAiiProject.Save() handles everything
        }

        /// <summary>
        /// Throws EqtDataException unless the wire message is a TestResult; with no in-memory
        /// result it builds a new one for this machine, copying only the outcome, otherwise it
        /// returns the wire result and drops the in-memory one.
        /// </summary>
        public TestResult MergeResults(TestResult inMemory, TestResultMessage fromTheWire)
        {
            // from to the wire will always be a TestResult
            TestResult tr = fromTheWire as TestResult;
            if (tr == null || fromTheWire == null)
            {
                throw new EqtDataException("MereResults");
            }
            if (inMemory == null)
            {
                // tr.Test must be a WebAiiTest, or the cast throws InvalidCastException.
                return new TestResult(Environment.MachineName, fromTheWire.Id.RunId, (WebAiiTest)tr.Test)
                {
                    Outcome = tr.Outcome
                };
            }
            else
            {
                return (fromTheWire != null) ? tr : inMemory;
            }
        }

        public void Unload(string location, IWarningHandler warningHandler)
        {
            // We should NOT unload the test.  This is because the 
            // test is being currently used and we don't need to worry about its project state anymore.
        }

        public void Reset()
        {
            // Right now, there is nothing to do hear.
        }

        public void BeforeRemoveTestRun(Guid runId)
        {
            //Do nothing
        }

        public void Dispose()
        {
        }

        internal void MSTestExecution()
        {
        }

        /// <summary>
        /// Checks that the running edition may edit tests, then validates the license for the
        /// product code set below; a failed validation throws InvalidTestObjectException, with the
        /// manager's error message appended when it has one.
        /// </summary>
        internal void NormalExecution()
        {
            //Only the developer edition may open tests for editing
            if (!EditionTracker.IsDevEdition)
            {
                throw new InvalidOperationException();
            }
            LicenseManager licenseManager = new LicenseManager();
            licenseManager.SetPrdCode("TESTSTUDIOEXPRESS");
            if (!licenseManager.ValidateLicense())
            {
                if (string.IsNullOrEmpty(licenseManager.ErrorMessage))
                {
                    throw new InvalidTestObjectException("Test Studio license could not be validated.  Please obtain a valid activation code from http://www.testvendor.example");
                }
                else
                {
                    throw new InvalidTestObjectException("Test Studio license could not be validated.  Please obtain a valid activation code from http://www.testvendor.example" + licenseManager.ErrorMessage);

                }
            }
        }
    }
}
