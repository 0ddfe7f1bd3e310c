using System;
using System.Collections.Generic;
using System.Drawing;
using Point = System.Drawing.Point;
using System.Linq;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

using Telerik.WebAii.Controls.Xaml.Documents;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// UI control (RadRichTextBox) that enables you to display and edit content. 
    /// </summary>
    /// <inheritdocs />
    public class RadRichTextBox : Control, IRadRichTextBox
    {
        /// <summary>
        /// Descriptors of methods invoked on the live control by name; each name must match a
        /// method the control exposes.
        /// </summary>
        private static readonly AutomationMethod ShowEditCustomDictionaryDialogMethod = new AutomationMethod("ShowEditCustomDictionaryDialog", typeof(void));

        private static readonly AutomationMethod ShowFindReplaceDialogMethod = new AutomationMethod("ShowFindReplaceDialog", typeof(void));

        private static readonly AutomationMethod ShowFloatingBlockPropertiesDialogMethod = new AutomationMethod("ShowFloatingBlockPropertiesDialog", typeof(void));

        private static readonly AutomationMethod ShowFontPropertiesDialogMethod = new AutomationMethod("ShowFontPropertiesDialog", typeof(void));

        private static readonly AutomationMethod ShowImageEditorDialogMethod = new AutomationMethod("ShowImageEditorDialog", typeof(void));

        private static readonly AutomationMethod ShowInsertDateTimeDialogMethod = new AutomationMethod("ShowInsertDateTimeDialog", typeof(void));

        private static readonly AutomationMethod ShowInsertHyperlinkDialogMethod = new AutomationMethod("ShowInsertHyperlinkDialog", typeof(void));

        private static readonly AutomationMethod ShowInsertSymbolWindowMethod = new AutomationMethod("ShowInsertSymbolWindow", typeof(void));

        private static readonly AutomationMethod ShowInsertTableDialogMethod = new AutomationMethod("ShowInsertTableDialog", typeof(void));

        private static readonly AutomationMethod ShowManageBookmarksDialogMethod = new AutomationMethod("ShowManageBookmarksDialog", typeof(void));

        private static readonly AutomationMethod ShowParagraphPropertiesDialogMethod = new AutomationMethod("ShowParagraphPropertiesDialog", typeof(void));

        private static readonly AutomationMethod ShowTableBordersDialogMethod = new AutomationMethod("ShowTableBordersDialog", typeof(void));

        private static readonly AutomationMethod ShowTablePropertiesDialogMethod = new AutomationMethod("ShowTablePropertiesDialog", typeof(void));

        private static readonly AutomationMethod ShowTabStopsPropertiesDialogMethod = new AutomationMethod("ShowTabStopsPropertiesDialog", typeof(void));

        private static readonly AutomationMethod ShowSpellCheckingDialogMethod = new AutomationMethod("ShowSpellCheckingDialog", typeof(void));

        /// <summary>
        /// One method serves every content format; the argument passed with it selects the format.
        /// </summary>
        private static readonly AutomationMethod GetContentMethod = new AutomationMethod("GetContent", typeof(string));

        /// <summary>
        /// The declared return type tells the framework how to convert the result, which is then
        /// cast to the interface.
        /// </summary>
        private static readonly AutomationMethod GetStatisticsInfoMethod = new AutomationMethod("GetStatisticsInfo", typeof(DocumentStatisticsInfo));

        /// <summary>
        /// Initializes a new instance of the RadRichTextBox.
        /// </summary>
        public RadRichTextBox()
        {
        }

        /// <summary>
        /// Clicks the RadRichTextBox using the specified MouseClickType at the specified location.
        /// </summary>
        /// <param name="clickType">Specifies the type of the click.</param>
        /// <param name="clickPoint">A Point that represents the location of the click.</param>
        public void MouseClick(MouseClickType clickType, Point clickPoint)
        {
            // Point coordinates are taken as offsets from the control's top left corner, like the
            // integer overload.
            this.MouseClick(clickType, clickPoint.X, clickPoint.Y);
        }

        /// <summary>
        /// Clicks the specified mouse click type.
        /// </summary>
        /// <param name="clickType">Type of the click.</param>
        /// <param name="x">Horizontal click position.</param>
        /// <param name="y">Vertical click position.</param>
        public void MouseClick(MouseClickType clickType, int x, int y)
        {
            // The position is relative to this control, not the screen, so (0, 0) is its top left
            // corner.
            this.User.Click(clickType, x, y, OffsetReference.TopLeftCorner);
        }

        /// <summary>
        /// Types the specified text in the RichTextBox. 
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="keyPressTime">The amount of keypress time</param>
        public void TypeText(string text, int keyPressTime)
        {
            this.TypeTextIntoInput(text, keyPressTime);
        }

        private void TypeTextIntoInput(string text, int keyPressTime)
        {
            // Always types without clicking first, so focus must already be in the editor.
            this.User.TypeText(text, keyPressTime, false);
        }

        /// <summary>
        /// Selects the specified from point.
        /// </summary>
        /// <param name="fromPoint">From point.</param>
        /// <param name="toPoint">To point.</param>
        public void Select(Point fromPoint, Point toPoint)
        {
            this.Select(fromPoint.X, fromPoint.Y, toPoint.X, toPoint.Y);
        }

        /// <summary>
        /// Selects the specified from point.
        /// </summary>
        /// <param name="fromPointX">From point x.</param>
        /// <param name="fromPointY">From point y.</param>
        /// <param name="toPointX">To point x.</param>
        /// <param name="toPointY">To point y.</param>
        public void Select(int fromPointX, int fromPointY, int toPointX, int toPointY)
        {
            // The drag starts and ends inside this control, both points measured from its top left
            // corner; for example (10, 10) to (200, 10) selects across one line.
            this.User.DragTo(fromPointX, fromPointY, OffsetReference.TopLeftCorner, this, toPointX, toPointY, OffsetReference.TopLeftCorner);
        }

        /// <summary>
        /// Gets the statistics info of the RadRichTextBox control.
        /// </summary>
        /// <returns>An IDocumentStatisticsInfo that represents the statistics info of the RadRichTextBox.</returns>
        public IDocumentStatisticsInfo GetStatisticsInfo()
        {
            // The cast fails if the control returns a value that does not implement the interface.
            return (IDocumentStatisticsInfo)this.InvokeMethod(GetStatisticsInfoMethod);
        }

        /// <summary>
        /// Gets the text content of the RadRichTextBoxByXaml.
        /// </summary>
        /// <value>The text content.</value>
        public string Text
        {
            // The txt, xaml and html arguments each select an export format from the same
            // GetContent method.
            get { return (string)this.InvokeMethod(GetContentMethod, "txt"); }
        }

        /// <summary>
        /// Gets the xaml content of the RadRichTextBoxByXaml.
        /// </summary>
        /// <value>The xaml content.</value>
        public string Xaml
        {
            get { return (string)this.InvokeMethod(GetContentMethod, "xaml"); }
        }

        /// <summary>
        /// Gets the html content of the RadRichTextBoxByXaml.
        /// </summary>
        /// <value>The html content.</value>
        public string Html
        {
            get { return (string)this.InvokeMethod(GetContentMethod, "html"); }
        }

        /// <summary>
        /// Gets all the document page presenters.
        /// </summary>
        /// <value>The document page presenters.</value>
        public IList<DocumentPagePresenter> DocumentPagePresenters
        {
            // Page presenters appear under the view presenter only in paged layout; otherwise the
            // list is empty.
            get { return this.ViewPresenter.Find.AllByType<DocumentPagePresenter>(); }
        }

        /// <summary>
        /// Gets the document web layout.
        /// </summary>
        /// <value>The document web layout presenter.</value>
        public DocumentWebLayoutPresenter DocumentWebLayoutPresenter
        {
            // Searched under the view presenter; absent unless the editor is in web layout.
            get { return this.ViewPresenter.Find.ByType<DocumentWebLayoutPresenter>(); }
        }

        /// <summary>
        /// Gets the horizontal scroll bar.
        /// </summary>
        /// <value>The horizontal scroll bar.</value>
        public ScrollBar HorizontalScrollBar
        {
            // The scroll bars are siblings of the view presenter, so they are found through its
            // parent by element name.
            get { return this.ViewPresenter.Parent().Children.FirstOrDefault(fe => fe.Name == "HorizontalScrollBar").As<ScrollBar>(); }
        }

        /// <summary>
        /// Gets the vertical scroll bar.
        /// </summary>
        /// <value>The vertical scroll bar.</value>
        public ScrollBar VerticalScrollBar
        {
            get { return this.ViewPresenter.Parent().Children.FirstOrDefault(fe => fe.Name == "VerticalScrollBar").As<ScrollBar>(); }
        }

        /// <summary>
        /// Shows the InsertDateTime dialog of the RadRichTextBoxByXaml.
        /// </summary>
        public void ShowInsertDateTimeDialog()
        {
            // Opens the dialog through the control's own method instead of clicking a menu; the
            // call returns nothing.
            this.InvokeMethod(ShowInsertDateTimeDialogMethod);
        }

        /// <summary>
        /// Shows the ParagraphProperties dialog of the RadRichTextBoxByXaml.
        /// </summary>
        public void ShowParagraphPropertiesDialog()
        {
            this.InvokeMethod(ShowParagraphPropertiesDialogMethod);
        }

        /// <summary>
        /// Shows the InsertSymbol window of the RadRichTextBoxByXaml.
        /// </summary>
        public void ShowInsertSymbolWindow()
        {
            this.InvokeMethod(ShowInsertSymbolWindowMethod);
        }

        /// <summary>
        /// Shows the InsertHyperlink dialog of the RadRichTextBoxByXaml.
        /// </summary>
        public void ShowInsertHyperlinkDialog()
        {
            this.InvokeMethod(ShowInsertHyperlinkDialogMethod);
        }

        /// <summary>
        /// Shows the ManageBookmarks dialog of the RadRichTextBoxByXaml.
        /// </summary>
        public void ShowManageBookmarksDialog()
        {
            this.InvokeMethod(ShowManageBookmarksDialogMethod);
        }

        /// <summary>
        /// Shows the FindReplace dialog of the RadRichTextBoxByXaml.
        /// </summary>
        public void ShowFindReplaceDialog()
        {
            this.InvokeMethod(ShowFindReplaceDialogMethod);
        }

        /// <summary>
        /// Shows the InsertTable dialog of the RadRichTextBoxByXaml.
        /// </summary>
        public void ShowInsertTableDialog()
        {
            this.InvokeMethod(ShowInsertTableDialogMethod);
        }

        /// <summary>
        /// Shows the TableProperties dialog of the RadRichTextBoxByXaml.
        /// </summary>
        public void ShowTablePropertiesDialog()
        {
            this.InvokeMethod(ShowTablePropertiesDialogMethod);
        }

        /// <summary>
        /// Shows the TableBorders dialog of the RadRichTextBoxByXaml.
        /// </summary>
        public void ShowTableBordersDialog()
        {
            this.InvokeMethod(ShowTableBordersDialogMethod);
        }

        /// <summary>
        /// Shows the FontProperties dialog of the RadRichTextBoxByXaml.
        /// </summary>
        public void ShowFontPropertiesDialog()
        {
            this.InvokeMethod(ShowFontPropertiesDialogMethod);
        }

        /// <summary>
        /// Shows the SpellChecking dialog of the RadRichTextBoxByXaml.
        /// </summary>
        public void ShowSpellCheckingDialog()
        {
            this.InvokeMethod(ShowSpellCheckingDialogMethod);
        }

        /// <summary>
        /// Shows the EditCustomDictionary dialog of the RadRichTextBoxByXaml.
        /// </summary>
        public void ShowEditCustomDictionaryDialog()
        {
            this.InvokeMethod(ShowEditCustomDictionaryDialogMethod);
        }

        /// <summary>
        /// Shows the ImageEditor dialog of the RadRichTextBoxByXaml.
        /// </summary>
        public void ShowImageEditorDialog()
        {
            this.InvokeMethod(ShowImageEditorDialogMethod);
        }

        /// <summary>
        /// Shows the FloatingBlockProperties dialog of the RadRichTextBoxByXaml.
        /// </summary>
        public void ShowFloatingBlockPropertiesDialog()
        {
            this.InvokeMethod(ShowFloatingBlockPropertiesDialogMethod);
        }

        /// <summary>
        /// Shows the TabStopsProperties dialog of the RadRichTextBoxByXaml.
        /// </summary>
        public void ShowTabStopsPropertiesDialog()
        {
            this.InvokeMethod(ShowTabStopsPropertiesDialogMethod);
        }

        /// <summary>
        /// Gets the content presenter.
        /// </summary>
        /// <value>The content presenter.</value>
        public ContentPresenter ViewPresenter
        {
            // Every layout, page and scroll bar lookup above starts here, so they all fail if this
            // element is not found.
            get { return this.Find.ByName<ContentPresenter>("ViewPresenter"); }
        }
    }
}
