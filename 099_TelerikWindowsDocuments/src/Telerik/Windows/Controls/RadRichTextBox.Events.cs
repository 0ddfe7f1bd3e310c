namespace Telerik.Windows.Controls
{
    using System;
    using Telerik.Windows.Documents;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.RichTextBoxCommands;
    using Telerik.Windows.Documents.UI;
    using System.Windows.Markup;
    using Telerik.Licensing;
    using Telerik.Windows.Controls.GridView;
    using System.Windows.Controls.Primitives;
    using System.Windows.Controls;
    using Telerik.Windows.Documents.Commands;
    using System.Windows;

    public partial class RadRichTextBox : Control, IDocumentEditorPresenterContainer, IDocumentEditor, ITextInputCommandsHandler
    {
        /// <summary>
        /// Occurs each time the protection state has changed (IsProtected or IsUnprotected).
        /// </summary>
        public event EventHandler ProtectionStateChanged;

        /// <summary>
        /// Called each time the protection state has changed (IsProtected or IsUnprotected).
        /// </summary>
        protected virtual void OnProtectionStateChanged()
        {
            if (this.ProtectionStateChanged != null)
            {
                // Fired for both transitions, to protected and to unprotected. Handlers must read
                // the current state to tell which one happened.
                this.ProtectionStateChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs each time the document has changed.
        /// </summary>
        public event EventHandler DocumentChanged;

        /// <summary>
        /// Called each time the document has changed.
        /// </summary>
        protected virtual void OnDocumentChanged()
        {
            if (this.DocumentChanged != null)
            {
                this.DocumentChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs when the DocumentLayoutMode property of the Document changes.
        /// </summary>
        public event EventHandler DocumentLayoutModeChanged;

        /// <summary>
        /// Called when the DocumentLayoutMode property of the Document changes.
        /// </summary>
        protected virtual void OnDocumentLayoutModeChanged()
        {
            // The visual state is updated before the event is raised, so handlers already see the
            // visuals for the new layout mode.
            this.UpdateVisualState(true);

            if (this.DocumentLayoutModeChanged != null)
            {
                this.DocumentLayoutModeChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs each time the document content has changed.
        /// </summary>
        public event EventHandler DocumentContentChanged;

        /// <summary>
        /// Called each time the document content has changed.
        /// </summary>
        protected virtual void OnDocumentContentChanged()
        {
            if (this.DocumentContentChanged != null)
            {
                this.DocumentContentChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs each time the document presentation has changed.
        /// </summary>
        public event EventHandler<PresentationChangedEventArgs> DocumentPresentationChanged;

        /// <summary>
        /// Called each time the document presentation has changed.
        /// </summary>
        protected virtual void OnDocumentPresentationChanged(PresentationChangedEventArgs e)
        {
            if (this.DocumentPresentationChanged != null)
            {
                // The caller's PresentationChangedEventArgs instance is forwarded as is, without
                // being copied.
                this.DocumentPresentationChanged(this, e);
            }
        }

        /// <summary>
        /// Occurs each time the document is arranged.
        /// </summary>
        public event EventHandler DocumentArranged;

        /// <summary>
        /// Called each time the document is arranged.
        /// </summary>
        protected virtual void OnDocumentArranged()
        {
            if (this.DocumentArranged != null)
            {
                this.DocumentArranged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs each time the current span style has changed.
        /// </summary>
        public event EventHandler CurrentSpanStyleChanged;
        
        /// <summary>
        /// Raises the <see cref="E:Telerik.Windows.Controls.RadRichTextBox.CurrentSpanStyleChanged" /> event.
        /// </summary>
        protected virtual void OnCurrentSpanStyleChanged()
        {
            // While style change events are suspended, this returns before anything is raised, so
            // CurrentEditingStyleChanged is also silenced for span style changes, not just
            // CurrentSpanStyleChanged.
            if (this.suspendStyleChangeEvents)
            {
                return;
            }

            if (this.CurrentSpanStyleChanged != null)
            {
                this.CurrentSpanStyleChanged(this, EventArgs.Empty);
            }

            // The editing style is derived from both span and paragraph styles, so it is raised
            // after the span event on every unsuspended change, even when CurrentSpanStyleChanged
            // has no subscribers.
            this.OnCurrentEditingStyleChanged();
        }
  
        /// <summary>
        /// Occurs each time the current paragraph style has changed.
        /// </summary>
        public event EventHandler CurrentParagraphStyleChanged;

        /// <summary>
        /// Raises the <see cref="E:Telerik.Windows.Controls.RadRichTextBox.CurrentParagraphStyleChanged" /> event.
        /// </summary>
        protected virtual void OnCurrentParagraphStyleChanged()
        {
            // Same suspension rule as for span styles: a suspended paragraph style change raises
            // neither this event nor CurrentEditingStyleChanged.
            if (this.suspendStyleChangeEvents)
            {
                return;
            }

            if (this.CurrentParagraphStyleChanged != null)
            {
                this.CurrentParagraphStyleChanged(this, EventArgs.Empty);
            }

            // Raised after CurrentParagraphStyleChanged, so handlers of the combined event run
            // after handlers of the specific one.
            this.OnCurrentEditingStyleChanged();
        }

        /// <summary>
        /// Occurs each time the current editing style has changed.
        /// </summary>
        public event EventHandler CurrentEditingStyleChanged;

        /// <summary>
        /// Raises the <see cref="E:Telerik.Windows.Controls.RadRichTextBox.CurrentEditingStyleChanged" /> event.
        /// </summary>
        protected virtual void OnCurrentEditingStyleChanged()
        {
            if (this.CurrentEditingStyleChanged != null)
            {
                this.CurrentEditingStyleChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs each time the selected layout box has changed.
        /// </summary>
        public event EventHandler<SelectedLayoutBoxChangedEventArgs> SelectedLayoutBoxChanged;

        internal virtual void OnSelectedLayoutBoxChanged(LayoutBox layoutBoxNode)
        {
            if (this.SelectedLayoutBoxChanged != null)
            {
                // The event arguments are created only when there is at least one subscriber, so
                // no allocation happens otherwise.
                this.SelectedLayoutBoxChanged(this, new SelectedLayoutBoxChangedEventArgs(layoutBoxNode));
            }
        }

        /// <summary>
        /// Occurs each time the scale factor has changed.
        /// </summary>
        public event EventHandler ScaleFactorChanged;

        /// <summary>
        /// Called each time the scale factor has changed.
        /// </summary>
        protected virtual void OnScaleFactorChanged()
        {
            if (this.ScaleFactorChanged != null)
            {
                this.ScaleFactorChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs each time the current page has changed.
        /// </summary>
        public event EventHandler CurrentVisiblePageChanged;

        /// <summary>
        /// Called each time the current visible page has changed.
        /// </summary>
        protected virtual void OnCurrentVisiblePageChanged()
        {
            if (this.CurrentVisiblePageChanged != null)
            {
                this.CurrentVisiblePageChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs when an error occurs during the execution of a command.
        /// </summary>        
        public event EventHandler<CommandErrorEventArgs> CommandError;

        /// <summary>
        /// Called when an error occurs during the execution of a command.
        /// </summary>
        protected internal virtual void OnCommandError(CommandErrorEventArgs args)
        {
            // Protected internal so that command execution code inside the library can report
            // failures through the control's event.
            if (this.CommandError != null)
            {
                this.CommandError(this, args);
            }
        }

        /// <summary>
        /// Occurs each time the comment is about to be displayed.
        /// </summary>
        public event EventHandler<CommentShowingEventArgs> CommentShowing;

        /// <summary>
        /// Called each time the comment is about to be displayed.
        /// </summary>
        /// <param name="e">The <see cref="CommentShowingEventArgs"/> instance containing the event data.</param>
        protected virtual void OnCommentShowing(CommentShowingEventArgs e)
        {
            if (this.CommentShowing != null)
            {
                // Handlers receive the instance passed in, so any changes they make to it are
                // visible to the caller that shows the comment.
                this.CommentShowing(this, e);
            }
        }

        /// <summary>
        /// Occurs each time the execution of a command is started.
        /// </summary>  
        public event EventHandler<CommandExecutingEventArgs> CommandExecuting;

        /// <summary>
        /// Called when the execution of a command is started.
        /// </summary>
        protected internal virtual void OnCommandExecuting(CommandExecutingEventArgs e)
        {
            // Handlers receive the same argument instance that the command execution code passed
            // in, so any state they set on it is visible to that caller.
            if (this.CommandExecuting != null)
            {
                this.CommandExecuting(this, e);
            }
        }

        /// <summary>
        /// Occurs each time the execution of a command is finished.
        /// </summary>          
        public event EventHandler<CommandExecutedEventArgs> CommandExecuted;

        /// <summary>
        /// Called when the execution of a command is finished.
        /// </summary>
        protected internal virtual void OnCommandExecuted(CommandExecutedEventArgs e)
        {
            // Raised once execution of a command has finished. It is paired with CommandExecuting
            // for the same command.
            if (this.CommandExecuted != null)
            {
                this.CommandExecuted(this, e);
            }
        }

        /// <summary> 
        /// Moves the focus to the caret of the active editor presenter, or to the control itself when there is none.
        /// </summary>
        public void Focus()
        {
            // With a presenter present, focus goes to its caret rather than to the control. That
            // way typing reaches the editor at once.
            if (this.ActiveEditorPresenter != null)
            {
                this.ActiveEditorPresenter.FocusCaret();
            }
            else
            {
                // Without an active presenter there is no caret, so the control itself takes
                // focus. OnGotFocus then finds no presenter to forward to.
                base.Focus();
            }
        }

        /// <summary>
        /// Provides handling for the GotFocus event.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);

            // Only when the control itself received focus, and not one of its inner elements, is
            // focus forwarded to the caret. Focus that already landed inside the presenter is left
            // where it is.
            if (e.OriginalSource == this && this.ActiveEditorPresenter != null)
            {
                this.ActiveEditorPresenter.FocusCaret();
            }

            // Set after the caret has been focused, so the visual state update below reflects the
            // focused state.
            this.isFocused = true;
            this.UpdateVisualState(true);
        }

        /// <summary>
        /// Occurs when a hyperlink, containing field, TOC entry or index entry is clicked. 
        /// </summary>
        public event EventHandler<HyperlinkClickedEventArgs> HyperlinkClicked;

        /// <summary>
        /// Raises the <see cref="E:Telerik.Windows.Controls.RadRichTextBox.HyperlinkClicked" /> event.
        /// </summary>
        /// <param name="sender">The string representing the target of the hyperlink when clicked</param>
        /// <param name="eventArgs">The <see cref="T:Telerik.Windows.Documents.Model.HyperlinkClickedEventArgs" /> instance containing the event data</param>
        protected virtual void OnHyperlinkClicked(object sender, HyperlinkClickedEventArgs eventArgs)
        {
            if (this.HyperlinkClicked != null)
            {
                // The caller's sender is passed through unchanged rather than this control, so
                // subscribers see the object that reported the click.
                this.HyperlinkClicked(sender, eventArgs);
            }
        }

        public event EventHandler<MergeFieldToStringConvertingEventArgs> MergeFieldToStringConverting;

        protected virtual void OnMergeFieldToStringConverting(object sender, MergeFieldToStringConvertingEventArgs e)
        {
            if (this.MergeFieldToStringConverting != null)
            {
                // Subscribers always receive this control as the sender, whatever sender was
                // passed in.
                this.MergeFieldToStringConverting(this, e);
            }
        }

        public event EventHandler IsReadOnlyChanged;

        protected virtual void OnIsReadOnlyChanged(EventArgs e)
        {
            if (this.IsReadOnlyChanged != null)
            {
                // The caller's EventArgs instance is forwarded as is, rather than EventArgs.Empty.
                this.IsReadOnlyChanged(this, e);
            }
        }

        /// <summary>
        /// Occurs when printing of the RadRichTextBox control starts.
        /// </summary>
        public event EventHandler PrintStarted;

        /// <summary>
        /// Raises the <see cref="E:Telerik.Windows.Controls.RadRichTextBox.PrintStarted" /> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data</param>        
        protected virtual void OnPrintStarted(EventArgs e)
        {
            if (this.PrintStarted != null)
            {
                // The caller's EventArgs instance is forwarded as is.
                this.PrintStarted(this, e);
            }
        }

        /// <summary>
        /// Occurs after the RadRichTextBox control is printed.
        /// </summary>
        public event EventHandler<PrintCompletedEventArgs> PrintCompleted;

        /// <summary>
        /// Raises the <see cref="E:Telerik.Windows.Controls.RadRichTextBox.PrintCompleted" /> event.
        /// </summary>
        /// <param name="e">The <see cref="T:Telerik.Windows.Documents.UI.PrintCompletedEventArgs" /> instance containing the event data</param>        
        protected virtual void OnPrintCompleted(PrintCompletedEventArgs e)
        {
            if (this.PrintCompleted != null)
            {
                // Raised before the print is traced, and whether or not anyone is subscribed to
                // this event.
                this.PrintCompleted(this, e);
            }

            // Tracing runs only after all PrintCompleted handlers return. If a handler throws,
            // this call is skipped.
            Documents.Analytics.RichTextBoxAnalyticsHelper.TracePrint(this);
        }
    }
}
