using System;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.RichTextBoxCommands.ContextListeners;
using Telerik.Windows.Documents.UI;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Represents the base class for all commands that can be executed by the RadRichTextBox control.
    /// </summary>
    public abstract class RichTextBoxCommandBase : ICommand
    {
        private RadRichTextBox associatedRichTextBox;
        private bool canExecuteRespectingRanges;
        private readonly DocumentContextListener contextListener;
        private bool enabled;

        /// <summary>
        /// Called when [execute].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected abstract void ExecuteOverride(object parameter);

        /// <summary>
        /// Gets or sets the associated rich text box.
        /// </summary>
        /// <value>The associated rich text box.</value>
        public RadRichTextBox AssociatedRichTextBox
        {
            get
            {
                return this.associatedRichTextBox;
            }
            private set
            {
                // CanExecute is sampled before and after the swap so that CanExecuteChanged is
                // raised only when the result actually changes.
                if (this.associatedRichTextBox != value)
                {
                    bool canExecute = this.CanExecute(null);

                    if (this.associatedRichTextBox != null)
                    {
                        // Handlers are detached from the old editor before the field changes.
                        // Otherwise the old editor would keep this command alive and keep
                        // notifying it.
                        this.DetachFromEvents(this.associatedRichTextBox);
                    }

                    this.associatedRichTextBox = value;

                    if (this.associatedRichTextBox != null)
                    {
                        this.AttachToEvents(this.associatedRichTextBox);
                    }

                    bool newCanExecute = this.CanExecute(null);
                    if (canExecute != newCanExecute)
                    {
                        this.OnCanExecuteChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this command can be executed in read-only mode.
        /// If this property returns false, then it's automatically disabled when the AssociatedRichTextBox is in read-only mode.
        /// </summary>
        protected virtual bool CanExecuteInReadOnlyMode
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this command can execute inside read-only document ranges.
        /// </summary>
        protected virtual bool CanExecuteInReadOnlyRange
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this command removes text from the document 
        /// and cannot execute when there is an end note separator directly to the right of this range.
        /// </summary>
        protected virtual bool IsDeletingCommand
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the can execute behavior when document is ptotected.
        /// </summary>
        /// <value>The can execute behavior.</value>
        protected virtual CanExecuteBehaviorInProtectedDocument CanExecuteBehaviorInProtectedDocument
        {
            get
            {
                return CanExecuteBehaviorInProtectedDocument.InPermissionRange;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this command can change the position of the caret.
        /// </summary>
        protected virtual bool ShouldFocusCaretAfterExecute
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the target positions supported by the command.
        /// </summary>
        protected virtual CommandTargets SupportedTargets
        {
            get
            {
                return CommandTargets.Note;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this command can be executed.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this command can be executed; otherwise, <c>false</c>. Default is <c>true</c>.
        /// </value>
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                if (this.enabled != value)
                {
                    this.enabled = value;
                    this.OnCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RichTextBoxCommandBase"/> class.
        /// </summary>
        /// <param name="editor">The associated rich text box.</param>
        public RichTextBoxCommandBase(RadRichTextBox editor)
        {
            // Enabled must be true before the editor is assigned, or the CanExecute comparison
            // made in the setter would be based on a disabled command.
            this.Enabled = true;
            this.AssociatedRichTextBox = editor;

            // This cached value is computed after AssociatedRichTextBox is set, because the
            // permission check reads that editor's document. A null editor throws here.
            this.canExecuteRespectingRanges = this.CanExecuteRespectingRanges();

            // The subscription is a lambda that is never removed, so it stays on the constructor's
            // editor even if AssociatedRichTextBox changes.
            if (this.CanExecuteBehaviorInProtectedDocument != CanExecuteBehaviorInProtectedDocument.DocumentContentIsEditable)
            {
                this.AssociatedRichTextBox.ProtectionStateChanged += (sender, e) => this.UpdateCanExecute();
            }

            // The listener re-evaluates range permissions when the selection or caret moves. It is
            // bound to the constructor's editor.
            this.contextListener = new SelectionAndPositionContextListener(editor, this.UpdateCanExecute);
        }

        private void radRichTextBox_CurrentSpanStyleChanged(object sender, EventArgs e)
        {
            // The style update runs only while the caret has a layout box. Both style events
            // funnel into UpdateSpanStyle.
            if (this.associatedRichTextBox.Document.CaretPosition.GetCurrentInlineBox() != null)
            {
                this.UpdateSpanStyle();
            }
        }

        private void radRichTextBox_CurrentParagraphStyleChanged(object sender, EventArgs e)
        {
            if (this.associatedRichTextBox.Document.CaretPosition.GetCurrentParagraphBox() != null)
            {
                this.UpdateSpanStyle();
            }
        }

        private void radRichTextBox_IsReadOnlyChanged(object sender, EventArgs e)
        {
            // Commands that are allowed in read-only mode are unaffected by the toggle, so no
            // notification is raised for them.
            if (!this.CanExecuteInReadOnlyMode)
            {
                this.OnCanExecuteChanged();
            }
        }

        private void radRichTextBox_ActiveDocumentEditorChanged(object sender, ActiveDocumentEditorChangedEventArgs e)
        {
            this.UpdateSectionStyle();
            // Commands that support every target pass the target checks in CanExecute in any
            // editor, so they skip the notification here.
            if (this.SupportedTargets != (CommandTargets.DocumentBody | CommandTargets.HeaderFooter | CommandTargets.Comment | CommandTargets.Note))
            {
                this.OnCanExecuteChanged();
            }
        }

        private void radRichTextBox_DocumentPresentationChanged(object sender, System.EventArgs e)
        {
            if (this.AssociatedRichTextBox.Document.CaretPosition.GetCurrentSectionBox() != null)
            {
                this.UpdateSectionStyle();
            }
        }

        private bool CanExecuteRespectingRanges()
        {
            return PermissionChecker.CanExecuteRespectingRanges(this.associatedRichTextBox.Document, this.CanExecuteBehaviorInProtectedDocument, !CanExecuteInReadOnlyRange, this.IsDeletingCommand, this.IsDeletingCommand);
        }

        /// <summary>
        /// CanExecuteChanged is raised only when the cached range result flips, which keeps the
        /// number of notifications low on every caret move.
        /// </summary>
        private void UpdateCanExecute()
        {
            bool newCanExecuteRespectingRanges = this.CanExecuteRespectingRanges();
            bool shouldUpdateCanExecute = !(this.canExecuteRespectingRanges == newCanExecuteRespectingRanges);
            this.canExecuteRespectingRanges = newCanExecuteRespectingRanges;

            if (shouldUpdateCanExecute)
            {
                this.OnCanExecuteChanged();
            }
        }

        #region ICommand members

        /// <summary>
        /// When implemented and returning true, indicates that this command can be executed.
        /// </summary>
        /// <param name="parameter">Any optional parameter that may be required for the operation.</param>
        /// <returns>Return true, if the command can be executed, otherwise return false.</returns>
        public bool CanExecute(object parameter)
        {
            // The checks run from cheapest to most specific. Any failure short-circuits before
            // CanExecuteOverride is called.
            if (this.AssociatedRichTextBox == null || !this.Enabled)
            {
                return false;
            }

            // This uses the cached value from the latest UpdateCanExecute call, not a fresh
            // permission check.
            if (!this.canExecuteRespectingRanges)
            {
                return false;
            }

            if (this.AssociatedRichTextBox.IsReadOnly && !this.CanExecuteInReadOnlyMode)
            {
                return false;
            }

            // SupportedTargets is a flags value. A command has to opt in to each editing context
            // it works in.
            if (this.AssociatedRichTextBox.IsInHeaderFooterEditMode && !this.SupportedTargets.HasFlag(CommandTargets.HeaderFooter))
            {
                return false;
            }

            if (this.AssociatedRichTextBox.SelectedComment != null && !this.SupportedTargets.HasFlag(CommandTargets.Comment))
            {
                return false;
            }

            if (this.AssociatedRichTextBox.SelectedNote != null && !this.SupportedTargets.HasFlag(CommandTargets.Note))
            {
                return false;
            }

            if (this.AssociatedRichTextBox == null)
            {
                return false;
            }

            return this.CanExecuteOverride(parameter);
        }

        /// <summary>
        /// When implemented by a derived class, this method gives the derived class a chance to validate the command execution.
        /// </summary>
        /// <param name="parameter">Any optional parameter that may be required for the operation.</param>
        /// <returns>Return true, if the command can be executed, otherwise return false.</returns>
        protected virtual bool CanExecuteOverride(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public void Execute()
        {
            this.Execute(null);
        }

        /// <summary>
        /// When implemented, this method executes the implemented action.
        /// </summary>
        /// <param name="parameter">Any optional parameter that may be required for the operation.</param>
        public void Execute(object parameter)
        {
            this.Execute(parameter, this.ShouldFocusCaretAfterExecute);
        }

        /// <summary>
        /// When implemented, this method executes the implemented action.
        /// </summary>
        /// <param name="parameter">Any optional parameter that may be required for the operation.</param>
        /// <param name="focusCaret">Indicates whether the caret should be focused after the execute operation.</param>
        public void Execute(object parameter, bool focusCaret)
        {
            // Any exception, whether thrown by the Executing handlers, the command itself or
            // focusing, is routed to OnCommandError and never reaches the caller. Executed is not
            // raised in that case.
            try
            {
                CommandExecutingEventArgs args = new CommandExecutingEventArgs(this, parameter);
                this.AssociatedRichTextBox.OnCommandExecuting(args);

                // A handler can cancel the command, and then nothing runs and the Executed event
                // is not raised.
                if (args.Cancel)
                {
                    return;
                }

                this.ExecuteOverride(parameter);

                if (focusCaret)
                {
                    this.AssociatedRichTextBox.ActiveEditor.Focus();
                }

                this.AssociatedRichTextBox.OnCommandExecuted(new CommandExecutedEventArgs(this, parameter));
            }
            catch (Exception ex)
            {
                CommandErrorEventArgs args = new CommandErrorEventArgs(ex);
                this.AssociatedRichTextBox.OnCommandError(args);
            }
        }

        /// <summary>
        /// Updates the span style.
        /// </summary>
        protected virtual void UpdateSpanStyle()
        {
        }

        /// <summary>
        /// Updates the section style.
        /// </summary>
        protected virtual void UpdateSectionStyle()
        {
        }

        /// <summary>
        /// Gets the current paragraph style.
        /// </summary>
        /// <returns></returns>
        protected Paragraph GetCurrentParagraphStyle()
        {
            if (this.AssociatedRichTextBox == null)
            {
                return new Paragraph();
            }

            // When no editor is attached, new default style objects are returned instead of null,
            // so callers never need a null check.
            return this.AssociatedRichTextBox.CurrentParagraphStyle;
        }

        /// <summary>
        /// Gets the current span style.
        /// </summary>
        /// <returns></returns>
        protected Span GetCurrentSpanStyle()
        {
            if (this.AssociatedRichTextBox == null)
            {
                return new Span();
            }

            return this.AssociatedRichTextBox.CurrentSpanStyle;
        }

        /// <summary>
        /// Gets the current section style.
        /// </summary>
        /// <returns></returns>
        protected Section GetCurrentSectionStyle()
        {
            Section result = null;
            if (this.AssociatedRichTextBox != null)
            {
                result = this.AssociatedRichTextBox.GetCurrentSection();
            }

            // This falls back to a default section when there is no editor or no current section.
            return result ?? new Section();
        }

        private void AttachToEvents(RadRichTextBox radRichTextBox)
        {
            radRichTextBox.CurrentSpanStyleChanged += this.radRichTextBox_CurrentSpanStyleChanged;
            radRichTextBox.CurrentParagraphStyleChanged += this.radRichTextBox_CurrentParagraphStyleChanged;
            radRichTextBox.IsReadOnlyChanged += this.radRichTextBox_IsReadOnlyChanged;
            radRichTextBox.ActiveDocumentEditorChanged += this.radRichTextBox_ActiveDocumentEditorChanged;
            radRichTextBox.DocumentPresentationChanged += this.radRichTextBox_DocumentPresentationChanged;
        }

        private void DetachFromEvents(RadRichTextBox radRichTextBox)
        {
            // This must mirror AttachToEvents exactly; the order of removal does not matter.
            radRichTextBox.CurrentSpanStyleChanged -= this.radRichTextBox_CurrentSpanStyleChanged;
            radRichTextBox.CurrentParagraphStyleChanged -= this.radRichTextBox_CurrentParagraphStyleChanged;
            radRichTextBox.IsReadOnlyChanged -= this.radRichTextBox_IsReadOnlyChanged;
            radRichTextBox.DocumentPresentationChanged -= this.radRichTextBox_DocumentPresentationChanged;
            radRichTextBox.ActiveDocumentEditorChanged -= this.radRichTextBox_ActiveDocumentEditorChanged;
        }

        /// <summary>
        /// Occurs when a change has been made that may affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Called when [can execute changed].
        /// </summary>
        protected void OnCanExecuteChanged()
        {
            // The delegate is read twice, so a handler removed between the check and the call
            // could cause a failure.
            if (this.CanExecuteChanged != null)
            {
                this.CanExecuteChanged(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
