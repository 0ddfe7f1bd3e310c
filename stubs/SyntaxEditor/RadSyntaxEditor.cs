// Stands in for the syntax editor control of the WPF control suite, which can't be had here:
// a text view over a document, with the caret and the selection of the view, the margins list,
// the search panel events, tail following and the taggers registry.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

using Telerik.Windows.Controls.SyntaxEditor.Tagging;
using Telerik.Windows.SyntaxEditor.Core.Text;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public class RadSyntaxEditor : ContentControl
    {
        private readonly TextBox view = new TextBox { AcceptsReturn = true, AcceptsTab = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto };
        private TextDocument document;
        private bool showingDocument;

        public RadSyntaxEditor()
        {
            this.Content = this.view;
            this.view.TextChanged += this.OnViewTextChanged;
            this.TaggersRegistry = new TaggersRegistry();
            this.Margins = new EditorMargins();
            this.Margins.ScrollableLeft.Add(new TextBlock());
            this.Document = new TextDocument();
        }

        public TaggersRegistry TaggersRegistry { get; private set; }

        public EditorMargins Margins { get; private set; }

        public bool IsReadOnly
        {
            get { return this.view.IsReadOnly; }
            set { this.view.IsReadOnly = value; }
        }

        public bool AutoScrollToCaretOnTextChange { get; set; }

        public event EventHandler SearchPanelOpened;

        public event EventHandler SearchPanelClosed;

        public TextDocument Document
        {
            get { return this.document; }
            set
            {
                if (this.document != null)
                    this.document.TextChanged -= this.OnDocumentTextChanged;
                this.document = value;
                this.document.TextChanged += this.OnDocumentTextChanged;
                this.OnDocumentTextChanged(this.document, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Replaces the selection (if any) with the text at the caret and moves the caret past it.
        /// </summary>
        public void Insert(string value)
        {
            value = value ?? string.Empty;
            int start = this.view.SelectionLength > 0 ? this.view.SelectionStart : this.view.CaretIndex;
            this.document.Replace(start, this.view.SelectionLength, value);
            this.view.CaretIndex = start + value.Length;
        }

        /// <summary>
        /// Puts the selected text on the clipboard; an empty selection copies nothing.
        /// </summary>
        public void Copy()
        {
            if (this.view.SelectionLength > 0)
            {
                Clipboard.SetText(this.view.SelectedText);
            }
        }

        public void OpenSearchPanel()
        {
            this.SearchPanelOpened?.Invoke(this, EventArgs.Empty);
        }

        public void CloseSearchPanel()
        {
            this.SearchPanelClosed?.Invoke(this, EventArgs.Empty);
        }

        private void OnDocumentTextChanged(object sender, EventArgs e)
        {
            string text = this.document.CurrentSnapshot.GetText();
            if (this.view.Text != text)
            {
                this.showingDocument = true;
                this.view.Text = text;
                this.showingDocument = false;
            }

            if (this.AutoScrollToCaretOnTextChange)
            {
                this.view.CaretIndex = this.view.Text.Length;
                this.view.ScrollToEnd();
            }
        }

        private void OnViewTextChanged(object sender, TextChangedEventArgs e)
        {
            // Typing in the view edits the document.
            if (!this.showingDocument)
            {
                this.document.Replace(0, this.document.CurrentSnapshot.Length, this.view.Text);
            }
        }
    }

    public class EditorMargins
    {
        public EditorMargins()
        {
            this.ScrollableLeft = new Collection<UIElement>();
        }

        public Collection<UIElement> ScrollableLeft { get; private set; }
    }
}
