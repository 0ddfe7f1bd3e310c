/*
 * Drives a rich text editor under test in two ways: simulated user input and automation calls that
 * run named methods on the live control. Clicks, typing and drags are placed relative to the
 * control's top-left corner. Static AutomationMethod descriptors pair each remote method name with
 * its return type, and the public members pass them to InvokeMethod. Document content comes from
 * one GetContent call whose format argument selects plain text, XAML or HTML. The view presenter
 * is looked up by name on every access, and the page presenters, web layout presenter and scroll
 * bars are all found from it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.Documents;
using Point = System.Drawing.Point;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// The Xaml RadRichTextBox 
    /// </summary>
    public class RadRichTextBox : Control, IRadRichTextBox
    {
        /// <summary>
        /// Each descriptor names a dialog-opening method that takes no arguments and returns
        /// nothing; the matching public Show method below invokes it unchanged.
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
        /// Shared by Text, Xaml and Html; the string argument given at invocation picks the output
        /// format, and the result is cast to string.
        /// </summary>
        private static readonly AutomationMethod GetContentMethod = new AutomationMethod("GetContent", typeof(string));
        /// <summary>
        /// Declared with the concrete statistics type as its return type; GetStatisticsInfo casts
        /// the result to the interface.
        /// </summary>
        private static readonly AutomationMethod GetStatisticsInfoMethod = new AutomationMethod("GetStatisticsInfo", typeof(DocumentStatisticsInfo));

        public void MouseClick(MouseClickType clickType, Point clickPoint)
        {
            // Unpacks the point and forwards to the integer overload, so both overloads click at
            // the same offset.
            this.MouseClick(clickType, clickPoint.X, clickPoint.Y);
        }

        public void MouseClick(MouseClickType clickType, int x, int y)
        {
            // Coordinates are offsets from the control's top-left corner, not screen positions;
            // for example (10, 20) clicks ten pixels right of and twenty below that corner.
            this.User.Click(clickType, x, y, OffsetReference.TopLeftCorner);
        }

        public void TypeText(string text, int keyPressTime)
        {
            // Delegates to the private helper, the one place in this class that calls
            // User.TypeText.
            this.TypeTextIntoInput(text, keyPressTime);
        }

        private void TypeTextIntoInput(string text, int keyPressTime)
        {
            // keyPressTime is passed through unchanged to User.TypeText.
            this.User.TypeText(text, keyPressTime, false);
        }

        public void Select(Point fromPoint, Point toPoint)
        {
            // Forwards to the integer overload; the selection is made by a mouse drag, not through
            // an automation call.
            this.Select(fromPoint.X, fromPoint.Y, toPoint.X, toPoint.Y);
        }

        public void Select(int fromPointX, int fromPointY, int toPointX, int toPointY)
        {
            // Both ends of the drag use this control's top-left corner as reference, so a drag
            // from (5, 5) to (105, 5) moves the mouse 100 pixels to the right inside the control.
            this.User.DragTo(
                fromPointX,
                fromPointY,
                OffsetReference.TopLeftCorner,
                this,
                toPointX,
                toPointY,
                OffsetReference.TopLeftCorner);
        }

        public IDocumentStatisticsInfo GetStatisticsInfo()
        {
            // The cast throws InvalidCastException if the returned object does not implement
            // IDocumentStatisticsInfo.
            return (IDocumentStatisticsInfo)this.InvokeMethod(GetStatisticsInfoMethod);
        }

        /// <summary>
        /// Gets the text associated with this editor in a plain text format.
        /// </summary>
        public string Text
        {
            get
            {
                // Each read makes a new automation call, so the value reflects the document at
                // that moment and is not cached.
                return (string)this.InvokeMethod(GetContentMethod, "txt");
            }
        }

        /// <summary>
        /// Gets the text associated with this editor in a XAML format.
        /// </summary>
        public string Xaml
        {
            get
            {
                return (string)this.InvokeMethod(GetContentMethod, "xaml");
            }
        }

        /// <summary>
        /// Gets the text associated with this editor in a HTML format.
        /// </summary>
        public string Html
        {
            get
            {
                return (string)this.InvokeMethod(GetContentMethod, "html");
            }
        }

        public IList<DocumentPagePresenter> DocumentPagePresenters
        {
            get
            {
                // Searches all descendants of the view presenter, which is itself resolved again
                // on each read.
                return this.ViewPresenter.Find.AllByType<DocumentPagePresenter>();
            }
        }

        public DocumentWebLayoutPresenter DocumentWebLayoutPresenter
        {
            get
            {
                return this.ViewPresenter.Find.ByType<DocumentWebLayoutPresenter>();
            }
        }

        public ScrollBar HorizontalScrollBar
        {
            get
            {
                // Looks among the siblings of the view presenter, that is the children of its
                // parent, for the element named HorizontalScrollBar.
                return ViewPresenter.Parent().Children.FirstOrDefault(fe => fe.Name == "HorizontalScrollBar").As<ScrollBar>();
            }
        }

        public ScrollBar VerticalScrollBar
        {
            get
            {
                // Same sibling search as HorizontalScrollBar, matching the name VerticalScrollBar.
                return ViewPresenter.Parent().Children.FirstOrDefault(fe => fe.Name == "VerticalScrollBar").As<ScrollBar>();
            }
        }

        public ContentPresenter ViewPresenter
        {
            get
            {
                // Found by name among this control's descendants; every member here that needs the
                // view goes through this property.
                return this.Find.ByName<ContentPresenter>("ViewPresenter");
            }
        }

        /// <summary>
        /// Each Show method sends one parameterless automation call and returns nothing; finding
        /// the opened dialog is left to the caller.
        /// </summary>
        public void ShowInsertDateTimeDialog()
        {
            this.InvokeMethod(ShowInsertDateTimeDialogMethod);
        }

        public void ShowParagraphPropertiesDialog()
        {
            this.InvokeMethod(ShowParagraphPropertiesDialogMethod);
        }

        public void ShowInsertSymbolWindow()
        {
            this.InvokeMethod(ShowInsertSymbolWindowMethod);
        }

        public void ShowInsertHyperlinkDialog()
        {
            this.InvokeMethod(ShowInsertHyperlinkDialogMethod);
        }

        public void ShowManageBookmarksDialog()
        {
            this.InvokeMethod(ShowManageBookmarksDialogMethod);
        }

        public void ShowFindReplaceDialog()
        {
            this.InvokeMethod(ShowFindReplaceDialogMethod);
        }

        public void ShowInsertTableDialog()
        {
            this.InvokeMethod(ShowInsertTableDialogMethod);
        }

        public void ShowTablePropertiesDialog()
        {
            this.InvokeMethod(ShowTablePropertiesDialogMethod);
        }

        public void ShowTableBordersDialog()
        {
            this.InvokeMethod(ShowTableBordersDialogMethod);
        }

        public void ShowFontPropertiesDialog()
        {
            this.InvokeMethod(ShowFontPropertiesDialogMethod);
        }

        public void ShowSpellCheckingDialog()
        {
            this.InvokeMethod(ShowSpellCheckingDialogMethod);
        }

        public void ShowEditCustomDictionaryDialog()
        {
            this.InvokeMethod(ShowEditCustomDictionaryDialogMethod);
        }

        public void ShowImageEditorDialog()
        {
            this.InvokeMethod(ShowImageEditorDialogMethod);
        }

        public void ShowFloatingBlockPropertiesDialog()
        {
            this.InvokeMethod(ShowFloatingBlockPropertiesDialogMethod);
        }

        public void ShowTabStopsPropertiesDialog()
        {
            this.InvokeMethod(ShowTabStopsPropertiesDialogMethod);
        }
    }
}
