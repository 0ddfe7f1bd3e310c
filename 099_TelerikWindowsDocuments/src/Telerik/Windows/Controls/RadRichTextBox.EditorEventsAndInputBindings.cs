/*
 * Raises this rich text control's internal and public events, decides whether a command that
 * change tracking cannot record may run, and builds the shared table of keyboard shortcuts for
 * rich text commands. Most raisers copy the event delegate into a local and invoke it only when it
 * is not null, so a raise with no listeners does nothing. Untrackable commands go through
 * ShouldExecuteUntrackableCommand, which lets subscribers decide first and falls back to asking
 * the user. The key bindings live in one static collection that is filled on the first read of
 * DefaultInputBindings and then reused by every instance. Later RegisterCommand calls append to
 * that same collection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.UI;

namespace Telerik.Windows.Controls
{
    public partial class RadRichTextBox : Control, IDocumentEditorPresenterContainer, IDocumentEditor, ITextInputCommandsHandler
    {
        internal event EventHandler IsSpellCheckingEnabledChanged;
        /// <summary>
        /// The delegate is copied to a local first, so a subscriber removed between the null check
        /// and the call cannot leave a null to invoke.
        /// </summary>
        private void OnIsSpellCheckingEnabledChanged(EventArgs e)
        {
            var handler = this.IsSpellCheckingEnabledChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal event EventHandler IsInHeaderFooterEditModeChanged;
        private void OnIsInHeaderFooterEditModeChanged(EventArgs e)
        {
            EventHandler handler = this.IsInHeaderFooterEditModeChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Occurs when the <see cref="Model.IDocumentDataConsumer.Document"/> needs to know how to resolve an Uri to a Stream.
        /// </summary>
        public event EventHandler<StreamFromUriResolvingEventArgs> StreamFromUriResolving;
        /// <summary>
        /// Protected virtual, so a derived editor can resolve the stream itself or call the base
        /// method to keep raising the public event.
        /// </summary>
        protected virtual void OnStreamFromUriResolving(StreamFromUriResolvingEventArgs e)
        {
            EventHandler<StreamFromUriResolvingEventArgs> handler = this.StreamFromUriResolving;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal event EventHandler ShowMergeFieldsHighlightChanged;
        private void OnShowMergeFieldsHighlightChanged(EventArgs e)
        {
            var handler = this.ShowMergeFieldsHighlightChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Occurs when the active <see cref="DocumentEditor"/> changes.
        /// </summary>
        public event EventHandler<ActiveDocumentEditorChangedEventArgs> ActiveDocumentEditorChanged;
        private void OnActiveDocumentEditorChanged(ActiveDocumentEditorChangedEventArgs e)
        {
            EventHandler<ActiveDocumentEditorChangedEventArgs> handler = this.ActiveDocumentEditorChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        ///  Occurs when a key is pressed and before it is handled by the corresponding element.
        /// </summary>
        public event PreviewEditorKeyEventHandler PreviewEditorKeyDown;

        /// <summary>
        /// Selection markers are hidden before any subscriber runs, so they disappear even when no
        /// handler is attached or a handler marks the key as handled.
        /// </summary>
        protected virtual void OnPreviewEditorKeyDown( PreviewEditorKeyEventArgs e )
        {
            this.HideSelectionMarkers();

            if( this.PreviewEditorKeyDown != null )
            {
                this.PreviewEditorKeyDown( this, e );
            }
        }

        /// <summary>
        /// Occurs when the RadRichTextBox is about to execute a command whose content changes cannot be tracked.
        /// </summary>
        public event EventHandler<UntrackableCommandExecutingEventArgs> UntrackableCommandExecuting;
        protected internal virtual void OnUntrackableCommandExecuting(UntrackableCommandExecutingEventArgs e)
        {
            var handler = this.UntrackableCommandExecuting;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Returns true at once when track changes is off, without raising the event or prompting.
        /// Otherwise subscribers get the description first. If one sets Handled, the dialog is
        /// skipped and whatever ShouldContinue they left is returned. If nobody handles it, a
        /// localized OK/Cancel box is shown. Any result other than OK sets ShouldContinue to false,
        /// while OK leaves the value the event args already held.
        /// </summary>
        private bool ShouldExecuteUntrackableCommand(string description)
        {
            if (!this.IsTrackChangesEnabled)
            {
                return true;
            }

            UntrackableCommandExecutingEventArgs e = new UntrackableCommandExecutingEventArgs(description);
            this.OnUntrackableCommandExecuting(e);
            if (!e.Handled)
            {
                string message = LocalizationManager.GetString("Documents_TrackChanges_UntrackableChange");
                if (MessageBox.Show(message,
                    LocalizationManager.GetString("Documents_TrackChanges_UntrackableChangeTitle"),
                    MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                {
                    e.ShouldContinue = false;
                }
            }

            return e.ShouldContinue;
        }

        internal event EventHandler<MouseButtonEventArgs> NoteReferenceClicked;
        protected virtual void OnNoteReferenceClicked(MouseButtonEventArgs args)
        {
            EventHandler<MouseButtonEventArgs> handler = this.NoteReferenceClicked;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// This explicit interface member is reached only through
        /// IDocumentEditorPresenterContainer. It routes the presenter's click to the overridable
        /// raiser, so derived classes see it too.
        /// </summary>
        void IDocumentEditorPresenterContainer.CallOnNoteReferenceClicked(MouseButtonEventArgs args)
        {
            this.OnNoteReferenceClicked(args);
        }

        /// <summary>
        /// Gets the default input collection of bindings.
        /// </summary>
        public static InputBindingCollection DefaultInputBindings
        {
            get
            {
                // Built lazily on first read. Because the collection is static, all RadRichTextBox
                // instances share it and it is populated once.
                if (defaultInputBindings == null)
                {
                    // The field must be assigned before the registrations below, because
                    // RegisterCommand reads this same property. With the field still null, it
                    // would enter this block again and recurse.
                    defaultInputBindings = new InputBindingCollection();

                    // Tab moves forward, Shift+Tab moves backward, and Ctrl+Tab inserts a literal
                    // tab character as text.
                    RegisterCommand(RichTextBoxCommands.TabForward, Key.Tab, commandParameter: TabCommandBehaviors.Default);
                    RegisterCommand(RichTextBoxCommands.TabBackward, Key.Tab, ModifierKeys.Shift, TabCommandBehaviors.Default);
                    RegisterCommand(RichTextBoxCommands.InsertText, Key.Tab, ModifierKeys.Control, "\t");
                    RegisterCommand(RichTextBoxCommands.ExitHeaderFooterEditMode, Key.Escape);

                    // These helpers bind only Control plus the key, with no Shift or Alt added.
                    // For example, Copy becomes Ctrl+C and ToggleUnderline becomes Ctrl+U.
                    RegisterCommandWithCtrlOrApplePlusShift(RichTextBoxCommands.ToggleBold, Key.B);
                    RegisterCommandWithCtrlOrApplePlusAlt(RichTextBoxCommands.ToggleUnderline, Key.U);
                    RegisterCommandWithCtrlOrApplePlusAlt(RichTextBoxCommands.ToggleItalic, Key.I);
                    RegisterCommandWithCtrlOrApple(RichTextBoxCommands.Cut, Key.X);
                    RegisterCommandWithCtrlOrApplePlusShift(RichTextBoxCommands.Copy, Key.C);
                    RegisterCommandWithCtrlOrApplePlusShift(RichTextBoxCommands.Paste, Key.V);
                    RegisterCommandWithCtrlOrApple(RichTextBoxCommands.Undo, Key.Z);
                    RegisterCommandWithCtrlOrApple(RichTextBoxCommands.Redo, Key.Y);
                    RegisterCommandWithCtrlOrApple(RichTextBoxCommands.ClearFormatting, Key.Space);

                    // Delete and Backspace both run Delete. The boolean parameter is false for the
                    // Delete key and true for each Backspace gesture, so the command receives a
                    // value that tells them apart.
                    RegisterCommand(RichTextBoxCommands.Delete, Key.Delete, ModifierKeys.None, false);
                    RegisterCommand(RichTextBoxCommands.Delete, Key.Back, ModifierKeys.None, true);
                    RegisterCommand(RichTextBoxCommands.Delete, Key.Back, ModifierKeys.Shift, true);
                    RegisterCommand(RichTextBoxCommands.Delete, Key.Back, ModifierKeys.Control, true);

                    // These are two distinct gestures on the same key: Ctrl+Shift+Add toggles
                    // subscript and Ctrl+Add toggles superscript.
                    RegisterCommand(RichTextBoxCommands.ToggleSubscript, Key.Add, ModifierKeys.Control | ModifierKeys.Shift);
                    RegisterCommand(RichTextBoxCommands.ToggleSuperscript, Key.Add, ModifierKeys.Control);

                    // Each alignment is bound twice, once with Ctrl and once with Ctrl+Alt, to the
                    // same RadTextAlignment value.
                    RegisterCommand(RichTextBoxCommands.ChangeTextAlignment, Key.J, ModifierKeys.Control, RadTextAlignment.Justify);
                    RegisterCommand(RichTextBoxCommands.ChangeTextAlignment, Key.J, ModifierKeys.Alt | ModifierKeys.Control, RadTextAlignment.Justify);
                    RegisterCommand(RichTextBoxCommands.ChangeTextAlignment, Key.R, ModifierKeys.Control, RadTextAlignment.Right);
                    RegisterCommand(RichTextBoxCommands.ChangeTextAlignment, Key.R, ModifierKeys.Alt | ModifierKeys.Control, RadTextAlignment.Right);
                    RegisterCommand(RichTextBoxCommands.ChangeTextAlignment, Key.L, ModifierKeys.Control, RadTextAlignment.Left);
                    RegisterCommand(RichTextBoxCommands.ChangeTextAlignment, Key.L, ModifierKeys.Alt | ModifierKeys.Control, RadTextAlignment.Left);
                    RegisterCommand(RichTextBoxCommands.ChangeTextAlignment, Key.E, ModifierKeys.Control, RadTextAlignment.Center);
                    RegisterCommand(RichTextBoxCommands.ChangeTextAlignment, Key.E, ModifierKeys.Alt | ModifierKeys.Control, RadTextAlignment.Center);

                    RegisterCommandWithCtrlOrApple(RichTextBoxCommands.SelectAll, Key.A);

                    // Each call adds the gesture plus its Shift variant with the same direction.
                    // For example, Ctrl+Left yields both Ctrl+Left and Ctrl+Shift+Left, and both
                    // pass PreviousWord.
                    RegisterCommandOrShift(RichTextBoxCommands.MoveCaret, Key.Left, commandParameter: MoveCaretDirections.Previous);
                    RegisterCommandOrShift(RichTextBoxCommands.MoveCaret, Key.Left, ModifierKeys.Control, MoveCaretDirections.PreviousWord);
                    RegisterCommandOrShift(RichTextBoxCommands.MoveCaret, Key.Right, commandParameter: MoveCaretDirections.Next);
                    RegisterCommandOrShift(RichTextBoxCommands.MoveCaret, Key.Right, ModifierKeys.Control, MoveCaretDirections.NextWord);
                    RegisterCommandOrShift(RichTextBoxCommands.MoveCaret, Key.Up, commandParameter: MoveCaretDirections.Up);
                    RegisterCommandOrShift(RichTextBoxCommands.MoveCaret, Key.Down, commandParameter: MoveCaretDirections.Down);
                    RegisterCommandOrShift(RichTextBoxCommands.MoveCaret, Key.Up, ModifierKeys.Control, MoveCaretDirections.ParagraphStart);
                    RegisterCommandOrShift(RichTextBoxCommands.MoveCaret, Key.Down, ModifierKeys.Control, MoveCaretDirections.ParagraphEnd);
                    RegisterCommandOrShift(RichTextBoxCommands.MoveCaret, Key.Home, commandParameter: MoveCaretDirections.Home);
                    RegisterCommandOrShift(RichTextBoxCommands.MoveCaret, Key.Home, ModifierKeys.Control, MoveCaretDirections.DocumentStart);
                    RegisterCommandOrShift(RichTextBoxCommands.MoveCaret, Key.End, commandParameter: MoveCaretDirections.End);
                    RegisterCommandOrShift(RichTextBoxCommands.MoveCaret, Key.End, ModifierKeys.Control, MoveCaretDirections.DocumentEnd);
                    RegisterCommandOrShift(RichTextBoxCommands.MoveCaret, Key.Prior, commandParameter: MoveCaretDirections.PageUp);
                    RegisterCommandOrShift(RichTextBoxCommands.MoveCaret, Key.Next, commandParameter: MoveCaretDirections.PageDown);

                    RegisterCommand(RichTextBoxCommands.ShowFindReplaceDialog, Key.F, ModifierKeys.Control);
                    RegisterCommandWithCtrlOrApplePlusAlt(RichTextBoxCommands.ShowFontPropertiesDialog, Key.D);
                    RegisterCommandWithCtrlOrApplePlusAlt(RichTextBoxCommands.ShowInsertHyperlinkDialog, Key.K);

                    // Return is bound three ways by modifier: Ctrl inserts a page break, Shift a
                    // line break, and Ctrl+Shift a column break.
                    RegisterCommandWithCtrlOrApple(RichTextBoxCommands.InsertPageBreak, Key.Return);
                    RegisterCommand(RichTextBoxCommands.InsertLineBreak, Key.Return, ModifierKeys.Shift);
                    RegisterCommand(RichTextBoxCommands.InsertColumnBreak, Key.Return, ModifierKeys.Control | ModifierKeys.Shift);

                    // Key.D8 is the 8 key on the main keyboard row.
                    RegisterCommand(RichTextBoxCommands.ToggleFormattingSymbols, Key.D8, ModifierKeys.Control | ModifierKeys.Shift);

                    RegisterCommand(RichTextBoxCommands.ShowSpellCheckingDialog, Key.F7);

                    RegisterCommand(RichTextBoxCommands.IncrementFontSize, Key.OemPeriod, ModifierKeys.Control | ModifierKeys.Shift);

                    RegisterCommand(RichTextBoxCommands.DecrementFontSize, Key.OemComma, ModifierKeys.Control | ModifierKeys.Shift);
                }
                return defaultInputBindings;
            }
        }

        /// <summary>
        /// This public entry point appends to the shared static collection, so bindings added here
        /// affect every instance. It goes through the property rather than the field, which builds
        /// the defaults first when it is called before any read. No check for an existing binding
        /// with the same gesture is made here.
        /// </summary>
        public static void RegisterCommand(RoutedCommand command, Key key, ModifierKeys modifierKeys = ModifierKeys.None, object commandParameter = null)
        {
            DefaultInputBindings.Add(new KeyBinding(command, new KeyGesture(key, modifierKeys)) { CommandParameter = commandParameter });
        }

        /// <summary>
        /// Registers the same command and parameter twice: once with the given modifiers and once
        /// with Shift added to them.
        /// </summary>
        private static void RegisterCommandOrShift(RoutedCommand command, Key key, ModifierKeys modifierKeys = ModifierKeys.None, object commandParameter = null)
        {
            RegisterCommand(command, key, modifierKeys, commandParameter);
            RegisterCommand(command, key, modifierKeys | ModifierKeys.Shift, commandParameter);
        }

        /// <summary>
        /// Writes to the field directly, so it relies on the DefaultInputBindings getter having
        /// already assigned the collection. It is called only from that getter, and the binding
        /// gets no command parameter.
        /// </summary>
        private static void RegisterCommandWithCtrlOrApple(RoutedCommand command, Key key)
        {
            defaultInputBindings.Add(new KeyBinding(command, new KeyGesture(key, ModifierKeys.Control)));
        }

        /// <summary>
        /// Binds Control plus the key only, the same gesture this key would get from
        /// RegisterCommandWithCtrlOrApple.
        /// </summary>
        private static void RegisterCommandWithCtrlOrApplePlusShift(RoutedCommand command, Key key)
        {
            defaultInputBindings.Add(new KeyBinding(command, new KeyGesture(key, ModifierKeys.Control)));
        }

        /// <summary>
        /// Also binds Control plus the key only. For example, ShowInsertHyperlinkDialog becomes
        /// Ctrl+K.
        /// </summary>
        private static void RegisterCommandWithCtrlOrApplePlusAlt(RoutedCommand command, Key key)
        {
            defaultInputBindings.Add(new KeyBinding(command, new KeyGesture(key, ModifierKeys.Control)));
        }
    }
}
