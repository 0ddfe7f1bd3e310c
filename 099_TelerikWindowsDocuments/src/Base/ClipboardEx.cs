/*
 * Moves document fragments, text and images between the editor and the system clipboard.
 * SetDocument puts two formats into one data object. The first is a fresh GUID under a private
 * format name, while the fragment itself stays in a static field. The second is an RTF export of
 * the fragment. GetDocument tries that GUID first, so a paste in the same process gets the kept
 * fragment back as is. If that fails, it walks ClipboardHandlers in list order (RTF, HTML, Unicode
 * text by default) and imports the first format that yields a document, then falls back to a
 * bitmap. The static constructor builds the handler list once; it is public, so callers can
 * reorder it or add formats.
 */
namespace Telerik.Windows.Documents.Base
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using Telerik.Windows.Documents.FormatProviders;
    using Telerik.Windows.Documents.Model;

    /// <summary>
    /// This class provides access to the clipboard through the <see cref="DocumentFragment"/> object.
    /// </summary>
    public static class ClipboardEx
    {
        /// <summary>
        /// True only when the clipboard holds non-empty text; the key arguments are passed on to
        /// GetText, which does not read them.
        /// </summary>
        public static bool ContainsText(KeyEventArgs pasteKeyEventArgs)
        {
            string textData = GetText(pasteKeyEventArgs);
            bool containsText = !string.IsNullOrEmpty(textData);
            return containsText;
        }

        /// <summary>
        /// Serializes SetDocument calls so concurrent copies do not interleave their writes to the
        /// static fields.
        /// </summary>
        private static readonly object lockObject = new object();
        static DocumentFragment documentClipboardData;
        static string textData;
        /// <summary>
        /// Private clipboard format whose data is only the GUID label; the fragment itself stays in
        /// this process and is matched through CopiedDocumentFragment.
        /// </summary>
        static readonly string RadDocumentGUID = "RadDocumentGUID";

        /// <summary>
        /// Fragment from the latest copy, paired with the GUID written for it;
        /// GetDocumentFromClipboard returns it only while the clipboard's GUID still matches, and
        /// clears it on a mismatch.
        /// </summary>
        static LabeledDocumentFragment CopiedDocumentFragment;
        
        /// <summary>
        /// Paste order: GetDocument tries these formats front to back, and ContainsDocument checks
        /// the same list, both reading it at call time.
        /// </summary>
        public static List<ClipboardHandler> ClipboardHandlers { get; private set; }

        static ClipboardEx()
        {
            ClipboardHandlers = new List<ClipboardHandler>();
            // Runs once before any member is used, so the default order is RTF, then HTML, then
            // Unicode text.
            ClipboardEx.FillFormatProviderOrderList();
        }

        /// <summary>
        /// Determines whether data stored in the clipboard 
        /// can be returned in the specified format.
        /// </summary>
        /// <param name="pasteKeyEventArgs">The input parameter is <see cref="KeyEventArgs"/></param>
        public static bool ContainsDocument(KeyEventArgs pasteKeyEventArgs)
        {
            // True if any source GetDocument could use is present. Finding the GUID format does
            // not prove the kept fragment still matches; that check happens only on paste.
            if (Clipboard.ContainsData(ClipboardEx.RadDocumentGUID))
            {
                return true;
            }

            foreach (ClipboardHandler handler in ClipboardEx.ClipboardHandlers)
            {
                if (Clipboard.ContainsData(handler.ClipboardDataFormat))
                {
                    return true;
                }
            }

            return Clipboard.ContainsImage();
        }

        /// <summary>
        /// Sets text to the clipboard.
        /// </summary>
        /// <param name="e">The input parameter is <see cref="KeyEventArgs"/></param>
        /// <param name="textData">The input parameter is <see cref="string"/></param>
        public static void SetText(KeyEventArgs e, string textData)
        {
            // A fresh data object means the text replaces everything the clipboard held before.
            DataObject dataObject = new DataObject();
            SetText(e, textData, dataObject);
            Clipboard.SetDataObject(dataObject);
        }

        /// <summary>
        /// Sets text to the clipboard.
        /// </summary>
        /// <param name="e">The input parameter is <see cref="KeyEventArgs"/></param>
        /// <param name="textData">The input parameter is <see cref="string"/></param>
        /// <param name="dataObject">The input parameter is <see cref="DataObject"/></param>
        public static void SetText(KeyEventArgs e, string textData, DataObject dataObject)
        {
            // This overload only fills the given data object, so a caller can add other formats
            // and put the whole object on the clipboard itself.
            dataObject.SetText(textData);
            ClipboardEx.textData = textData;
        }
        
        /// <summary>
        /// Return text from the clipboard.
        /// </summary>
        /// <param name="e">The input parameter is <see cref="KeyEventArgs"/></param>
        public static string GetText(KeyEventArgs e)
        {
            if (Clipboard.ContainsText())
            {
                return Clipboard.GetText();
            }

            return string.Empty;
        }

        /// <summary>
        /// Sets the document to the clipboard.
        /// </summary>
        /// <param name="documentFragment">The input parameter is <see cref="DocumentFragment"/></param>
        public static void SetDocument(DocumentFragment documentFragment)
        {
            // Both formats are written into this one object before it reaches the clipboard, so
            // other applications see them as a single entry.
            DataObject data = new DataObject();

            SetDocument(documentFragment, data);

            Clipboard.SetDataObject(data);
        }
        
        private static void SetDocumentFragmentData(DocumentFragment documentFragment, IDataObject dataObject)
        {
            // A new GUID per copy lets paste detect staleness: after another copy, or after some
            // other application overwrites the clipboard, the labels no longer match.
            string guid = Guid.NewGuid().ToString();
            CopiedDocumentFragment = new LabeledDocumentFragment(guid, documentFragment);
            dataObject.SetData(RadDocumentGUID, guid); 
        }

        private static void SetRtfData(DocumentFragment documentFragment, IDataObject dataObject)
        {
            string rtfString = null;

            var provider = DocumentFormatProvidersManager.GetProviderByExtension("rtf");

            if (provider != null && provider.CanExport)
            {
                // The fragment is inserted into a new paged document measured at default size,
                // giving the RTF provider a whole laid-out document to export.
                RadDocument document = new RadDocument();
                document.LayoutMode = DocumentLayoutMode.Paged;
                document.MeasureAndArrangeInDefaultSize();
                document.InsertFragmentPublicSubstitute(documentFragment);

                using (var memoryStream = new System.IO.MemoryStream())
                {
                    provider.Export(document, memoryStream);
                    // Rewinds so the reader starts at the exported bytes instead of the stream's
                    // end.
                    memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

                    System.IO.StreamReader reader = new System.IO.StreamReader(memoryStream);
                    rtfString = reader.ReadToEnd();
                }
            }

            // rtfString stays null when no RTF provider exists or it cannot export; then no RTF
            // format is added.
            if (rtfString != null)
            {
                dataObject.SetData(DataFormats.Rtf, rtfString);
            }
        }

        public static void SetDocument(DocumentFragment documentFragment, IDataObject dataObject)
        {
            bool lockTaken = false;

            try
            {
                // The lockTaken flag makes the finally block release the lock only if it was
                // really acquired.
                Monitor.Enter(lockObject, ref lockTaken);

                // A null or empty fragment does not replace the previously stored one.
                if (documentFragment != null && !documentFragment.IsEmpty)
                {
                    ClipboardEx.documentClipboardData = documentFragment;
                }

                // RadDocument GUID format.
                try
                {
                    // Each format has its own try, so a failure in one, for example an RTF export
                    // exception, does not stop the other; errors are swallowed and never reach the
                    // caller.
                    SetDocumentFragmentData(documentFragment, dataObject);
                }
                catch
                {
                }

                // Rtf format.
                try
                {
                    SetRtfData(documentFragment, dataObject);
                }
                catch
                {
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lockObject);
                }
            }
        }

        private static void FillFormatProviderOrderList()
        {
            ClipboardHandler rtfHandler = new ClipboardHandler();
            rtfHandler.DocumentFormatProvider = DocumentFormatProvidersManager.GetProviderByExtension("rtf");
            rtfHandler.ClipboardDataFormat = DataFormats.Rtf;
            ClipboardEx.ClipboardHandlers.Add(rtfHandler);

            ClipboardHandler htmlHandler = new ClipboardHandler();
            htmlHandler.DocumentFormatProvider = DocumentFormatProvidersManager.GetProviderByExtension("html");
            htmlHandler.ClipboardDataFormat = DataFormats.Html;
            // CF_HTML clipboard data begins with "Name:value" header lines before the markup; this
            // filter removes them before the HTML provider imports the text.
            htmlHandler.ClipboardStringFilter = StripHtmlClipboardFormatHeaders;
            ClipboardEx.ClipboardHandlers.Add(htmlHandler);

            ClipboardHandler txtHandler = new ClipboardHandler();
            txtHandler.DocumentFormatProvider = DocumentFormatProvidersManager.GetProviderByExtension("txt");
            txtHandler.ClipboardDataFormat = DataFormats.UnicodeText;
            ClipboardEx.ClipboardHandlers.Add(txtHandler);
        }

        /// <summary>
        /// Returns document from the clipboard.
        /// </summary>
        /// <param name="dataFormat">The input parameter is <see cref="string"/></param>
        /// <param name="formatExtension">The input parameter is <see cref="string"/></param>
        [Obsolete]
        public static DocumentFragment GetDocumentFromClipboard(string dataFormat, string formatExtension, Func<string, string> clipboardStringFilter = null)
        {
            // The extension argument is ignored; only the data format chooses the handler.
            return ClipboardEx.GetDocumentFromClipboard(dataFormat, clipboardStringFilter);
        }

        public static DocumentFragment GetDocumentFromClipboard(string dataFormat, Func<string, string> clipboardStringFilter = null)
        {
            string value = null;
            // Only data whose runtime type is exactly string is used; any other object makes this
            // format yield null.
            object clipboardData = Clipboard.GetData(dataFormat);

            if (clipboardData != null && clipboardData.GetType () == typeof(string))
            {
                value = (string)clipboardData;
            }

            if (value == null)
            {
                return null;
            }

            if (clipboardStringFilter != null)
            {
                // The filter runs before both the GUID comparison and the import.
                value = clipboardStringFilter(value);
            }

            // GUID path: the kept fragment is returned only when its label equals the clipboard
            // value. Otherwise it is dropped and the method returns null.
            if (dataFormat == RadDocumentGUID)
            {
                if (CopiedDocumentFragment != null)
                {
                    if (CopiedDocumentFragment.Label == value)
                    {
                        return CopiedDocumentFragment.Fragment;
                    }
                    else
                    {
                        CopiedDocumentFragment = null;
                    }
                }
            }
            else
            {
                RadDocument document = null;
                // The handler is found by exact format string. An unknown format, a missing
                // provider or one that cannot import leaves document null, so null is returned.
                ClipboardHandler handler = ClipboardEx.ClipboardHandlers.Where(i => i.ClipboardDataFormat == dataFormat).FirstOrDefault();
                
                if (handler != null && handler.DocumentFormatProvider != null && handler.DocumentFormatProvider.CanImport)
                {
                    using (var memoryStream = new System.IO.MemoryStream())
                    {
                        System.IO.StreamWriter writer = new System.IO.StreamWriter(memoryStream);
                        writer.Write(value);
                        // Flush pushes the buffered characters into the stream before it is
                        // rewound for import.
                        writer.Flush();
                        memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

                        try
                        {
                            // Import errors are swallowed, so a malformed payload just makes this
                            // format return null and GetDocument moves on to the next handler.
                            document = handler.DocumentFormatProvider.Import(memoryStream);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                if (document != null)
                {
                    // IsLastParagraphClosed becomes false when the import tagged the last
                    // paragraph as unclosed, or when the source was a text format. For example,
                    // "abc" pasted from UnicodeText gives false.
                    bool lastParagraphClosed = true;

                    bool isClipboardDocumentCreatedByTextFormat = IsDocumentCreatedFromTextDataFormat(handler);
                    Paragraph lastDocumentParagraph = document.Sections.Last.Blocks.Last as Paragraph;
                    bool isLastParagraphUnclosed = lastDocumentParagraph != null && lastDocumentParagraph.Tag == FormatProviderUtils.UNCLOSED_PARAGRAPH_TAG;

                    if (isLastParagraphUnclosed || isClipboardDocumentCreatedByTextFormat)
                    {
                        lastParagraphClosed = false;
                        // Clears the marker tag so it does not stay on the pasted paragraph.
                        lastDocumentParagraph.Tag = null;
                    }

                    return new DocumentFragment(document)
                    {
                        IsLastParagraphClosed = lastParagraphClosed
                    };
                }
            }

            return null;
        }

        /// <summary>
        /// Counts UnicodeText, Text, OemText and Locale as text formats; a null handler counts as
        /// not text.
        /// </summary>
        private static bool IsDocumentCreatedFromTextDataFormat(ClipboardHandler handler)
        {
            if (handler == null)
            {
                return false;
            }
            bool isUnicodeText = handler.ClipboardDataFormat == DataFormats.UnicodeText;
            bool isText = handler.ClipboardDataFormat == DataFormats.Text;
            bool isOemText = handler.ClipboardDataFormat == DataFormats.OemText;
            bool isLocale = handler.ClipboardDataFormat == DataFormats.Locale;
            bool isClipboardDocumentCreatedByTextFormat = isUnicodeText || isText || isOemText || isLocale;
            return isClipboardDocumentCreatedByTextFormat;
        }

        private static DocumentFragment GetImageFromClipboard()
        {
            BitmapSource source = Clipboard.GetImage();
            if (source == null)
            {
                return null;
            }

            // Wraps the bitmap as an inline image in a one-element fragment.
            ImageInline imageInline = new ImageInline(new System.Windows.Media.Imaging.WriteableBitmap(source));
            DocumentFragment documentFragment = new DocumentFragment();

            documentFragment.Add(imageInline);

            return documentFragment;
        }

        /// <summary>
        /// Returns document from the clipboard.
        /// </summary>
        public static DocumentFragment GetDocument()
        {
            // The private format comes first, so an in-process copy pastes back without an export
            // and re-import round trip.
            DocumentFragment document = GetDocumentFromClipboard(RadDocumentGUID);

            if (document == null)
            {
                foreach (ClipboardHandler handler in ClipboardHandlers)
                {
                    document = GetDocumentFromClipboard(handler.ClipboardDataFormat, handler.ClipboardStringFilter);
                    if (document != null)
                    {
                        break;
                    }
                }
            }

            // The image is the last fallback; the result is null when none of these sources is
            // present.
            if (document == null)
            {
                document = ClipboardEx.GetImageFromClipboard();
            }

            return document;
        }

        #region Header striping for HTML format

        public static string StripHtmlClipboardFormatHeaders(string clipboardText)
        {
            // After TelerikHelper.CleanUpNewLines, the text is split on "\r\n". SkipWhile drops
            // leading lines that contain ':' and keeps everything from the first line without one.
            // For example, "Version:0.9\r\nStartHTML:10\r\n<html>" keeps only "<html>".
            string[] lines = TelerikHelper.CleanUpNewLines(clipboardText).Split(lineSeparator, StringSplitOptions.None);
            IEnumerable<string> decoded = lines.SkipWhile(line => line.Contains(':'));
            return string.Join(Environment.NewLine, decoded);
        }

        #endregion

        public static void SetDataObject(IDataObject dataObject)
        {
            // Passing true asks the clipboard to keep the data after this application exits.
            Clipboard.SetDataObject(dataObject, true);
        }

        /// <summary>
        /// Separator used by StripHtmlClipboardFormatHeaders.
        /// </summary>
        static string[] lineSeparator = new string[] { "\r\n" };

        /// <summary>
        /// Pairs a kept fragment with the GUID label written to the clipboard for it.
        /// </summary>
        class LabeledDocumentFragment
        {
            public string Label { get; private set; }
            public DocumentFragment Fragment { get; private set; }

            public LabeledDocumentFragment(string label, DocumentFragment fragment)
            {
                this.Label = label;
                this.Fragment = fragment;
            }
        }
    }
}
