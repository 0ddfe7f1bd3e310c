using System;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.UI;

namespace Telerik.Windows.Documents.RichTextBoxCommands.ContextListeners
{
    /// <summary>
    /// Tells its owner (a command re-evaluating whether it can run, the mini toolbar) when the context it depends on
    /// changes in a rich-text box: always when the box's document or its active editor (the body, a header, a
    /// footer) changes, and on the box events the kind of listener follows. <see cref="Dispose"/> stops listening.
    /// </summary>
    public abstract class DocumentContextListener : IDisposable
    {
        private readonly Action onContextChanged;
        private bool isDisposed;

        protected DocumentContextListener(RadRichTextBox richTextBox, Action onContextChanged)
        {
            if (richTextBox == null)
            {
                throw new ArgumentNullException("richTextBox");
            }

            if (onContextChanged == null)
            {
                throw new ArgumentNullException("onContextChanged");
            }

            this.RichTextBox = richTextBox;
            this.onContextChanged = onContextChanged;
            this.RichTextBox.DocumentChanged += this.OnContextChanged;
            this.RichTextBox.ActiveDocumentEditorChanged += this.OnActiveDocumentEditorChanged;
        }

        protected RadRichTextBox RichTextBox { get; private set; }

        public void Dispose()
        {
            if (this.isDisposed)
            {
                return;
            }

            this.isDisposed = true;
            this.RichTextBox.DocumentChanged -= this.OnContextChanged;
            this.RichTextBox.ActiveDocumentEditorChanged -= this.OnActiveDocumentEditorChanged;
            this.Detach();
        }

        /// <summary>
        /// Stops listening to the events the kind of listener follows.
        /// </summary>
        protected abstract void Detach();

        protected void OnContextChanged(object sender, EventArgs e)
        {
            if (!this.isDisposed)
            {
                this.onContextChanged();
            }
        }

        private void OnActiveDocumentEditorChanged(object sender, ActiveDocumentEditorChangedEventArgs e)
        {
            this.OnContextChanged(sender, e);
        }
    }

    /// <summary>
    /// Follows the selection of the box.
    /// </summary>
    public class SelectionContextListener : DocumentContextListener
    {
        public SelectionContextListener(RadRichTextBox richTextBox, Action onContextChanged)
            : base(richTextBox, onContextChanged)
        {
            this.RichTextBox.SelectionChanged += this.OnContextChanged;
        }

        protected override void Detach()
        {
            this.RichTextBox.SelectionChanged -= this.OnContextChanged;
        }
    }

    /// <summary>
    /// Follows the selection and the caret position of the box.
    /// </summary>
    public class SelectionAndPositionContextListener : DocumentContextListener
    {
        public SelectionAndPositionContextListener(RadRichTextBox richTextBox, Action onContextChanged)
            : base(richTextBox, onContextChanged)
        {
            this.RichTextBox.SelectionChanged += this.OnContextChanged;
            this.RichTextBox.CaretPositionChanged += this.OnContextChanged;
        }

        protected override void Detach()
        {
            this.RichTextBox.SelectionChanged -= this.OnContextChanged;
            this.RichTextBox.CaretPositionChanged -= this.OnContextChanged;
        }
    }
}
