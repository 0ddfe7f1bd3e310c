/*
 * Hosts an embedded RadRichTextBox that edits a note's body and places it over the note's area in
 * the layout. GetUIElements creates the editor from the update context's object pool on first use,
 * subscribes focus, note-reference-click and owner-synchronization handlers, and copies the
 * owner's settings. Arrange then positions and sizes the editor from the note layout info that
 * subclasses supply, and ReleaseElements removes the handlers and returns the editor to the pool.
 * CurrentUpdateContext is stored by GetUIElements and UpdateUI and read by the layout lookup,
 * Arrange, the click and focus handlers and ReleaseElements, so GetUIElements has to run before
 * any of them. Focus changes move the owner's SelectedNote and active editor between this note and
 * the main document.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.UI.Layers;

namespace Telerik.Windows.Documents.UI.UIProviders
{
    public abstract class NoteUIProviderBase : IUIProvider
    {
        private IDocumentEditorPresenterContainer ownerPresenter;

        public abstract bool IsRemoved { get; }

        protected RadRichTextBox Editor { get; private set; }

        protected abstract Note Note { get; }

        public UILayerUpdateContext CurrentUpdateContext { get; private set; }

        public Model.RectangleF BoundingRectangle
        {
            get
            {
                var layoutInfo = this.GetNoteLayoutInfo();
                if (layoutInfo != null)
                {
                    return layoutInfo.ContainingSectionBox.ControlBoundingRectangle;
                }

                // When the note has no layout info, a 1x1 rectangle at float.MinValue on both axes
                // is returned instead of null.
                return new RectangleF(float.MinValue, float.MinValue, 1, 1);
            }
        }

        public IUILayer ContainingLayer
        {
            get;
            set;
        }

        public bool IsInvalidated
        {
            get
            {
                // Before any update pass has set the context, the provider reports itself valid.
                // After that, it is invalid only when the subclass can no longer find layout info
                // for its note.
                if (this.CurrentUpdateContext != null)
                {
                    var layoutInfo = this.GetNoteLayoutInfo();

                    if (layoutInfo == null)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public IEnumerable<UIElement> GetUIElements(UILayerUpdateContext context)
        {
            // The context is stored first because SetupEditor, GetNoteLayoutInfo and the event
            // handlers all read it.
            this.CurrentUpdateContext = context;
            // The editor is set up only once and the same instance is yielded on later passes,
            // until ReleaseElements sets it back to null.
            if (this.Editor == null)
            {
                this.SetupEditor(context);
            }

            yield return this.Editor;
        }

        private void SetupEditor(UILayerUpdateContext context)
        {
            this.Editor = this.CurrentUpdateContext.ObjectPool.CreateObject<RadRichTextBox>();
            // The owner is cached so that ReleaseElements unsubscribes from the same
            // HeaderFooterUIContext it subscribed to here.
            this.ownerPresenter = context.Presenter.Owner;

            this.ownerPresenter.HeaderFooterUIContext.HeaderFooterEditorPropertiesSynchronizationNeeded += this.Owner_SynchronizationNeeded;
            this.Editor.LostFocus += this.Editor_LostFocus;
            this.Editor.GotFocus += this.Editor_GotFocus;
            this.Editor.NoteReferenceClicked += this.Editor_NoteReferenceClicked;

            // Synchronizing first assigns Note.Body as the editor's document, so UpdateStyles runs
            // on the note body.
            this.SynchPropertiesWithOwner();
            this.Editor.Document.UpdateStyles();
        }

        private void SynchPropertiesWithOwner()
        {
            // Owner values are copied only when the owner is a RadRichTextBox. The fixed settings
            // below are applied after the copy, so they take precedence over the copied values.
            if (this.ownerPresenter is RadRichTextBox)
            {
                this.Editor.CopyEditorPropertyValuesFrom(this.ownerPresenter as RadRichTextBox, false);
            }

            this.Editor.Document = this.Note.Body;
            this.Editor.LayoutMode = Model.DocumentLayoutMode.Flow;
            this.Editor.BorderThickness = new Thickness(0);
            this.Editor.MouseOverBorderThickness = new Thickness(0);
            this.Editor.IsSelectionMiniToolBarEnabled = false;
            this.Editor.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
            this.Editor.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
            this.Editor.AllowScaling = false;
        }

        private void Editor_NoteReferenceClicked(object sender, MouseButtonEventArgs e)
        {
            // Double or multiple clicks while a note is selected leave note editing. The note
            // selection is cleared, the main document editor is made active, and the main caret
            // moves to the start of the note's associated range end before the layout is updated.
            if (e.ClickCount > 1)
            {
                IDocumentEditorPresenterContainer owner = this.CurrentUpdateContext.Presenter.Owner;
                if (owner.SelectedNote != null)
                {
                    owner.SelectedNote.Body.Selection.Clear();
                    owner.SelectedNote = null;
                    owner.SetActiveDocumentEditor(null, DocumentEditorType.MainDocument);
                    
                    // The caret is not moved when the range end has no starting inline, but note
                    // editing is still left.
                    if (this.Note.AssociatedRangeEnd.Start != null)
                    {
                        owner.Document.CaretPosition.MoveToInline(this.Note.AssociatedRangeEnd.Start);
                        owner.UpdateEditorLayout();
                    }

                    e.Handled = true;
                }
            }
        }

        private void Editor_GotFocus(object sender, RoutedEventArgs e)
        {
            // Acts only when keyboard focus is actually inside this editor, and then makes this
            // note the selected note and its editor the active one.
            if (this.Editor != null && this.CurrentUpdateContext != null && this.Editor.IsKeyboardFocusWithin())
            {
                this.CurrentUpdateContext.Presenter.Owner.SelectedNote = this.Note;
                this.CurrentUpdateContext.Presenter.Owner.SetActiveDocumentEditor(this.Editor, DocumentEditorType.Note);
            }
        }

        private void Editor_LostFocus(object sender, RoutedEventArgs e)
        {
            IDocumentEditorPresenterContainer owner = this.CurrentUpdateContext.Presenter.Owner;

            // Note editing is left only when focus has moved into the owner element and this note
            // is still the selected one. Losing focus to anything else leaves the selection
            // unchanged.
            if (owner is UIElement && this.Editor != null && this.CurrentUpdateContext != null && (owner as UIElement).IsKeyboardFocusWithin() && owner.SelectedNote == this.Note)
            {
                owner.SelectedNote.Body.Selection.Clear();
                owner.SelectedNote = null;
                owner.SetActiveDocumentEditor(null, DocumentEditorType.MainDocument);
            }
        }

        private void Owner_SynchronizationNeeded(object sender, EventArgs e)
        {
            this.SynchPropertiesWithOwner();
        }

        public void Arrange(UILayerUpdateContext context)
        {
            var layoutInfo = this.GetNoteLayoutInfo();
            if (layoutInfo != null)
            {
                // The note rectangle is relative to its section box, so the section's control
                // position is added and the view offset subtracted. For example, note left 10,
                // section left 100 and view offset X 30 give a canvas left of 80.
                Canvas.SetLeft(this.Editor, layoutInfo.BoundingRectangle.Left + layoutInfo.ContainingSectionBox.ControlBoundingRectangle.Left - context.ViewOffset.X);
                Canvas.SetTop(this.Editor, layoutInfo.BoundingRectangle.Top + layoutInfo.ContainingSectionBox.ControlBoundingRectangle.Top - context.ViewOffset.Y);
                this.Editor.Width = layoutInfo.BoundingRectangle.Width;
                this.Editor.Height = layoutInfo.BoundingRectangle.Height;
            }
        }

        public void ReleaseElements()
        {
            this.Editor.LostFocus -= this.Editor_LostFocus;
            this.Editor.GotFocus -= this.Editor_GotFocus;
            this.Editor.NoteReferenceClicked -= this.Editor_NoteReferenceClicked;
            this.ownerPresenter.HeaderFooterUIContext.HeaderFooterEditorPropertiesSynchronizationNeeded -= this.Owner_SynchronizationNeeded;

            // The pooled editor gets a new empty document so that it no longer holds the note body
            // once reused. Handlers are removed before the editor is returned, and Editor is set
            // to null afterwards so the next GetUIElements builds a new setup.
            RadDocument document = new RadDocument();
            document.CaretPosition.Reset();
            this.Editor.Document = document;

            this.CurrentUpdateContext.ObjectPool.ReleaseObject(this.Editor);
            this.ownerPresenter = null;
            this.Editor = null;
        }

        public void UpdateUI(UILayerUpdateContext context)
        {
            this.CurrentUpdateContext = context;
            // Keyboard focus is returned to the editor on every update pass while its note is the
            // owner's selected note.
            if (this.CurrentUpdateContext.Presenter.Owner.SelectedNote == this.Note)
            {
                this.Editor.Focus();
            }
        }

        internal void UpdateEditorLayout()
        {
            if (this.Editor != null)
            {
                this.Editor.UpdateEditorLayout();
            }
        }

        /// <summary>
        /// Returns the note's layout info, or null when it is not laid out. Implementations read
        /// CurrentUpdateContext.
        /// </summary>
        internal abstract Layout.NoteLayoutInfo GetNoteLayoutInfo();
    }
}
