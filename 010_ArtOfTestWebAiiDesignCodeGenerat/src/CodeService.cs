using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.DotNet.Dom;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using CodeGenerator = ArtOfTest.Common.Design.CodeGeneration.CodeGenerator;
using Language = ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage;

namespace ArtOfTest.WebAii.Design.CodeGeneration
{
    public class CodeService : ICodeService
    {
        #region Fields

        private StandaloneHost _host;
        private Dictionary<Test, TestCode> _mapToCode;
        private Dictionary<Test, DateTime> _mapToLastModified;
        private Dictionary<Project, DotNetProjectResolver> _mapToLanguageData;
        private Dictionary<Project, FileSystemWatcher> _mapToFileWatcher;
        private ICodeEditor _codeEditor;

        #endregion

        #region Public Methods

        public CodeService(StandaloneHost host)
        {
            _host = host;
            _mapToCode = new Dictionary<Test, TestCode>();
            _mapToLanguageData = new Dictionary<Project, DotNetProjectResolver>();
            _mapToFileWatcher = new Dictionary<Project, FileSystemWatcher>();
            _mapToLastModified = new Dictionary<Test, DateTime>();
            AutoFormat = true;
        }

        public ICodeEditor CodeEditor
        {
            get { return _codeEditor; }
            set { _codeEditor = value; }
        }

        public bool AutoFormat { get; set; }

        public void UnloadStepFromEditor()
        {
            _codeEditor.UnloadStep();
        }

        /// <summary>
        /// Unload all test code files
        /// </summary>
        public void UnloadProject(Project project)
        {
            // remove all editors/code behind caches
            if (_mapToLanguageData.ContainsKey(project))
            {
                // unload the test code files also
                foreach (var test in _mapToCode.Keys.Where(t => t.Project == project).ToList())
                {
                    // Each test's code cache and recorded write time are cleared first, while the
                    // resolver they were built on still exists.
                    UnloadTest(test);
                }

                foreach (var testNode in project.RootNode.Children.OfType<TestNode>())
                {
                    testNode.PropertyChanged -= new PropertyChangedEventHandler(TestPropertyChanged);                    
                }

                // The resolver is disposed and pruned before its entry is removed, so its cache is
                // let go while it is still reachable.
                _mapToLanguageData[project].Dispose();
                _mapToLanguageData[project].PruneCache();
                _mapToLanguageData.Remove(project);
            }

            // remove the filewatchers associated with the project code behind files
            if (_mapToFileWatcher.ContainsKey(project))
            {
                // The handler is detached but the watcher is not disabled; EnableRaisingEvents
                // stays as it was.
                _mapToFileWatcher[project].Changed -= new FileSystemEventHandler(CodeBehindChangedExternally);
                _mapToFileWatcher.Remove(project);
            }
        }

        /// <summary>
        /// Unload a test code file
        /// </summary>
        /// <param name="test"></param>
        public void UnloadTest(Test test)
        {
            UnloadTestHelper(test, true);
        }

        public void UnloadCodeFile(LightCodeFile lightCodeFile)
        {
            Test test = GetTest(lightCodeFile);
            if (test != null)
                UnloadTest(test);
        }

        /// <summary>
        /// Unload a test code file
        /// </summary>
        /// <param name="test">The test whose code behind file to unload</param>
        /// <param name="unloadLastModified">When true, removes the last modified time recorded for this file</param>
        private void UnloadTestHelper(Test test, bool unloadLastModified)
        {
            if (_mapToCode.ContainsKey(test))
            {
                CleanupTestCodeFileEditor(test);
                _mapToCode.Remove(test);
            }

            if (unloadLastModified && _mapToLastModified.ContainsKey(test))
            {
                _mapToLastModified.Remove(test);
            }
        }

        /// <summary>
        /// Reloads the test code file
        /// </summary>
        /// <param name="test"></param>
        public void ReloadTest(Test test)
        {
            ReloadTestHelper(test, true);
        }

        public void ReloadCodeBehind(LightCodeFile lightCodeFile)
        {
            Test test = GetTest(lightCodeFile);
            if (test != null)
                ReloadTest(test);
        }

        /// <summary>
        /// Reloads the test code file
        /// </summary>
        /// <param name="test">Test whose code behind file to reload</param>
        /// <param name="unloadLastModified">When true, the last modified False FileSystemWatcher updates won't work as the last modified time has been removed.</param>
        private void ReloadTestHelper(Test test, bool unloadLastModified)
        {
            if (test.HasCodeBehind)
            {
                // The cached TestCode is dropped and its document handler removed before a new one
                // is built, so the editor never holds handlers from two copies of the same file.
                UnloadTestHelper(test, unloadLastModified);
                if (_codeEditor != null)
                {
                    _codeEditor.InitCodeStepPanel();
                }

                // The file is parsed again from disk; coded steps are then pushed to the step list
                // only when the test has a view, because Sync drives the view's controller.
                _mapToCode[test] = LoadCodeBehindFile(test, false);

                if (test.TestView != null)
                {
                    Sync(test);
                }
            }
        }

        /// <summary>
        /// Saves the test code file.
        /// </summary>
        /// <param name="test"></param>
        public void SaveTestCodeFile(LightCodeFile lightCodeFile)
        {
            Test test = GetTest(lightCodeFile);
            if (test != null && test.HasCodeBehind && _mapToCode.ContainsKey(test))
            {
                var project = test.Project as Project;
                // Events are switched off around the editor's own write so that saving does not
                // raise the "modified outside" prompt. This assumes the project already has a
                // watcher; without one the indexer throws.
                _mapToFileWatcher[project].EnableRaisingEvents = false;
                _mapToCode[test].SaveFile();
                _mapToFileWatcher[project].EnableRaisingEvents = true;
            }
        }

        /// <summary>
        /// Adds build errors from a compilation to the code behind file.
        /// </summary>
        public void SetTestCodeFileErrors(LightCodeFile lightCodeFile, CompilerErrorCollection errors)
        {
            Test test = GetTest(lightCodeFile);
            if (test != null && test.HasCodeBehind)
            {
                try
                {
                    if (!_mapToCode.ContainsKey(test)) 
                    { 
                        _mapToCode[test] = LoadCodeBehindFile(test, false); 
                    }

                    _mapToCode[test].SetErrors(errors);
                }
                catch (Exception ex)
                {
                    TraceInfo.Error.ReportException(ex, "Unable to load code behind file.");
                }
            }
            else if (errors.Count > 0)
            {
                string ceErrors = string.Empty;
                foreach (CompilerError error in errors)
                {
                    ceErrors += error.FileName + ": Line " + error.Line + ": (" + error.ErrorNumber + ") " + error.ErrorText + Environment.NewLine;
                }

                // just pass in an empty ParsedCodeStepsCollection
                _codeEditor.DisplayCompilationErrors(new ParsedCodeStepsCollection(), ceErrors, true);
            }
        }


        public void SetProjectReference(Project project, string assemblyFullName)
        {
            try
            {
                if (!_mapToLanguageData.ContainsKey(project)) 
                { 
                    // With no resolver for the project, one is built for the host's selected
                    // project, not for the project passed in. If those differ, the indexer on the
                    // next line throws and the exception is only traced.
                    RegenerateElementsCode(null, null); 
                }
                _mapToLanguageData[project].AddExternalReference(assemblyFullName);
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, "Error loading referenced assembly");
            }
        }

        public void RemoveProjectReference(Project project, string assemblyFullName)
        {
            try
            {
                if (!_mapToLanguageData.ContainsKey(project)) 
                { 
                    // The same rule applies here: the fallback builds data for the selected
                    // project only.
                    RegenerateElementsCode(null, null); 
                }
                _mapToLanguageData[project].RemoveExternalReference(assemblyFullName);
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, "Error unloading referenced assembly");
            }
        }

        public void ShowTestCodeFile(LightCodeFile lightCodeFile, string stepId)
        {
            try
            {                 
                Test test = GetTest(lightCodeFile);
                if (test != null && test.HasCodeBehind)
                {
                    Sync(test);
                    if (stepId != null)
                    {
                        _mapToCode[test].GotoCodedStep(stepId);
                    }
                    else
                    {
                        _mapToCode[test].GotoCodedStep(string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.TestExplorer, "ActivateProjectFile", ex.ToString());
                return;
            }
        }

        public bool DisplayLanguageSelector(Project project)
        {
            LanguagePicker control = new LanguagePicker();
            ModalWindow.Show(control, null);
            if (control.Language != Language.NotSet)
            {
                project.VsProjectLanguage = control.Language.ToString();
                project.UserSettings.ProjectLanguage = project.ProjectLanguage;
                project.RegenerateElementsCode();
                return true;
            }
            return false;
        }

        public void AddCodedFunction(LightTest lightTest, LightCodeFile lightCodeFile, AutomationStep step, string functionContent,
                                     bool positionCodedStep)
        {
            Test test = GetTest(lightTest);
            if (test == null)
                return;
            LanguageManager languageMgr = new LanguageManager(test.Project as Project);
            try
            {
                if (!test.HasCodeBehind)
                {
                    // A test without code behind gets a new file from the template;
                    // LoadCodeBehindFile then marks the test as having code behind.
                    _mapToCode[test] = LoadCodeBehindFile(test, true);
                }
                else if (!_mapToCode.ContainsKey(test))
                {
                    _mapToCode[test] = LoadCodeBehindFile(test, false);
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, "Unable to load code behind file.");
                return;
            }

            string errors;
            // An empty step Id falls back to the test name plus "_CodedStep". For a test named
            // "Login" the method would be GetValidVariableName("Login") + "_CodedStep".
            string methodName = string.IsNullOrEmpty(step.Id) ?
                                CodeGenerator.GetValidVariableName(test.Name) + "_CodedStep" :
                                CodeGenerator.GetValidVariableName(step.Id);

            // insert the new function code into the code behind file
            if (!_mapToCode[test].AddFunction(methodName, step, functionContent, out errors, AutoFormat))
            {
                MessageBoxes.ShowErrorDialog(string.Format("Error adding function: {0}", errors),
                                             MessageBoxButtons.OK);
            }
            else
            {
                // The host's save writes the code files marked dirty.
                if (lightCodeFile != null)
                    lightCodeFile.IsDirty = true;
                _codeEditor.Activate();

                // sync with the code behind file
                Sync(test);

                if (positionCodedStep)
                {
                    // The new coded step takes the place of the step's own row (found by its id, as Sync
                    // finds rows).
                    test.TestView.Controller.ExecuteCommand(TestExplorerCommands.FindStepById, step.Id);
                    test.TestView.Controller.ExecuteCommand(TestExplorerCommands.PositionCodedStep,
                                                            test.TestView.Controller.RetrieveCommandResponse() as StepViewModel);
                }
            }

            // Need to make sure the assembly we reference has the System.Data assembly
            if (test.IsDataDriven)
            {
                _host.AddProjectReference(test.Project as Project, "System.Data");
            }
        }

        public void DeleteCodedFunction(Test test, AutomationStep step)
        {
            try
            {
                if (!_mapToCode.ContainsKey(test))
                {
                    _mapToCode[test] = LoadCodeBehindFile(test, false);
                }

                var codeBehind = _mapToCode[test];
                // Only functions the parser found can be deleted; an unknown Id shows an error and
                // leaves the file as it is.
                if (codeBehind.ParsedCodedSteps.Contains(step.Id))
                {
                    codeBehind.DeleteFunction(step.Id, test.Project.ProjectLanguage);
                }
                else
                {
                    MessageBoxes.ShowErrorDialog(string.Format("Function '{0}' does not exist in the code behind file.", step.Id),
                                                 MessageBoxButtons.OK);
                    return;
                }
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.TestExplorer, "DeleteCodedFunction", ex.ToString());
                return;
            }
        }

        public void CleanupTestCodeFileEditor(LightCodeFile lightCodeFile)
        {
            Test test = GetTest(lightCodeFile);
            if (test != null)
                CleanupTestCodeFileEditor(test);
        }

        public void CleanupTestCodeFileEditor(Test test)
        {
            // cleanup the current test code file before switching to a new one
            if (_mapToCode.ContainsKey(test) && _codeEditor != null && _codeEditor.CodeDoc != null)
            {
                _mapToCode[test].RemoveHandler(_codeEditor.CodeDoc as Document);
            }
        }

        public void InitCodeBehindProperties(LightCodeFile lightCodeFile)
        {
            Test test = GetTest(lightCodeFile);
            if (test != null)
                InitCodeBehindProperties(test);
        }

        public void InitCodeBehindProperties(Test test)
        {
            var p = test.Project as Project;

            // set test assembly information for a code behind assembly
            test.TestAssemblyPath = Path.Combine(p.GetProjectFolder(), (p.UserSettings.OutputFolder ?? "bin"));
            test.TestAssembly = p.UserSettings.AssemblyName + ".dll";

            // set vs project language based on test code behind file
            string preferredLanguage = null;
            string codeBehindPath = GetCodeBehindPath(test);
            if (!string.IsNullOrEmpty(codeBehindPath))
            {
                // Any extension other than ".cs", including a missing one, is taken to be Visual
                // Basic.
                if (Path.GetExtension(codeBehindPath) == ".cs")
                {
                    preferredLanguage = Language.CSharp.ToString();
                }
                else
                {
                    preferredLanguage = Language.VisualBasic.ToString();
                }
            }

            // Only a CUSTOM project language is replaced; a language that is already set wins over
            // the file extension.
            if (p.ProjectLanguage == Language.NotSet && preferredLanguage != null)
            {
                p.VsProjectLanguage = preferredLanguage;
            }
        }

        internal TestCode LoadCodeBehindFile(Test test, bool create)
        {
            string codeBehindPath = Project.GetFullPath(test.Path, test);
            Project project = test.Project as Project;   

            // if project has an unsupported language attempt to update the language first
            if (project.ProjectLanguage == Language.NotSet && !UpgradeProjectLanguage(project) && 
                !DisplayLanguageSelector(project))
            {
                throw new Exception("Current project language is not supported.");
            }

            if (create)
            {
                // add code behind template
                LanguageManager languageManager = new LanguageManager(project);
                string importString = string.Empty;
                string usingDelimiter = string.Empty;
                string codeBehindTemplate = string.Empty;

                // Only C# and Visual Basic are handled. Any other value leaves the path with no
                // extension and writes imports with an empty prefix.
                switch (languageManager.CodeGenerationLanguage)
                {
                    case Language.CSharp:
                        codeBehindPath += ".cs";
                        importString = "using ";
                        // Visual Basic Imports lines take no terminator, so only C# gets the
                        // semicolon.
                        usingDelimiter = ";";
                        break;

                    case Language.VisualBasic:
                        codeBehindPath += ".vb";
                        importString = "Imports ";
                        break;
                }

                List<string> importStatements;
                TranslationManager.CreateTranslationManager().ImportStatements.TryGetValue(test.TestType, out importStatements);
                foreach (string importStatement in importStatements ?? new List<string>())
                {
                    codeBehindTemplate += importString + importStatement + usingDelimiter + Environment.NewLine;
                }

                codeBehindTemplate += TestCode.GetCodeTemplate(test);

                // File.CreateText overwrites any file already at that path with the template.
                using (var sw = File.CreateText(codeBehindPath))
                {
                    sw.Write(codeBehindTemplate);
                }

                // update the test with the code behind file path
                test.HasCodeBehind = true;
                // HasCodeBehind is set before the assembly properties are worked out. The project
                // language was settled above, so InitCodeBehindProperties leaves it as it is.
                InitCodeBehindProperties(test);
                _host.EditControlledFile(project.RootNode.Repository, codeBehindPath, false);
            }

            if (!_mapToLanguageData.ContainsKey(project))
            {
                RegenerateElementsCode(project, null);
            }
            // The test's own package editor is used when no editor is attached to this service, so
            // a file can be loaded before the UI has one.
            return new TestCode(_mapToLanguageData[test.Project as Project],
                                _codeEditor ?? (_host.Orchestrator.Packages.ContainsKey(test.TestType) ? _host.Orchestrator.Packages[test.TestType].CodeEditor : null), this, test);
        }

        public bool CodedFunctionExists(Test test, string functionName)
        {
            bool exists = false;
            try
            {
                if (test.HasCodeBehind)
                {
                    if (!_mapToCode.ContainsKey(test))
                    {
                        _mapToCode[test] = LoadCodeBehindFile(test, false);
                    }
                    else
                    {
                        // A cached file is parsed again so that functions typed since the last
                        // parse are found.
                        _mapToCode[test].Parse();
                    }
                    ParsedCodeStepsCollection parsedCodedSteps = _mapToCode[test].ParsedCodedSteps;
                    for (int i = 0; i < parsedCodedSteps.Count; i++)
                    {
                        // The name comparison is ordinal and case sensitive, even for Visual Basic
                        // projects.
                        if (parsedCodedSteps[i].FunctionName.Equals(functionName))
                        {
                            exists = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.CodeService, "CodedFunctionExists", ex.ToString());
            }

            return exists;
        }

        public void Sync(Test test)
        {
            try
            {
                if (test.HasCodeBehind)
                {
                    // if it hasn't been cached yet, then cache it and push code to test explorer
                    if (!_mapToCode.ContainsKey(test))
                    {
                        _mapToCode[test] = LoadCodeBehindFile(test, false);
                    }
                    else // refresh the code since it's changed
                    {
                        _mapToCode[test].Parse();
                    }                    

                    // Filter steps in the test explorer with the coded steps of the test code.                    
                    Hashtable parsedStepsHashtable = new Hashtable();

                    // Create step descriptors for coded steps that are not in the test explorer
                    var stepsToAdd = new List<AutomationStep>();
                    ParsedCodeStepsCollection parsedSteps = _mapToCode[test].ParsedCodedSteps;

                    for (int i = 0; i < parsedSteps.Count; i++)
                    {
                        var parsedStep = parsedSteps[i] as StandaloneParsedCodedStep;

                        // add or update step to the hashtable
                        if (!parsedStepsHashtable.ContainsKey(parsedStep.FunctionName))
                        {
                            parsedStepsHashtable.Add(parsedStep.FunctionName, parsedStep);

                            // find step in test explorer
                            test.TestView.Controller.ExecuteCommand(TestExplorerCommands.FindStepById, parsedStep.FunctionName);
                            var existingStep = test.TestView.Controller.RetrieveCommandResponse() as StepViewModel;
                            if (existingStep == null)
                            {
                                // A step is created for each coded function that has no matching
                                // step Id in the explorer; these steps are collected and added in
                                // one SyncSteps call.
                                var newStep = new AutomationStep(new CodedStepDescriptor(), GetCodedStepDescription(parsedStep), test, "codedStep");
                                newStep.StepState = AutomationStepState.Coded;
                                newStep.Id = parsedStep.FunctionName;
                                // ParsedStepIdx keeps the position in the parsed list, counting
                                // any skipped duplicates.
                                newStep.ParsedStepIdx = i;
                                (newStep.AutoStep as CodedStepDescriptor).Code = _mapToCode[test].GetCodeContent(parsedStep.EditableMethodStart, parsedStep.EditableMethodEnd);
                                (newStep.AutoStep as CodedStepDescriptor).RequiresSilverlight = parsedStep.RequiresSilverlight();

                                stepsToAdd.Add(newStep);
                            }
                            else
                            {
                                existingStep.AutomationStep.Description = GetCodedStepDescription(parsedStep);
                                existingStep.AutomationStep.Id = parsedStep.FunctionName;
                                existingStep.AutomationStep.ParsedStepIdx = i;
                                (existingStep.AutomationStep.AutoStep as CodedStepDescriptor).Code = _mapToCode[test].GetCodeContent(parsedStep.EditableMethodStart, parsedStep.EditableMethodEnd);
                                (existingStep.AutomationStep.AutoStep as CodedStepDescriptor).RequiresSilverlight = parsedStep.RequiresSilverlight();
                            }
                        }
                    }

                    // pass in information to the test to execute the "sync" command rule will batch commands and will pass them into the rule
                    test.InStepRenameOperation = true;
                    test.TestView.Controller.ExecuteCommand(TestExplorerCommands.SyncSteps, new object[] { parsedStepsHashtable, stepsToAdd });
                    test.InStepRenameOperation = false;
                    // The class name is taken from the parsed file, so a class renamed in code
                    // carries through to the test.
                    test.TestClass = _mapToCode[test].FullyQualifiedClassName;
                }
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.CodeService, "Sync", ex.ToString());
                return;
            }
        }

        internal string GetCodedStepDescription(StandaloneParsedCodedStep step)
        {
            // For example, a function "Step1" with the description "Click" gives "[Step1] :
            // Click".
            return string.Format("[{0}] : {1}", step.FunctionName, step.Description);
        }

        public void CreateLanguageData(Project project)
        {
            LanguageManager languageManager = new LanguageManager(project);
            BackgroundWorker bwLoadAssemblyCache = new BackgroundWorker();
            bwLoadAssemblyCache.DoWork += new DoWorkEventHandler(CreateLanguageDataHelper);
            // Assembly loading runs on a background worker. The resolver dictionary is written
            // from that thread, so a lookup on the UI thread can miss an entry that is not yet
            // added.
            bwLoadAssemblyCache.RunWorkerAsync(new object[] { project, languageManager.SyntaxLanguage as ISemanticParserServiceProcessor });
        }

        private void CreateLanguageDataHelper(object sender, DoWorkEventArgs e)
        {
            try
            {
                _host.SetHostStatus("Loading assembly cache...", true);
                object[] state = e.Argument as object[];
                Project p = state[0] as Project;
                ISemanticParserServiceProcessor lang = state[1] as ISemanticParserServiceProcessor;

                if (!_mapToLanguageData.ContainsKey(p))
                {
                    _mapToLanguageData[p] = new DotNetProjectResolver();
                }

                // The parse cache lives under the user's roaming application data folder.
                _mapToLanguageData[p].CachePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"SampleVendor\WebUI Test Studio");
                _mapToLanguageData[p].AddExternalReferenceForMSCorLib();

                foreach (var projectReference in p.UserSettings.ProjectReferences)
                {
                    try
                    {
                        // load assembly
                        Assembly loadedAssembly;
                        // A rooted path is loaded from that file. Any other name has its extension
                        // removed and is found by partial name, and the full name it resolves to
                        // is the one registered.
                        if (Path.IsPathRooted(projectReference))
                        {
                            loadedAssembly = Assembly.LoadFile(projectReference);
                            _mapToLanguageData[p].AddExternalReference(projectReference);
                        }
                        else
                        {
                            loadedAssembly = Assembly.LoadWithPartialName(_host.RemoveAssemblyExtension(projectReference));
                            if (loadedAssembly == null)
                            {
                                // A partial name that cannot be resolved is traced and skipped, so
                                // one bad reference does not stop the rest from loading.
                                TraceInfo.Error.WriteLine("Error loading referenced assembly {0}", projectReference);
                            }
                            else
                            {
                                _mapToLanguageData[p].AddExternalReference(loadedAssembly.FullName);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceInfo.Error.ReportException(ex, "Error loading referenced assembly");
                    }
                }

                // set the source project content using the test files
                p.GetCodeFiles(false).ForEach(delegate(string source)
                {
                    _mapToLanguageData[p].SourceProjectContent.LoadForFile(lang, source);
                });
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, "Error loading Assembly cache");
            }
            finally
            {
                _host.SetHostStatus("Ready", false);
            }
        }

        public void RaiseFileSystemEvents(bool enable)
        {
            foreach (FileSystemWatcher watcher in _mapToFileWatcher.Values)
            {
                watcher.EnableRaisingEvents = enable;
            }
        }

        /// <summary>
        /// Loads all known .NET elements that are defined by controls into the language data used for intellisense purposes.
        /// </summary>
        public void RegenerateElementsCode(object sender, GenericEventArgs<string> e)
        {
            Project project;
            // A sender that is not a Project, including null, falls back to the host's selected
            // project.
            if (sender is Project)
            {
                project = sender as Project;
            }
            else
            {
                project = _host.SelectedProject;
            }
            LanguageManager languageMgr = new LanguageManager(project);

            // load language data
            if (!_mapToLanguageData.ContainsKey(project))
            {
                _mapToLanguageData[project] = new DotNetProjectResolver();
            }
            else
            {
                // regenerate model
                _mapToLanguageData[project].SourceProjectContent.Clear(project.GetElementsCodeFilePath());
                _mapToLanguageData[project].SourceProjectContent.LoadForFile(languageMgr.SyntaxLanguage as ISemanticParserServiceProcessor, project.GetElementsCodeFilePath());
            }

            // load new file system watcher for project
            if (!_mapToFileWatcher.ContainsKey(project) && project.ProjectLanguage != Language.NotSet)
            {
                string filter;
                if (project.ProjectLanguage == Language.CSharp)
                {
                    filter = "*.cs";
                }
                else
                {
                    filter = "*.vb";
                }

                _mapToFileWatcher[project] = new FileSystemWatcher(project.GetProjectFolder(), filter);
                _mapToFileWatcher[project].Changed += new FileSystemEventHandler(CodeBehindChangedExternally);
                // Only last-write changes are watched, so renames and attribute changes raise no
                // prompt.
                _mapToFileWatcher[project].NotifyFilter = NotifyFilters.LastWrite;
                _mapToFileWatcher[project].EnableRaisingEvents = true;
            }
        }

        public void TestPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_codeEditor != null)
            {
                _codeEditor.TestPropertyChanged(sender, e);
            }
        }

        public void UpdateNamespace(object element, string updatedNamespace)
        {
            List<Test> tests;

            if (element is Project)
            {
                // For a project, only tests with code behind are updated. A single test is passed
                // on without that check, and a load failure is traced for that test only.
                tests = GetCodeBehindTests(element as Project);
            }
            else if (element is Test)
            {
                tests = new List<Test>() { element as Test };
            }
            else
            {
                return;
            }

            foreach (var test in tests)
            {
                try
                {
                    if (!_mapToCode.ContainsKey(test))
                    {
                        _mapToCode[test] = LoadCodeBehindFile(test, false);
                    }

                    _mapToCode[test].UpdateNamespace(updatedNamespace);
                }
                catch (Exception ex)
                {
                    TraceInfo.Error.ReportException(ex, "Unable to update namespace for " + test.Name);
                }
            }
        }

        public void UpdateClass(LightCodeFile lightCodeFile, string updatedClass)
        {
            Test test = GetTest(lightCodeFile);
            if (test == null)
                return;
            try
            {
                if (!_mapToCode.ContainsKey(test))
                {
                    _mapToCode[test] = LoadCodeBehindFile(test, false);
                }

                _mapToCode[test].UpdateClass(updatedClass);
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, "Unable to update class for " + test.Name);
            }
        }

        /// <summary>
        /// The project's base test class changed in its settings: the test class of each of its tests' code-behind
        /// files extends the new one (as UpdateNamespace renames their namespace).
        /// </summary>
        public void UpdateBaseClass(string baseClass)
        {
            if (_host.SelectedProject == null)
                return;

            foreach (var test in GetCodeBehindTests(_host.SelectedProject))
            {
                try
                {
                    GetOrLoadCode(test).UpdateBaseClass(baseClass);
                }
                catch (Exception ex)
                {
                    TraceInfo.Error.ReportException(ex, "Unable to update base class for " + test.Name);
                }
            }
        }

        /// <summary>
        /// The project's folder was renamed: its code files are watched under the new path.
        /// </summary>
        public void UpdateFileWatcherPath(Project project, string newPath)
        {
            if (_mapToFileWatcher.ContainsKey(project) && Directory.Exists(newPath))
            {
                _mapToFileWatcher[project].Path = newPath;
            }
        }

        /// <summary>
        /// Loads a test's code-behind file (once) for the test's steps and the editor.
        /// </summary>
        public void LoadCodeBehindFile(Project project, LightCodeFile lightCodeFile)
        {
            Test test = GetTest(lightCodeFile);
            if (test != null && test.HasCodeBehind)
            {
                GetOrLoadCode(test);
            }
        }

        /// <summary>
        /// Writes a new code-behind file for a test from the template of the project's language and gives it to
        /// the test (the host does so before the test's first coded step); returns its path, null when the test
        /// can't be had.
        /// </summary>
        public string CreateCodeBehindFile(LightTest lightTest)
        {
            Test test = GetTest(lightTest);
            if (test == null)
                return null;

            _mapToCode[test] = LoadCodeBehindFile(test, true);
            string path = _mapToCode[test].TestPath;
            lightTest.HasCodeBehind = true;

            // The project's tree takes the file under its test, as it finds a test's code-behind on load.
            if (test.Project.DataManager != null)
            {
                test.Project.DataManager.FileSystemProvider.ImportCodeFile(new ImportCodeFileArgs(path, path));
            }
            if (lightTest.LightCodeFile == null)
            {
                lightTest.LightCodeFile = new LightCodeFile(null, path, lightTest.ProjectRootPath) { Parent = lightTest };
            }
            return path;
        }

        /// <summary>
        /// A new code file of the project (not a test's): a class named after the file, in the project's
        /// namespace (C#; a Visual Basic project's root namespace is the project's own), in the project's language.
        /// </summary>
        public void CreateNewClass(string path)
        {
            Project project = _host.SelectedProject;
            string className = TestCodeBase.GetValidName(Path.GetFileNameWithoutExtension(path));
            string code = project != null && project.ProjectLanguage == Language.VisualBasic
                ? string.Format("Public Class {0}{1}{1}End Class{1}", className, Environment.NewLine)
                : string.Format("namespace {0}{2}{{{2}    public class {1}{2}    {{{2}    }}{2}}}{2}",
                    project != null ? project.UserSettings.Namespace : className, className, Environment.NewLine);
            File.WriteAllText(path, code);
        }

        /// <summary>
        /// The editor the code is shown in: a test's code-behind file is read again into it, its document in the
        /// syntax of the project's language.
        /// </summary>
        public void UpdateCodeEditor(LightCodeFile lightCodeFile, ICodeEditor codeEditor)
        {
            _codeEditor = codeEditor;
            Test test = GetTest(lightCodeFile);
            if (test != null)
            {
                ReloadTestHelper(test, false);
            }
        }

        /// <summary>
        /// A coded step's code was edited in the step: its method in the code-behind file takes it, and the file
        /// is marked for saving.
        /// </summary>
        public void UpdateScriptStepContent(LightCodeFile lightCodeFile, AutomationStep step)
        {
            Test test = GetTest(lightCodeFile);
            CodedStepDescriptor coded = step.AutoStep as CodedStepDescriptor;
            if (test == null || !test.HasCodeBehind || coded == null)
                return;

            try
            {
                GetOrLoadCode(test).UpdateFunctionContent(step.Id, coded.Code);
                lightCodeFile.IsDirty = true;
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, "Unable to update coded step " + step.Id);
            }
        }

        /// <summary>
        /// The names of the coded steps of a test's code-behind file (as parsed now); parsingError tells why the
        /// file can't be parsed (null when it can).
        /// </summary>
        public List<string> GetCodedFunctions(LightCodeFile lightCodeFile, out string parsingError)
        {
            parsingError = null;
            Test test = GetTest(lightCodeFile);
            if (test == null || !test.HasCodeBehind)
                return new List<string>();

            if (_mapToCode.ContainsKey(test))
            {
                _mapToCode[test].Parse();
            }

            TestCode code = GetOrLoadCode(test);
            parsingError = code.HasParsingError ? code.ParsingErrorDescription : null;
            return code.ParsedCodedSteps.Cast<ParsedCodeStepBase>().Select(s => s.FunctionName).ToList();
        }

        /// <summary>
        /// The tests a code file runs as steps in code (ExecuteTest("Folder\\Test.tstest")): their paths, relative
        /// to the project, as written.
        /// </summary>
        public string[] GetCodedTestAsSteps(LightCodeFile lightCodeFile)
        {
            return executeTestCall.Matches(lightCodeFile.GetCodeContent()).Cast<System.Text.RegularExpressions.Match>()
                .Select(m => m.Groups["verbatim"].Success ? m.Groups["verbatim"].Value.Replace("\"\"", "\"")
                                                          : m.Groups["regular"].Value.Replace("\\\\", "\\"))
                .ToArray();
        }

        /// <summary>
        /// Shows a test's whole code-behind file in the editor at the line and column (zero-based, as the editor
        /// takes them).
        /// </summary>
        public void GotoLine(LightCodeFile lightCodeFile, int line, int column)
        {
            ShowTestCodeFile(lightCodeFile, null);
            if (_codeEditor != null)
            {
                _codeEditor.GotoLine(line, column);
            }
        }


        #endregion


        #region Private Methods

        /// <summary>
        /// A call of ExecuteTest with a string literal (C# verbatim or regular, or Visual Basic).
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex executeTestCall = new System.Text.RegularExpressions.Regex(
            @"ExecuteTest\s*\(\s*(@""(?<verbatim>(?:[^""]|"""")*)""|""(?<regular>(?:[^""\\]|\\.)*)"")\s*\)");

        /// <summary>
        /// The test's code, loaded from its code-behind file the first time it is asked for.
        /// </summary>
        private TestCode GetOrLoadCode(Test test)
        {
            if (!_mapToCode.ContainsKey(test))
            {
                _mapToCode[test] = LoadCodeBehindFile(test, false);
            }
            return _mapToCode[test];
        }

        /// <summary>
        /// The test whose code-behind file this is: one whose code is loaded here, else the file's test (null for a
        /// code file that is no test's).
        /// </summary>
        private Test GetTest(LightCodeFile lightCodeFile)
        {
            if (lightCodeFile == null)
                return null;

            Test test = _mapToCode.Keys.FirstOrDefault(t => string.Equals(_mapToCode[t].TestPath, lightCodeFile.Path, StringComparison.OrdinalIgnoreCase));
            return test ?? GetTest(lightCodeFile.Parent as LightTest);
        }

        /// <summary>
        /// The test of a light test: the one the designer has open, else the open project's loaded copy.
        /// </summary>
        private Test GetTest(LightTest lightTest)
        {
            if (lightTest == null)
                return null;

            Test active = _host.Orchestrator == null ? null : _host.Orchestrator.ActiveTest as Test;
            if (active != null && active.UniqueId == lightTest.Id)
                return active;

            Project project = _host.SelectedProject;
            return project == null || project.DataManager == null ? null
                : project.DataManager.ProjectModule.GetTest(lightTest.Id) as Test;
        }

        /// <summary>
        /// The tests of the project that have code-behind: those of its tree (light tests with a code file) through
        /// its data manager; without one (a project not opened through the providers), those whose code is loaded here.
        /// </summary>
        private List<Test> GetCodeBehindTests(Project project)
        {
            if (project.DataManager == null)
                return _mapToCode.Keys.Where(t => t.Project == project).ToList();

            return project.DataManager.LightProject.LightProjectElements.OfType<LightTest>()
                .Where(t => t.LightCodeFile != null).Select(t => GetTest(t)).Where(t => t != null && t.HasCodeBehind).ToList();
        }

        /// <summary>
        /// A project with no language yet takes the one of its settings (as a command-line run does); false when
        /// that one isn't known either.
        /// </summary>
        private static bool UpgradeProjectLanguage(Project project)
        {
            if (project.UserSettings == null || project.UserSettings.ProjectLanguage == Language.NotSet)
                return false;

            project.ProjectLanguage = project.UserSettings.ProjectLanguage;
            return true;
        }

        /// <summary>
        /// The test's code-behind file on disk (its file with .cs, else with .vb); empty while it has none.
        /// </summary>
        private static string GetCodeBehindPath(Test test)
        {
            string testPath = Project.GetFullPath(test.Path, test);
            return File.Exists(testPath + ".cs") ? testPath + ".cs" : File.Exists(testPath + ".vb") ? testPath + ".vb" : string.Empty;
        }

        /// <summary>
        /// Used for detecting when the code behind files are changed externally.
        /// </summary>
        private void CodeBehindChangedExternally(object sender, FileSystemEventArgs e)
        {
            DateTime lastModified;
            try
            {
                // SingleOrDefault throws if two cached tests share one code-behind path; the empty
                // catch below then drops the event without prompting.
                var test = _mapToCode.Keys.SingleOrDefault(t => _mapToCode[t].TestPath == e.FullPath);
                if (test == null)
                {
                    return;
                }

                lastModified = File.GetLastWriteTime(e.FullPath);
                // Multiple Changed events can fire for one write, and the editor's own saves also
                // touch the file; any write time not newer than the recorded one is skipped, so
                // the user is asked once per external change.
                if (_mapToLastModified.ContainsKey(test) && (_mapToLastModified[test] >= lastModified))
                {
                    return;
                }
                // The time is recorded before the dialog is shown, so events raised while the
                // prompt is open, or by the reload itself, are dropped as already seen.
                _mapToLastModified[test] = lastModified;

                // The watcher raises events on a thread-pool thread, so the prompt and the reload
                // are marshalled onto the WPF dispatcher thread.
                System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    if (MessageBoxes.ShowDialog(e.FullPath + Environment.NewLine + Environment.NewLine + "The file has been modified outisde of the source editor." + Environment.NewLine + "Do you want to reload it?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // False keeps the recorded write time across the reload; clearing it would
                        // make the next event for the same write prompt again.
                        ReloadTestHelper(test, false);
                    }
                }));
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
