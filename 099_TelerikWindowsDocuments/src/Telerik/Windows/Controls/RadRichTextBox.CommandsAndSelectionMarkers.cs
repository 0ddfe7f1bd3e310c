/*
 * Exposes the editor's set of handled application commands, toggles whether selection markers are
 * drawn, and lists or navigates to document bookmarks. The command collection is built on first
 * read with twelve standard commands. Any later change to that collection rebuilds the command
 * mapping and, when the active presenter supports application commands, rebinds it there. Marker
 * visibility is a single flag that presenters read through the container interface, and every show
 * or hide path goes through one setter. Bookmark navigation looks the name up in the document and
 * either selects the bookmark's range or, for an empty bookmark, places the caret after it.
 */
namespace Telerik.Windows.Controls
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Telerik.Windows.Documents;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.RichTextBoxCommands;
    using Telerik.Windows.Documents.UI;

    /// <summary>
    /// Represents a rich text editor control, which visualizes a <see cref="RadDocument"/>'s content and allows it to be edited.
    /// </summary>
    public partial class RadRichTextBox : Control, IDocumentEditorPresenterContainer, IDocumentEditor, ITextInputCommandsHandler
    {
        /// <summary>
        /// Gets a collection of application commands that will be handled by the <see cref="RadDocument"/>
        /// of the RadRichTextBox.
        /// </summary>
        public ApplicationCommandsCollection RegisteredApplicationCommands
        {
            get
            {
                // The collection is created lazily, so the change handler below is attached once,
                // on first access, and later reads return the same instance.
                if (this.registeredApplicationCommands == null)
                {
                    this.registeredApplicationCommands = new ApplicationCommandsCollection()
                    {
                        ApplicationCommands.Cut,
                        ApplicationCommands.Copy,
                        ApplicationCommands.Paste,
                        ApplicationCommands.Delete,
                        ApplicationCommands.Find,
                        ApplicationCommands.New,
                        ApplicationCommands.Open,
                        ApplicationCommands.Save,
                        ApplicationCommands.SelectAll,
                        ApplicationCommands.Undo,
                        ApplicationCommands.Redo,
                        ApplicationCommands.Print
                    };

                    // Any add or remove rebuilds the whole mapping, so the presenter's bindings
                    // follow the current contents of the collection.
                    this.registeredApplicationCommands.CollectionChanged += (sender, e) =>
                    {
                        this.Commands.InitializeApplicationCommandsMapping();

                        // Presenters that do not implement ISupportApplicationCommands get no
                        // bindings pushed; only the mapping itself is refreshed.
                        ISupportApplicationCommands applicationCommandContainer = this.ActiveEditor.ActiveEditorPresenter as ISupportApplicationCommands;
                        if (applicationCommandContainer != null)
                        {
                            applicationCommandContainer.SetApplicationCommandBindings(this.Commands.ApplicationCommandsMapping);
                        }
                    };
                }

                return this.registeredApplicationCommands;
            }
        }

        bool IDocumentEditorPresenterContainer.ShouldShowSelectionMarkers
        {
            get
            {
                return this.shouldShowSelectionMarkers;
            }
        }

        private void SetShouldShowSelectionMarkers(bool value)
        {
            // The equality check avoids needless relayouts; for example, calling
            // ShowSelectionMarkers twice invalidates the editor layout only once.
            if (this.shouldShowSelectionMarkers != value)
            {
                this.shouldShowSelectionMarkers = value;
                this.InvalidateEditorLayout();
            }
        }

        void IDocumentEditorPresenterContainer.ShowSelectionMarkers()
        {
            this.SetShouldShowSelectionMarkers(true);
        }

        void IDocumentEditorPresenterContainer.HideSelectionMarkers()
        {
            this.SetShouldShowSelectionMarkers(false);
        }

        /// <summary>
        /// Shows the selection markers without hiding the caret.
        /// </summary>
        internal void ShowSelectionMarkers()
        {
            this.SetShouldShowSelectionMarkers(true);
        }

        /// <summary>
        /// Hides the selection markers without hiding the caret.
        /// </summary>
        internal void HideSelectionMarkers()
        {
            this.SetShouldShowSelectionMarkers(false);
        }

        private IEnumerable<BookmarkRangeStart> GetBookmarks(BookmarksSortingType sortingType)
        {
            List<BookmarkRangeStart> bookmarkList = this.document.GetAllBookmarks().ToList();
            switch (sortingType)
            {
                case BookmarksSortingType.Alphabetically:
                    return bookmarkList.OrderBy(b => b.Name);
                case BookmarksSortingType.InOrder:
                default:
                    // Any sorting value other than Alphabetically falls through to document order,
                    // which compares the hierarchical index of each bookmark's first layout box.
                    return bookmarkList.OrderBy(b => HierarchicalIndex.GetHierarchicalIndexByBox(b.FirstLayoutBox, 0));
            }
        }

        private void GoToBookmark(string bookmarkName)
        {
            BookmarkRangeStart bookmark = this.document.GetBookmarkByName(bookmarkName);
            // An unknown name leaves the caret and the selection untouched.
            if (bookmark != null)
            {
                Document.GoToBookmark(bookmark);

                // A start immediately followed by its own end means the bookmark encloses nothing,
                // so there is no range to select and the caret is placed instead.
                if (bookmark.NextSibling == bookmark.End)
                {
                    DocumentPosition bookmarkRangeEndPosition = new DocumentPosition(this.Document.CaretPosition);
                    bookmarkRangeEndPosition.MoveToStartOfDocumentElement(bookmark.End);
                    // Starting at the end element and stepping once puts the caret just after the
                    // bookmark's end marker.
                    bookmarkRangeEndPosition.MoveToNext();

                    this.Document.CaretPosition.MoveToPosition(bookmarkRangeEndPosition);
                    return;
                }

                // A non-empty bookmark is shown by selecting the whole range from its start to its
                // end.
                this.Document.Selection.SelectAnnotationRange(bookmark);
            }
        }
    }
}
