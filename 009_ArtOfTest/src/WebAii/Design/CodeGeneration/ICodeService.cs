using System.CodeDom;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.CodeGeneration
{
    /// <summary>
    /// Contract the designer uses to keep a project's code-behind files, references and code editor
    /// in step with tests and steps; the host supplies it through IUIProject.AssignCodeService.
    /// </summary>
    public interface ICodeService
    {
        bool AutoFormat { get; set; } 

        ICodeEditor CodeEditor { get; set; }

        void SetProjectReference(
            Project project,
            string assemblyFullName);

        void RemoveProjectReference(
            Project project,
    		string assemblyFullName);

        void UnloadProject(
            Project project);

        /// <summary>
        /// Signature matches an event handler, so it can be subscribed directly to an event
        /// carrying a string payload.
        /// </summary>
        void RegenerateElementsCode(
            object sender,
            GenericEventArgs<string> e);

        bool DisplayLanguageSelector(Project project);

        void RaiseFileSystemEvents(
            bool enable);

        void CreateLanguageData(
            Project project);

        void UpdateNamespace(
            object element,
            string updatedNamespace);

        void UpdateFileWatcherPath(Project project, string newPath);

        /// <summary>
        /// positionCodedStep is passed through with the generated function body; the step decides
        /// where the coded function is tied in.
        /// </summary>
        void AddCodedFunction(
            LightTest lightTest,
            LightCodeFile lightCodeFile,
            AutomationStep step,
            string functionContent,
            bool positionCodedStep);

        /// <summary>
        /// Takes the step's coded function out of the test's code file.
        /// </summary>
        void DeleteCodedFunction(Test test, AutomationStep step);

        /// <summary>
        /// stepId selects which step's code the editor is shown at.
        /// </summary>
        void ShowTestCodeFile(
               LightCodeFile lightCodeFile,
               string stepId);

        void SaveTestCodeFile(
            LightCodeFile lightCodeFile);

        /// <summary>
        /// Takes the compiler's error collection as is, so errors from a project build can be
        /// handed over without conversion.
        /// </summary>
        void SetTestCodeFileErrors(
            LightCodeFile lightCodeFile,
            CompilerErrorCollection errors);

        void LoadCodeBehindFile(
            Project project,
            LightCodeFile lightCodeFile);

        void CleanupTestCodeFileEditor(
            LightCodeFile lightCodeFile);

        void UnloadCodeFile(
            LightCodeFile lightCodeFile);

        void InitCodeBehindProperties(
            LightCodeFile lightCodeFile);

        void UpdateClass(
            LightCodeFile lightCodeFile,
            string updatedClass);

        void UpdateBaseClass(
            string baseClass);

        string[] GetCodedTestAsSteps(
            LightCodeFile lightCodeFile);

        /// <summary>
        /// Will prepare the code file and codeEditor according to the programming language
        /// of the project.
        /// </summary>
        /// <param name="lightCodeFile"></param>
        /// <param name="codeEditor"></param>
        void UpdateCodeEditor(
            LightCodeFile lightCodeFile,
            ICodeEditor codeEditor);

        string CreateCodeBehindFile(LightTest lightTest);

        void CreateNewClass(string path);

        void UpdateScriptStepContent(
            LightCodeFile lightCodeFile,
            AutomationStep step);

        void ReloadCodeBehind(
            LightCodeFile lightCodeFile);

		/// <summary>
		/// Returns the coded function names; parsingError is an out value, so callers should check
		/// it before trusting an empty or partial list.
		/// </summary>
		List<string> GetCodedFunctions(
			LightCodeFile lightCodeFile,
			out string parsingError);
        
        /// <summary>
        /// Line and column are passed straight to the editor; their base is set by the
        /// implementation.
        /// </summary>
        void GotoLine(
            LightCodeFile lightCodeFile,
            int line,
            int column);
    }

    /// <summary>
    /// This enum defines events types that might happen to the file/document
    /// of a test.
    /// </summary>
    public enum TestCodeEvent
    {
        /// <summary>
        /// This should be fired when the document/file loses focus
        /// </summary>
        DocumentLostFocus,

        /// <summary>
        /// This it be fired when the document's text is changed
        /// </summary>
        DocumentTextChanged,
        
        /// <summary>
        /// This should be fired when a key was pressed on the document
        /// </summary>
        DocumentKeyDown,

        /// <summary>
        /// Fired when the user interface needs to be updated
        /// </summary>
        UserInterfaceUpdate,

        /// <summary>
        /// Fired when the text of a coded step's description (in the code editor) is changed
        /// </summary>
        Description,

        /// <summary>
        /// Fired when the text of a coded step's routine (its method name, in the code editor) is changed
        /// </summary>
        Routine
    }
}
