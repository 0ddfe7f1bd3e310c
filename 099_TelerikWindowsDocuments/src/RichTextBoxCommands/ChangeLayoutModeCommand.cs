using System;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Represents a special, non-standard <see cref="RichTextBoxCommandBase"/> that is used only to notify for changes in the LayoutMode
    /// of the current document.
    /// </summary>
    public class ChangeLayoutModeCommand : RichTextBoxCommandBase
    {
        /// <summary>
        /// Updated only from the editor's layout mode event, never from UpdateSpanStyle, which is
        /// empty for this command.
        /// </summary>
        Model.DocumentLayoutMode lastValue;
        Controls.RadRichTextBox editor;

        /// <summary>
        /// Occurs when the current document's LayoutMode Mode has been changed.
        /// </summary>
        public event EventHandler<StylePropertyChangedEventArgs<DocumentLayoutMode>> LayoutModeChanged;

        /// <summary>
        /// Changing the layout mode does not edit content, so it is allowed in a read-only range.
        /// </summary>
        protected override bool CanExecuteInReadOnlyRange
        {
            get
            {
                return true;
            }
        }

        protected override CanExecuteBehaviorInProtectedDocument CanExecuteBehaviorInProtectedDocument
        {
            get
            {
                return CanExecuteBehaviorInProtectedDocument.Never;
            }
        }

        /// <summary>
        /// Initializes a new instance of the ChangeLayoutModeCommand class.
        /// </summary>
        /// <param name="editor">The editor.</param>
        public ChangeLayoutModeCommand(Controls.RadRichTextBox editor)
            : base(editor)
        {
            this.editor = editor;
            // Subscribes for the lifetime of the editor, so the editor keeps this command alive
            // while it exists.
            this.editor.DocumentLayoutModeChanged += editor_DocumentLayoutModeChanged;
        }

        void editor_DocumentLayoutModeChanged(object sender, EventArgs e)
        {
            // The event is raised before lastValue is updated, so the old value in the arguments
            // is the previous mode.
            this.OnLayoutModeChanged(this.lastValue, this.editor.Document.LayoutMode);
            this.lastValue = this.editor.Document.LayoutMode;
        }

        protected override void ExecuteOverride(object parameter)
        {
            // Flow is only a placeholder. It is applied only when parsing succeeds.
            DocumentLayoutMode layoutMode = Model.DocumentLayoutMode.Flow;
            bool parseSuccessful = false;

            if (parameter is Model.DocumentLayoutMode)
            {
                layoutMode = (Model.DocumentLayoutMode)parameter;
                parseSuccessful = true;
            }
            else if (parameter is string)
            {
                // A string must name a DocumentLayoutMode member. Other text or other parameter
                // types are ignored.
                parseSuccessful = TelerikUtils.EnumTryParse(
                    (string)parameter,
                    out layoutMode);
            }

            if (parseSuccessful)
            {
                this.AssociatedRichTextBox.ChangeLayoutMode(layoutMode);
            }
        }

        protected override void UpdateSpanStyle()
        {
        }

        /// <summary>
        /// Raises the <see cref="LayoutModeChanged"/> event.
        /// </summary>
        /// <param name="oldValue">The previous layout mode.</param>
        /// <param name="newValue">The new layout mode.</param>
        protected virtual void OnLayoutModeChanged(Model.DocumentLayoutMode oldValue, Model.DocumentLayoutMode newValue)
        {
            if (this.LayoutModeChanged != null)
            {
                this.LayoutModeChanged(this, new StylePropertyChangedEventArgs<DocumentLayoutMode>(oldValue, newValue));
            }
        }
    }
}
