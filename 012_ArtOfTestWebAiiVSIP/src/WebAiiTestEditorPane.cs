using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using EnvDTE;
using EnvDTE80;
using Microsoft.Build.BuildEngine;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TestTools.Common;
using Microsoft.VisualStudio.TestTools.Vsip;
using MessageBox=System.Windows.Forms.MessageBox;
using SelectionContainer=Microsoft.VisualStudio.Shell.SelectionContainer;
using Project=ArtOfTest.WebAii.Design.ProjectModel.Project;
using ArtOfTest.Common;

using System.Collections;
using ArtOfTest.WebAiiVSIP.ProjectModel;
using ArtOfTest.WebAii.Design;


namespace ArtOfTest.WebAiiVSIP
{
    using System.Diagnostics;
    using System.Runtime.InteropServices.Expando;


	/// <summary>
	/// Document data and view for a single .tstest file. The dirty flag is set by test property
	/// changes and TestChanged events, and cleared only by InitNew, SaveDocData and
	/// SetDocDataDirty.
	/// </summary>
	internal class WebAiiTestEditorPane : WindowPane, ITuipEditorTestPropertyChange, IVsPersistDocData2, IVsPersistDocData, IPersistFileFormat, IPersist, IVsDocDataFileChangeControl, 
        IVsFileChangeEvents
	{

        #region WebAiiTestEditorPane
        private WebAiiTestEditorControl _editorUI;
        private Guid _editorGuid;
        private ITestManagement _tmi;
        private string _testName;
        private bool _abortedLoad;
        private bool _isDirty;
        private int _isReadOnly;



        // Flag to tell this instance if the project is loading
        private static bool _loadingProject;
        /// <summary>
        /// Static, so it is shared by every open pane. When set, the next EnsureTipIsCalled runs
        /// the import prompt once and then clears it.
        /// </summary>
        private static bool _forceImportCheck;

        public WebAiiTestEditorPane(Guid factoryGuid, WebAiiTestEditorControl editorControl, System.IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            _editorUI = editorControl;
            _editorGuid = factoryGuid;
            // This can be null if the test management service is not available. EnsureTipIsCalled
            // and AddOrUpdateTestInTmi use it without a check.
            _tmi = Package.GetGlobalService(typeof(STestManagement)) as ITestManagement;

        }

        #region Properties

        public static bool LoadingProject
        {
            get { return _loadingProject; }
            set { _loadingProject = value; }
        }

        public static bool ForceImportCheck
        {
            get { return _forceImportCheck; }
            set { _forceImportCheck = value; }
        }

        #endregion

        #region Overrides

        public override System.Windows.Forms.IWin32Window Window
        {
            get { return _editorUI; }
        }

        #endregion

        #region ITuipEditorTestPropertyChange

        public void ChangeCustomTestProperty(ITestElement testWithNewProperty, string customProperty)
        {
            _isDirty = true;
        }


        public void ChangeTestProperty(ITestElement testWithNewProperty, PropertyDescriptor propertyDescriptor)
        {
            _isDirty = true;
        }
        #endregion

        #region IVsPersistDocData2
        public int IgnoreFileChanges(int fIgnore)
        {
            return VSConstants.S_OK;
        }

        #region IVsFileChangeEvents

        public int DirectoryChanged(string pszDirectory)
        {
            return VSConstants.S_OK;
        }

        public int FilesChanged(uint cChanges, string[] rgpszFile, uint[] rggrfChange)
        {
            return VSConstants.S_OK;
        }

        #endregion

        #endregion

        #region IPersistFileFormat
        public int GetClassID(out Guid pClassID)
        {
            pClassID = _editorGuid;
            return VSConstants.S_OK;
        }

        public int GetCurFile(out string ppszFilename, out uint pnFormatIndex)
        {
            ppszFilename = _testName;
            pnFormatIndex = 0;
            return VSConstants.S_OK;
        }

        public int GetFormatList(out string ppszFormatList)
        {
            var separator = '\n';
            // With separator '\n' and test name "A", this gives "A (*.tstest)\n*.tstest\n\n". The
            // filter pairs are newline-separated and the list ends with a blank entry.
            ppszFormatList = string.Format("{0} (*{1}){2}*{1}{2}{2}", _testName, FileExtension, separator);
            return VSConstants.S_OK;
        }

        public int InitNew(uint nFormatIndex)
        {
            _isDirty = false;
            return VSConstants.S_OK;
        }

        public int IsDirty(out int pfIsDirty)
        {
            // -1 is the COM TRUE value (all bits set) for "dirty", and 0 is clean.
            pfIsDirty = _isDirty ? -1 : 0;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// This runs when a single test is opened and also while a project loads. It is reached
        /// through LoadDocData with grfMode and fReadOnly both set to 0.
        /// </summary>
        public int Load(string pszFilename, uint grfMode, int fReadOnly)
        {
            // This method will get called by both loading a test and project

            // Ensure that the TIP has been called to let VS know about the test
            EnsureTipIsCalled();

            // If this returns true than an import was missing and the project will
            // reload and thus reopen this file openned, so bail
            if (PrepareForProjectOpen(pszFilename))
            {
                // The project is being unloaded and reloaded, and that reopens this file. This
                // instance does no more loading.
                return VSConstants.S_OK;
            }

            // Retrieve the specified .tstest and load it into our editor control
            var test = (WebAiiTest)WebAiiVSIP.Instance.GetTest(pszFilename);
            if (test != null)
            {
                // Make the test's project the selected one
                var proj = test.TestCase.Project as Project;

                if (Project.SelectedProject != proj)
                {
                    // The test's project becomes the orchestrator's open project.
                    Orchestrator.Current.Project = proj;
                }

                // load the test from the project to stay consistent
                _editorUI.LoadTest(test);

                // This first holds the test's display name, but it is replaced with the full path
                // once OpenTest has run. GetCurFile and the file listener depend on the
                // path.
                _testName = _editorUI.EditingTest.Name;
                _editorUI.EditingTest.TestCase.TestChanged += TestCase_TestChanged;
                _editorUI.EditingTest.TestCase.AutomationStepSelected += TestCase_AutomationStepSelected;
                _editorUI.EditingTest.TestCase.IsUILoaded = true;

                // Call a method on the project to register this test as being opened
                Project.OpenTest(test.TestCase);

                _testName = pszFilename;

                // Add or Update the ITestElement in the .tests file to make it avialble to TestManagement
                AddOrUpdateTestInTmi();

                // listen for file changes.  Calling this after LoadTest saves a bit of overhead as we would just be adding
                // and remvoing when saying test would change after loading
                AttachFileListener();
            }
            else
            {
                // Close checks this flag and skips teardown, because the events were never hooked
                // and EditingTest may not exist.
                _abortedLoad = true;
                throw new Exception("Unable to find test : " + pszFilename);
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Prepares the program for opening the project.
        /// This is to correct two things:
        /// 		1) If an import is missing, we need to reload the project to force the IDE to reload the implicit project file to
        /// 			add the target to auto resolve unknown implicit references (should force.tips to load)
        /// 		2) If any Project.Elements files are detected we need to alert the user to what we are about to change
        /// 			and remove then prior to opening the project	(prevents implicit loading of the code)
        /// </summary>
        private bool PrepareForProjectOpen(string pszFileName)
        {
            try
            {
                // The project file is read here as an MSBuild project. The copy VS has open is not
                // touched.
                var msbuildproject = new Microsoft.Build.BuildEngine.Project(new Microsoft.Build.BuildEngine.Engine());
                var proj = ArtOfTest.WebAii.Design.ProjectModel.Project.GetProjectFromTestPath(pszFileName);

                TraceInfo.TestStudio.WriteLine("RemoveElementsAndAddTarget: Loading Project File");
                msbuildproject.Load(proj.ProjectFileFullPath);

                bool needsImport = true;

                foreach (Import i in msbuildproject.Imports)
                {
                    // The match is a substring match on the import path, so any import whose path
                    // contains the targets file name counts as present.
                    if (i.ProjectPath.Contains("Telerik.WebUITestStudio.targets"))
                    {
                        needsImport = false;
                        break;
                    }
                }

                bool foundProjectElementsCB = false;
                bool foundProjectElementsFile = false;

                Predicate<BuildItem> codeBehindPredicate = delegate(BuildItem item)
                {
                    return item.Name == "Compile" && (item.Include == "Project.cs" || item.Include == "Project.vb");
                };

                Predicate<BuildItem> projectElementsPredicate = delegate(BuildItem item)
                {
                    return item.Name == "None" && item.Include == "Project.Elements";
                };

                foreach (BuildItem item in msbuildproject.EvaluatedItems)
                {
                    if (foundProjectElementsCB && foundProjectElementsFile)
                    {
                        break;
                    }

                    if (codeBehindPredicate(item))
                    {
                        foundProjectElementsCB = true;
                    }
                    else if (projectElementsPredicate(item))
                    {
                        foundProjectElementsFile = true;
                    }
                }

                // The code-behind is treated as legacy only when the Project.Elements file is also
                // present. On its own, a Project.cs or Project.vb is left alone.
                foundProjectElementsCB &= foundProjectElementsFile;

                // Any of these conditions triggers the full save, unload, edit, reload cycle. In
                // that case the method returns true, and the caller returns at once.
                if (needsImport || foundProjectElementsCB || foundProjectElementsFile)
                {
                    // 1) Close and Re-open project to reimport

                    TraceInfo.TestStudio.WriteLine("RemoveElementsAndAddTarget: Selecting Project");

                    DTE dte = (DTE) Package.GetGlobalService(typeof (DTE));

                    var solutionName = dte.Solution.Properties.Item("Name").Value.ToString();

                    var solutionExplorer = (UIHierarchy) dte.Windows.Item(EnvDTE.Constants.vsext_wk_SProjectWindow).Object;
                    // Project.UnloadProject works on the Solution Explorer selection, so the
                    // project node must be selected first.
                    solutionExplorer.GetItem(Path.Combine(solutionName, proj.Name)).Select(vsUISelectionType.vsUISelectionTypeSelect);

                    TraceInfo.TestStudio.WriteLine("RemoveElementsAndAddTarget: Saving Solution");
                    // Open documents are saved before unloading, so that edits are not lost when
                    // the project closes.
                    dte.ExecuteCommand("File.SaveAll", string.Empty);

                    // This stops the package's own unload handling from reacting to this planned
                    // unload. The finally block always turns it back on.
                    WebAiiVSIP.Instance.VsProject.DisableProjectUnload = true;

                    // If the unload closes this pane partway through, Close sees this flag and
                    // skips teardown for the editor that is only half loaded.
                    _abortedLoad = true;

                    try
                    {
                        TraceInfo.TestStudio.WriteLine("RemoveElementsAndAddTarget: Unloading Project");
                        dte.ExecuteCommand("Project.UnloadProject", string.Empty);
                    }
                    catch (System.Runtime.InteropServices.COMException)
                    {
                        // user probably cancelled.  Bail 
                        return false;
                    }
                    finally
                    {
                        WebAiiVSIP.Instance.VsProject.DisableProjectUnload = false;
                        _abortedLoad = false;
                    }

                    TraceInfo.TestStudio.WriteLine("RemoveElementsAndAddTarget: Re-Loading Project File");
                    // The file is read again after unloading, so any changes VS wrote during
                    // File.SaveAll are included before editing.
                    msbuildproject.Load(proj.ProjectFileFullPath);

                    // 2) Add Target

                    if (needsImport)
                    {
                        TraceInfo.TestStudio.WriteLine("RemoveElementsAndAddTarget: Adding Target");
                        msbuildproject.Imports.AddNewImport(@"$(MSBuildExtensionsPath)\Telerik\WebUITestStudio\Telerik.WebUITestStudio.targets", null);
                    }

                    // 3) Remove project.elements

                    bool promptAndCheckout = foundProjectElementsCB || foundProjectElementsFile;

                    if (promptAndCheckout)
                    {
                        BuildItemGroup buildItems = msbuildproject.EvaluatedItems;
                        // At most one item of each kind is removed. Once both flags are cleared,
                        // the loop ends.
                        foreach (BuildItem item in buildItems)
                        {
                            if (!foundProjectElementsCB && !foundProjectElementsFile)
                            {
                                break;
                            }

                            if (foundProjectElementsCB && codeBehindPredicate(item))
                            {
                                TraceInfo.TestStudio.WriteLine("RemoveElementsAndAddTarget: Removing Project.Elements Code Behind");

                                msbuildproject.RemoveItem(item);
                                foundProjectElementsCB = false;
                            }
                            else if (foundProjectElementsFile && projectElementsPredicate(item))
                            {
                                TraceInfo.TestStudio.WriteLine("RemoveElementsAndAddTarget: Removing Project.Elements");
                                
                                msbuildproject.RemoveItem(item);
                                foundProjectElementsFile = false;
                            }
                        }
                    }

                    List<string> fileNamesToCheckout = new List<string> { proj.ProjectFileFullPath };

                    // The user is asked to make the project file writable, for example by checking
                    // it out. If they decline, the import and removals stay in memory only and are
                    // not saved.
                    if (WebAiiVSIP.Instance.VsProject.NotifySave(fileNamesToCheckout))
                    {
                        msbuildproject.Save(proj.ProjectFileFullPath);
                    }
                    else
                    {
                        // The user cancelled the save. User can always edit the file in XML mode and remove the
                        // Project.Elements themselves then reload project
                        TraceInfo.TestStudio.WriteLine("Project File: Unable to write import task or remove Project Elements");
                    }

                    TraceInfo.TestStudio.WriteLine("RemoveElementsAndAddTarget: Re-Loading Project");
                    // Reloading makes VS pick up the new import. This happens even when the save
                    // was declined.
                    dte.ExecuteCommand("Project.ReloadProject", string.Empty);
                    
                    // VS does not reliably reopen the file after the reload, so re-open it here.
                    dte.ItemOperations.OpenFile(pszFileName, EnvDTE.Constants.vsViewKindPrimary);

                    if (promptAndCheckout)
                    {
                        MessageBox.Show("Legacy Project Elements files have been removed from this project. However, the files may still be in Source Control or on a local disk.");
                    }

                    return true;
                }
            }
            catch
            {
                TraceInfo.TestStudio.WriteLine("Project File: Unable to write import task or remove Project Elements");
            }

            return false;
        }

        private void TestCase_AutomationStepSelected(object sender, ArtOfTest.WebAii.Design.EventArguments.AutomationStepSelectedEventArgs e)
        {
            TrackSelection(e.SelectedStep.AutomationStep.AutoStep);
        }

        private void TestCase_TestChanged(object sender, EventArgs e)
        {
            _isDirty = true;
        }

        public int Save(string pszFilename, int fRemember, uint nFormatIndex)
        {
            return VSConstants.S_OK;
        }

        public int SaveCompleted(string pszFilename)
        {
            return VSConstants.S_OK;
        }

        public int Close()
        {
            // After an aborted load there is nothing hooked up to undo. The editor control is also
            // left undisposed.
            if (!_abortedLoad)
            {
                _suspendFileListener = true;
                DetachFileListener();

                // Unsaved edits are thrown away by reading the test back from disk. This keeps the
                // shared in-memory test in the project model matching the file.
                if (_isDirty)
                    _editorUI.EditingTest.ReloadFromDisk();

                Project.FireTestClosed(new ArtOfTest.WebAii.Design.EventArguments.TestEventArg(_editorUI.EditingTest.TestCase));

                _editorUI.EditingTest.TestCase.TestChanged -= TestCase_TestChanged;
                _editorUI.EditingTest.TestCase.AutomationStepSelected -= TestCase_AutomationStepSelected;
                _editorUI.EditingTest.TestCase.IsUILoaded = false;

                // After this the pane has no control. Any later call that uses _editorUI would
                // fail.
                _editorUI.Dispose();
                _editorUI = null;
            }
            return VSConstants.S_OK;
        }

        #endregion

        #region IPersistDocData2

        public int GetGuidEditorType(out Guid pClassID)
        {
            pClassID = _editorGuid;
            return VSConstants.S_OK;
        }

        public int IsDocDataDirty(out int pfDirty)
        {
            return IsDirty(out pfDirty);
        }

        public int IsDocDataReloadable(out int pfReloadable)
        {
            pfReloadable = 1;
            return VSConstants.S_OK;
        }

        public int LoadDocData(string pszMkDocument)
        {
            return Load(pszMkDocument, 0, 0);
        }

        public int OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
        {
            _docCookie = docCookie;
            _vsItem = pHierNew;
            _itemId = itemidNew;
            return VSConstants.S_OK;
        }

        public int ReloadDocData(uint grfFlags)
        {
            // This reads the file again after it changes on disk. OpenTest then makes it
            // the designer's active test again (TestSelected), so its views bind the new copy.
            _editorUI.Reload();
            // call the project to capture objects and datasources for mapping
            Project.OpenTest(_editorUI.EditingTest.TestCase);
            return VSConstants.S_OK;
        }

        public int RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
        {
            if (pHierNew != null)
            {
                _vsItem = pHierNew;
            }

            if (itemidNew != VSConstants.VSITEMID_NIL)
            {
                _itemId = itemidNew;
            }

            if (pszMkDocumentNew != null && pszMkDocumentNew.Length > 0)
            {
                _testName = pszMkDocumentNew;

                if (_editorUI.EditingTest != null)
                {
                    var test = _editorUI.EditingTest;
                    // Storage follows the new moniker, so later saves write to the renamed path.
                    test.Storage = _testName;
                }
            }

            return VSConstants.S_OK;
        }

        public int SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
        {
            pfSaveCanceled = 0; // don't cancel, we care.
            pbstrMkDocumentNew = _testName;

            // supress file change notifications
            _suspendFileListener = true;

            switch (dwSave)
            {
                case VSSAVEFLAGS.VSSAVE_Save:
                case VSSAVEFLAGS.VSSAVE_SaveAs:
                case VSSAVEFLAGS.VSSAVE_SaveCopyAs:
                case VSSAVEFLAGS.VSSAVE_SilentSave:

                    // QuerySave may turn down the save, for example when the user cancels a
                    // checkout. Even then, the dirty flag below is still cleared.
                    if (Project.NotifySave(new List<string> { _editorUI.EditingTest.Storage }))
                    {
                        _editorUI.EditingTest.PrepareSave();

                        Project.FireTestSaved(new ArtOfTest.WebAii.Design.EventArguments.TestEventArg(_editorUI.EditingTest.TestCase));
                    }

                    break;

                default:
                    break;
            }

            _suspendFileListener = false;

            _isDirty = false;
            return VSConstants.S_OK;
        }

        public int SetUntitledDocPath(string pszDocDataPath)
        {
            InitNew(0);
            return VSConstants.S_OK;
        }
        #endregion

        #region IVsPersistDocData

        public int IsDocDataReadOnly(out int pfReadOnly)
        {
            pfReadOnly = _isReadOnly;
            return VSConstants.S_OK;
        }

        public int SetDocDataDirty(int fDirty)
        {
            _isDirty = (fDirty != 0);
            return VSConstants.S_OK;
        }

        public int SetDocDataReadOnly(int fReadOnly)
        {
            _isReadOnly = fReadOnly;
            return VSConstants.S_OK;
        }

        #endregion

        #region Private Misc Methods

        private VSProject Project
        {
            get { return WebAiiVSIP.Instance.VsProject; }
        }

        private void EnsureTipIsCalled()
        {
            // Ensure that the projects have been loaded and TIP so the project manager contains at least one vstt test
            // if not make the call
            // This is required since test may be opened from the tmi, in which case TIP is not called previously
            _loadingProject = true;
            // Project being null means no project has been processed yet. This happens when a test
            // is opened from the test list before any test discovery has run.
            if (Project == null)
            {
                // NOTE: keep this method call to reflect.tips
                _tmi.TmiInstance.GetTests();
                _forceImportCheck = true;
            }
            _loadingProject = false;

            if (Project == null)
            {
                _abortedLoad = true;
                throw new Exception("No test in project to load");
            }

            if (_forceImportCheck)
            {
                Project.PerformImportPrompt(Project.SelectedProject);
            }
            _forceImportCheck = false;
        }

        private void AddOrUpdateTestInTmi()
        {
            _tmi.TmiInstance.AddOrUpdateTests(new List<ITestElement>() { _editorUI.EditingTest });
        }

        private void AttachFileListener()
        {
            // Only one advise is allowed per pane. Any earlier cookie is released before a new one
            // is registered.
            if (_vsfileChangeCookie != 0)
                DetachFileListener();

            // Only changes to the file's timestamp and size are watched.
            FileChangeService.AdviseFileChange(_testName, (uint)(_VSFILECHANGEFLAGS.VSFILECHG_Time | _VSFILECHANGEFLAGS.VSFILECHG_Size), this, out _vsfileChangeCookie);
        }

        private void DetachFileListener()
        {
            if (_vsfileChangeCookie != 0)
                FileChangeService.UnadviseFileChange(_vsfileChangeCookie);
        }

        /// <summary>
        /// Get the File change service
        /// </summary>
        private IVsFileChangeEx FileChangeService
        {
            get
            {
                if (_fileChangeService == null)
                    _fileChangeService = Package.GetGlobalService(typeof(SVsFileChangeEx)) as IVsFileChangeEx;

                return _fileChangeService;
            }
        }

        private void TrackSelection(object select)
        {
            SelectionContainer selectionContainer = new SelectionContainer();

            ArrayList selectedObjects = new ArrayList();
            selectedObjects.Add(select);

            ArrayList selectableObjects = new ArrayList();
            selectableObjects.Add(select);

            selectionContainer.SelectableObjects = selectableObjects;
            selectionContainer.SelectedObjects = selectedObjects;

            IVsTrackSelectionEx trackSelectionEx = GetService(typeof(SVsTrackSelectionEx)) as IVsTrackSelectionEx;
            if (trackSelectionEx != null)
                trackSelectionEx.OnSelectChange(selectionContainer);
        }

        /// <summary>
        /// The file extension for this editor type.
        /// </summary>
        public string FileExtension
        {
            get { return ".tstest"; }
        }


        /// <summary>
        /// Gets the editor control being used.
        /// </summary>
        public WebAiiTestEditorControl EditControl
        {
            get { return _editorUI; }
        }


        public string TestName
        {
            get { return _testName; }
        }


        // Cookie to register this document with the RDT
        private uint _docCookie;

        private IVsHierarchy _vsItem;

        // Cookie to register a file change event
        private uint _vsfileChangeCookie;
        private uint _itemId;
        private IVsFileChangeEx _fileChangeService;

        // Flag to suspend the monitoring of the deserialization file
        private volatile bool _suspendFileListener;

        #endregion
        #endregion

    }
}
