/*
 * Holds a RadDocument as a dependency property. Each time a document is set, it builds new mouse
 * and keyboard selection handlers for it and moves the caret-event subscriptions from the old
 * document to the new one. Caret PositionChanging and PositionChanged events are passed on to
 * those handlers, along with the Shift and Control key state read from Keyboard.Modifiers at the
 * moment the event fires. DocumentChanging is raised with the outgoing document before the switch,
 * and DocumentChanged with the incoming one after it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Documents.ItemsControlPresentation;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.UI;

namespace Telerik.Windows.Controls
{
    [Obsolete("This class has been deprecated.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DocumentViewManager : DependencyObject
    {
        /// <summary>
        /// Assigning this property runs DocumentChangeCallback. The default is null, but assigning
        /// null afterwards throws inside that callback.
        /// </summary>
        public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register(
            "Document", typeof(RadDocument), typeof(DocumentViewManager), new PropertyMetadata(null, DocumentChangeCallback));

        UIProviderRegistry uiRegistry = new UIProviderRegistry();
        /// <summary>
        /// Replaced on every document change and null until Document is first set, which is why
        /// both caret handlers check for null.
        /// </summary>
        private MouseSelectionHandler mouseSelectionHandler;
        private KeyboardSelectionHandler keyboardSelectionHandler;
        StyleDefinition currentEditingStyle = new StyleDefinition();

        public DocumentViewManager()
        {
        }

        public UIProviderRegistry UIRegistry
        {
            get { return this.uiRegistry; }
        }

        public StyleDefinition CurrentEditingStyle
        {
            get
            {
                return this.currentEditingStyle;
            }
            set
            {
                this.currentEditingStyle = value;
            }
        }

        public MouseSelectionHandler MouseSelectionHandler
        {
            get
            {
                return this.mouseSelectionHandler;
            }
        }

        public KeyboardSelectionHandler KeyboardSelectionHandler
        {
            get
            {
                return this.keyboardSelectionHandler;
            }
        }

        public RadDocument Document
        {
            get
            {
                return (RadDocument)this.GetValue(DocumentProperty);
            }
            set
            {
                this.SetValue(DocumentProperty, value);
            }
        }

        private static void DocumentChangeCallback(object sender, DependencyPropertyChangedEventArgs args)
        {
            var oldValue = (RadDocument)args.OldValue;
            var newValue = (RadDocument)args.NewValue;

            // Rejects null before the handlers or subscriptions are touched, so the previous
            // document's wiring stays in place.
            if (newValue == null)
            {
                throw new ArgumentNullException("Document cannot be null.");
            }

            // The callback is static because it is registered in shared metadata; sender is the
            // instance whose property changed.
            var manager = sender as DocumentViewManager;

            // On the first assignment oldValue is null, so subscribers can receive a null document
            // here.
            manager.OnDocumentChanging(oldValue);

            manager.mouseSelectionHandler = new MouseSelectionHandler(newValue);
            manager.keyboardSelectionHandler = new KeyboardSelectionHandler(newValue);

            // Unsubscribing stops the old document's caret from driving handlers that were built
            // for the new document.
            if (oldValue != null)
            {
                oldValue.CaretPosition.PositionChanging -= manager.CaretPosition_PositionChanging;
                oldValue.CaretPosition.PositionChanged -= manager.CaretPosition_PositionChanged;
            }

            // Always true at this point, because null was rejected above.
            if (newValue != null)
            {
                newValue.CaretPosition.PositionChanging += manager.CaretPosition_PositionChanging;
                newValue.CaretPosition.PositionChanged += manager.CaretPosition_PositionChanged;
            }

            manager.OnDocumentChanged(newValue);
        }

        private void CaretPosition_PositionChanging(object sender, EventArgs e)
        {
            if (this.keyboardSelectionHandler != null)
            {
                // Shift is sampled from the live keyboard state, since the event args carry no
                // modifier information.
                this.keyboardSelectionHandler.HandleDocumentCaretPositionChanging((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift);
            }
        }

        private void CaretPosition_PositionChanged(object sender, EventArgs e)
        {
            // Stays false when no mouse handler exists, so the keyboard handler then treats the
            // move as not mouse-driven.
            bool isSelectionType = false;

            if (this.mouseSelectionHandler != null)
            {
                // Read before the mouse handler processes the change, so the keyboard handler gets
                // the drag or click-selection state as it was when the caret moved.
                isSelectionType = this.mouseSelectionHandler.IsDragging || this.mouseSelectionHandler.IsClickSelecting;

                this.mouseSelectionHandler.HandleDocumentCaretPositionChanged(
                    (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control,
                    (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift);
            }

            if (this.keyboardSelectionHandler != null)
            {
                this.keyboardSelectionHandler.HandleDocumentCaretPositionChanged(
                    isSelectionType,
                    (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift);
            }
        }

        public event EventHandler<DocumentChangedEventArgs> DocumentChanged;

        /// <summary>
        /// Called by the property callback after the new handlers and subscriptions are in place,
        /// so subscribers see a fully wired document.
        /// </summary>
        public void OnDocumentChanged(RadDocument document)
        {
            if (this.DocumentChanged != null)
            {
                this.DocumentChanged(this, new DocumentChangedEventArgs(document));
            }
        }

        public event EventHandler<DocumentChangedEventArgs> DocumentChanging;

        /// <summary>
        /// Uses the same event-args type as DocumentChanged, but here the args carry the document
        /// being replaced.
        /// </summary>
        public void OnDocumentChanging(RadDocument document)
        {
            if (this.DocumentChanging != null)
            {
                this.DocumentChanging(this, new DocumentChangedEventArgs(document));
            }
        }
    }
}
