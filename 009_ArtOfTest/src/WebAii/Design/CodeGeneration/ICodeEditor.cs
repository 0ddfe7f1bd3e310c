using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.CodeGeneration
{
    /// <summary>
    /// The editor of a test's coded steps that the code service drives: the document it shows, the step's routine
    /// and description, the handlers of its events and the compilation errors it marks.
    /// </summary>
    public interface ICodeEditor
    {
        /// <summary>
        /// The code document shown (the syntax editor's document).
        /// </summary>
        object CodeDoc { get; set; }

        bool ShowContext { get; }

        string DescriptionText { set; }

        string RoutineText { set; }

        void InitCodeStepPanel();

        void UpdateStepId(string oldId, string Id);

        void AttachHandler(TestCodeEvent type, EventHandler eventHandler);

        void AttachHandler(TestCodeEvent type, KeyboardFocusChangedEventHandler routedEventHandler);

        void AttachHandler(TestCodeEvent type, TextChangedEventHandler textChangedEventHandler);

        void DetachHandler(TestCodeEvent type, EventHandler eventHandler);

        void DetachHandler(TestCodeEvent type, KeyboardFocusChangedEventHandler routedEventHandler);

        void DetachHandler(TestCodeEvent type, TextChangedEventHandler textChangedEventHandler);

        void UnloadStep();

        void Activate();

        void GotoLine(int lineNumber, int caretOffset);

        void TestPropertyChanged(object sender, PropertyChangedEventArgs e);

        void DisplayCompilationErrors(ParsedCodeStepsCollection steps, string allErrors, bool nonStepError);
    }
}
