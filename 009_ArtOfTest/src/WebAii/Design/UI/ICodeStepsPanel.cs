using ArtOfTest.WebAii.Design.CodeGeneration;
using System;
using System.Windows;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Panel that edits a test's code steps.
    /// </summary>
    public interface ICodeStepsPanel
    {
        /// <summary>
        /// Moves the caret to the line, then to caretOffset within it.
        /// </summary>
        void GotoLine(int lineNumber, int caretOffset);
        void DisableCodeStepPanel();
        /// <summary>
        /// Handlers must be detached with the same event type and delegate they were attached with.
        /// </summary>
        void AttachHandler(TestCodeEvent type, RoutedEventHandler routedEventHandler);
        void DetachHandler(TestCodeEvent type, RoutedEventHandler routedEventHandler);
        void AttachHandler(TestCodeEvent type, System.Windows.Input.KeyboardFocusChangedEventHandler routedEventHandler);
        void DetachHandler(TestCodeEvent type, System.Windows.Input.KeyboardFocusChangedEventHandler routedEventHandler);
        void AttachHandler(TestCodeEvent type, System.Windows.Controls.TextChangedEventHandler textChangedEventHandler);
        void DetachHandler(TestCodeEvent type, System.Windows.Controls.TextChangedEventHandler textChangedEventHandler);
        /// <summary>
        /// The test's step list shown above the code editor; its controller takes the record view's step commands.
        /// </summary>
        TestExplorer2 Explorer { get; }
        /// <summary>
        /// Puts the step list into the panel (before its controller gets its container).
        /// </summary>
        void RegisterTestExplorer(TestExplorer2 explorer);
        /// <summary>
        /// True when the step list, not the code editor, has the focus (cut, copy and paste go to it).
        /// </summary>
        bool TestExplorerActive { get; }
        bool EditorVisible { get; set; }
        /// <summary>
        /// Parses the shown code again.
        /// </summary>
        void Reparse();
        /// <summary>
        /// Toggles showing a step's code within the whole test's code.
        /// </summary>
        System.Windows.Controls.Primitives.ToggleButton ShowContext { get; }
        /// <summary>
        /// A coded step's routine and description, with their labels (shown for a coded step without context).
        /// </summary>
        System.Windows.Controls.TextBox Routine { get; }
        UIElement RoutineLabel { get; }
        System.Windows.Controls.TextBox Description { get; }
        UIElement DescriptionLabel { get; }
        void CopyToClipboard();
        void CutToClipboard();
        void PasteFromClipboard();
        string SelectedText { get; }
        object Document { get; set; }
        void Close();
        /// <summary>
        /// Raised when the user asks for the code search view.
        /// </summary>
        event Action OpenCodeSearchViewEvent;
    }
}
