using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.UI.Layers;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// The control that holds the presenters of a document (the rich-text box): the document, the active
    /// editor, and the settings and services the presenters and their layers use.
    /// </summary>
    public interface IDocumentEditorPresenterContainer
    {
        event EventHandler ProtectionStateChanged;

        RadDocument Document { get; set; }

        FieldShadingType FieldShadingMode { get; set; }

        Proofing.ISpellChecker SpellChecker { get; }

        Proofing.IIgnoredWordDictionary IgnoredWords { get; }

        Span GetCurrentSpanStyle();

        IDocumentEditor DocumentEditor { get; }

        IDocumentEditor ActiveDocumentEditor { get; }

        HeaderFooterUIContext HeaderFooterUIContext { get; }

        bool ShouldShowSelectionMarkers { get; }

        Size ScaleFactor { get; set; }

        bool AllowScaling { get; set; }

        event EventHandler ScaleFactorChanged;

        Note SelectedNote { get; set; }

        Comment SelectedComment { get; set; }

        bool ShowComments { get; set; }

        double CommentPaneMinWidth { get; set; }

        Thickness CommentTemplateContentMargin { get; set; }

        bool ShowFormattingSymbols { get; set; }

        bool IsInHeaderFooterEditMode { get; set; }

        bool IsReadOnly { get; set; }

        bool IsSelectionEnabled { get; set; }

        bool IsContextMenuEnabled { get; set; }

        bool IsSelectionMiniToolBarEnabled { get; set; }

        bool IsSpellCheckingEnabled { get; set; }

        bool IsFocusable { get; set; }

        bool AcceptsReturn { get; set; }

        bool AcceptsTab { get; set; }

        bool AutoInsertHyperlinks { get; set; }

        string HyperlinkPattern { get; set; }

        string EmailPattern { get; set; }

        HyperlinkNavigationMode HyperlinkNavigationMode { get; set; }

        Color CaretColor { get; set; }

        ICaretFactory CaretFactory { get; set; }

        UILayersBuilder UILayersBuilder { get; set; }

        ImageSelectionAdornerSettings ImageSelectionAdornerSettings { get; }

        EditingContext CurrentEditingContext { get; }

        IContextMenu ContextMenu { get; set; }

        Telerik.Windows.Documents.RichTextBoxCommands.RichTextBoxCommands Commands { get; set; }

        ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }

        ScrollBarVisibility VerticalScrollBarVisibility { get; set; }

        UIProviderRegistry GetUIProviderRegistry();

        void SetActiveDocumentEditor(IDocumentEditor documentEditor, DocumentEditorType documentEditorType);

        void ShowSelectionMarkers();

        void HideSelectionMarkers();

        void InvalidateEditorMeasure();

        void InvalidateEditorArrange();

        void UpdateEditorLayout();

        void UpdateEditorLayout(bool async);

        void TrackCurrentEditingStyles();

        void UpdateCurrentEditingStyle();

        void UpdateCurrentVisiblePage(int newValue);

        void CallOnNoteReferenceClicked(MouseButtonEventArgs args);

        void ScrollToNote(Note note);

        void ShowContextMenuAtDocumentPosition(DocumentPosition position);

        void ShowContextMenuAtDocumentPosition(Point proposedLocation, DocumentPosition position);

        CommentAppearanceSettings GetApperanceSettingsForComment(Comment comment);
    }

    /// <summary>
    /// A presenter that shows UI layers over the document, and the container it belongs to.
    /// </summary>
    public interface IUILayerContainer
    {
        IDocumentEditorPresenterContainer Owner { get; }

        UILayerStack UILayers { get; }

        bool IsLayerSupported(IUILayer layer);
    }
}
