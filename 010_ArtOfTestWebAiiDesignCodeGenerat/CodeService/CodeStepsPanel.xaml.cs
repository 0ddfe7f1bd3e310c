using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.UI;
using QuaneniaSoftware.SyntaxEditor;

namespace ArtOfTest.WebAii.Design.CodeService
{
    /// <summary>
    /// The record view's steps panel: the test's step list above the editor of its code. The editor shows the text
    /// of the document the code service puts into it (a step's body, or the whole code file with context); an edit
    /// made in it goes into that document as a change of its text, which the document raises as TextChanged.
    /// </summary>
    public partial class CodeStepsPanel : UserControl, ICodeStepsPanel
    {
        private Document _document;
        private bool _showingDocument;

        public CodeStepsPanel()
        {
            InitializeComponent();
            DisableCodeStepPanel();
        }

        public event Action OpenCodeSearchViewEvent;

        public TestExplorer2 Explorer
        {
            get { return _explorerHost.Content as TestExplorer2; }
        }

        public void RegisterTestExplorer(TestExplorer2 explorer)
        {
            _explorerHost.Content = explorer;
        }

        public bool TestExplorerActive
        {
            get { return _explorerHost.IsKeyboardFocusWithin; }
        }

        /// <summary>
        /// Shows or hides the editor with its tool strip; the step list then takes the whole panel.
        /// </summary>
        public bool EditorVisible
        {
            get { return _editorArea.Visibility == Visibility.Visible; }
            set
            {
                _editorArea.Visibility = _splitter.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                _editorRow.Height = value ? new GridLength(1, GridUnitType.Star) : new GridLength(0);
            }
        }

        public ToggleButton ShowContext
        {
            get { return _showContext; }
        }

        public TextBox Routine
        {
            get { return _routine; }
        }

        public UIElement RoutineLabel
        {
            get { return _routineLabel; }
        }

        public TextBox Description
        {
            get { return _description; }
        }

        public UIElement DescriptionLabel
        {
            get { return _descriptionLabel; }
        }

        public string SelectedText
        {
            get { return _editor.SelectedText; }
        }

        /// <summary>
        /// The syntax editor document shown. Setting it shows its text and enables the editor.
        /// </summary>
        public object Document
        {
            get { return _document; }
            set
            {
                _document = (Document)value;
                ShowDocumentText();
                _editor.IsEnabled = true;
            }
        }

        /// <summary>
        /// Empties the editor (a new empty document) and disables it until a test's code is shown again.
        /// </summary>
        public void DisableCodeStepPanel()
        {
            Document = new Document();
            _editor.IsEnabled = false;
        }

        public void Close()
        {
            DisableCodeStepPanel();
            _explorerHost.Content = null;
        }

        public void Reparse()
        {
            _document.Reparse();
        }

        /// <summary>
        /// Line and offset are zero-based; both are kept within the document.
        /// </summary>
        public void GotoLine(int lineNumber, int caretOffset)
        {
            DocumentLine line = _document.Lines[Math.Max(0, Math.Min(lineNumber, _document.Lines.Count - 1))];
            _editor.CaretIndex = line.StartOffset + Math.Max(0, Math.Min(caretOffset, line.Text.Length));
            if (line.Index < _editor.LineCount)
            {
                _editor.ScrollToLine(line.Index);
            }
        }

        public void CopyToClipboard()
        {
            _editor.Copy();
        }

        public void CutToClipboard()
        {
            _editor.Cut();
        }

        public void PasteFromClipboard()
        {
            _editor.Paste();
        }

        public void AttachHandler(TestCodeEvent type, RoutedEventHandler routedEventHandler)
        {
            SourceOf(type).AddHandler(EventOf(type), routedEventHandler);
        }

        public void DetachHandler(TestCodeEvent type, RoutedEventHandler routedEventHandler)
        {
            SourceOf(type).RemoveHandler(EventOf(type), routedEventHandler);
        }

        public void AttachHandler(TestCodeEvent type, KeyboardFocusChangedEventHandler routedEventHandler)
        {
            SourceOf(type).AddHandler(EventOf(type), routedEventHandler);
        }

        public void DetachHandler(TestCodeEvent type, KeyboardFocusChangedEventHandler routedEventHandler)
        {
            SourceOf(type).RemoveHandler(EventOf(type), routedEventHandler);
        }

        public void AttachHandler(TestCodeEvent type, TextChangedEventHandler textChangedEventHandler)
        {
            SourceOf(type).AddHandler(EventOf(type), textChangedEventHandler);
        }

        public void DetachHandler(TestCodeEvent type, TextChangedEventHandler textChangedEventHandler)
        {
            SourceOf(type).RemoveHandler(EventOf(type), textChangedEventHandler);
        }

        /// <summary>
        /// The step's description and routine boxes raise their own events; the document's events are the editor's.
        /// </summary>
        private UIElement SourceOf(TestCodeEvent type)
        {
            return type == TestCodeEvent.Description ? _description
                : type == TestCodeEvent.Routine ? (UIElement)_routine : _editor;
        }

        private static RoutedEvent EventOf(TestCodeEvent type)
        {
            switch (type)
            {
                case TestCodeEvent.DocumentLostFocus:
                    return UIElement.LostKeyboardFocusEvent;
                case TestCodeEvent.DocumentKeyDown:
                    return UIElement.KeyDownEvent;
                case TestCodeEvent.UserInterfaceUpdate:
                    return TextBoxBase.SelectionChangedEvent;
                default:
                    return TextBoxBase.TextChangedEvent;
            }
        }

        private void ShowDocumentText()
        {
            _showingDocument = true;
            _editor.Text = _document.Text;
            _showingDocument = false;
        }

        /// <summary>
        /// Puts the user's edit into the document: the span where the editor's text differs from the document's (past
        /// their common start and end) is replaced, so the document's TextChanged tells what was deleted and inserted.
        /// Where the document changes the inserted text (tabs to spaces), the editor shows the document's text again.
        /// </summary>
        private void EditorTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_showingDocument)
            {
                return;
            }

            string before = _document.Text;
            string after = _editor.Text;
            int start = 0;
            while (start < before.Length && start < after.Length && before[start] == after[start])
            {
                start++;
            }

            int end = 0;
            while (end < before.Length - start && end < after.Length - start
                && before[before.Length - 1 - end] == after[after.Length - 1 - end])
            {
                end++;
            }

            _document.ReplaceText(DocumentModificationType.Typing, new TextRange(start, before.Length - end),
                after.Substring(start, after.Length - end - start));
            if (_document.Text != after)
            {
                int caret = _editor.CaretIndex;
                ShowDocumentText();
                _editor.CaretIndex = Math.Min(caret, _editor.Text.Length);
            }
        }
    }
}
