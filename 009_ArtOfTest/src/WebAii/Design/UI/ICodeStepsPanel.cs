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
