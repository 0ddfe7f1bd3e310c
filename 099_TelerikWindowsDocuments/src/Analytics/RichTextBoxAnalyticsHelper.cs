/*
 * Reports document open, save and print actions of a RadRichTextBox to TraceMonitor as atomic
 * feature events. Open and save events carry the file extension as well, after TrimExtension
 * normalizes it.
 */
using System;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.Analytics
{
    static class RichTextBoxAnalyticsHelper
    {
          static readonly string SaveDocument = "SaveDocument";

          static readonly string OpenDocument = "OpenDocument";

        internal static void TraceOpenDocument(RadRichTextBox editor, string extension)
        {
            TraceMonitor.TrackAtomicFeature(editor, OpenDocument, TrimExtension(extension));
        }

        internal static void TraceSaveDocument(RadRichTextBox editor, string extension)
        {
            TraceMonitor.TrackAtomicFeature(editor, SaveDocument, TrimExtension(extension));
        }

        internal static void TracePrint(RadRichTextBox editor)
        {
            TraceMonitor.TrackAtomicFeature(editor, "Print");
        }

        internal static void TraceMailMerge(RadRichTextBox editor)
        {
        }

        internal static void TraceHyperlinkNavigation(RadRichTextBox editor)
        {
        }

        internal static void TraceCommentInserted(RadRichTextBox editor)
        {
        }

        internal static void TraceCommentDeleted(RadRichTextBox editor)
        {
        }

        private static string TrimExtension(string extension)
        {
            // Trim removes surrounding whitespace, then any leading dots and spaces are stripped.
            // For example, " .docx " becomes "docx" and "..rtf" becomes "rtf", so the same format
            // is always reported under one name.
            return extension.Trim().TrimStart('.', ' ');
        }
    }
}
