/*
 * Export code uses these helpers to map a file extension to the name of the assembly that handles
 * it, and to ready a document whose fields must be written out in one display mode.
 * PrepareDocumentWithFieldsForExport first calls ContainsFields and then runs
 * PrepareDocumentWithFieldsInternal on the main document and on each child document. All of these
 * methods are static and keep no state between calls.
 */
using System;
using System.Linq;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Fields;

namespace Telerik.Windows.Documents.FormatProviders
{
    /// <summary>
    /// Provides common utility methods.
    /// </summary>
    internal static class FormatProviderUtils
    {
        public static readonly string UNCLOSED_PARAGRAPH_TAG = "unclosed";

        /// <summary>
        /// Gets the assembly name by the provided extension.
        /// </summary>
        /// <param name="extension">The file extension, with or without the leading dot.</param>
        /// <returns>The assembly name, or null when the extension is not known.</returns>
        public static string GetAssemblyNameByExtension(string extension)
        {
            string assemblyName = null;
            // The match is case-sensitive, so "TXT" or ".Htm" return null, while "htm", ".htm",
            // "html" and ".html" all give the Html assembly name.
            switch (extension)
            {
                case ".txt":
                case "txt":
                    assemblyName = "Telerik.Windows.Documents";
                    break;
                case ".xaml":
                case "xaml":
                    assemblyName = "Telerik.Windows.Documents.FormatProviders.Xaml";
                    break;
                case ".html":
                case "html":
                case ".htm":
                case "htm":
                    assemblyName = "Telerik.Windows.Documents.FormatProviders.Html";
                    break;
                case ".docx":
                case "docx":
                    assemblyName = "Telerik.Windows.Documents.FormatProviders.OpenXml";
                    break;
                case ".pdf":
                case "pdf":
                    assemblyName = "Telerik.Windows.Documents.FormatProviders.Pdf";
                    break;
            }

            return assemblyName;
        }

        public static RadDocument PrepareDocumentWithFieldsForExport(RadDocument originalDocument, FieldDisplayMode resultMode)
        {
            // With no fields anywhere, the caller gets back the same instance, not a copy.
            if (!ContainsFields(originalDocument))
            {
                return originalDocument;
            }

            // Field display changes are made on this deep copy, so the caller's document keeps its
            // own field modes.
            RadDocument document = originalDocument.CreateDeepCopy(true);

            //Perform the main operation.
            PrepareDocumentWithFieldsInternal(document, resultMode);

            document.ExecuteActionOnAllChildDocuments(childDocument =>
            {
                PrepareDocumentWithFieldsInternal(childDocument, resultMode);
            });

            // Paged layout is set only for this measure and arrange pass; the copy then takes back
            // the original document's layout mode.
            document.LayoutMode = DocumentLayoutMode.Paged;
            document.MeasureAndArrangeInDefaultSize();
            document.LayoutMode = originalDocument.LayoutMode;

            return document;
        }

        private static void PrepareDocumentWithFieldsInternal(RadDocument document, FieldDisplayMode resultMode)
        {
            // Only fields that have nested fields and are not yet shown as Code are gathered, and
            // Reverse makes the later ones come first.
            var nestedFieldsBeforeSwitching = document.EnumerateChildrenOfType<FieldRangeStart>()
                    .Where(s => s.Field.HasNestedFields && s.Field.DisplayMode != FieldDisplayMode.Code)
                    .Reverse()
                    .ToList();

            // The list is queried again after each pass, so the loop ends only when no field with
            // nested fields is left outside Code mode.
            while (nestedFieldsBeforeSwitching.Count != 0)
            {
                foreach (var nestedFied in nestedFieldsBeforeSwitching)
                {
                    document.ChangeFieldDisplayModePublicSubstitute(nestedFied, FieldDisplayMode.Code);
                }

                nestedFieldsBeforeSwitching = document.EnumerateChildrenOfType<FieldRangeStart>()
                    .Where(s => s.Field.HasNestedFields && s.Field.DisplayMode != FieldDisplayMode.Code)
                    .Reverse()
                    .ToList();
            }

            // This second pass covers every field, nested or not, and again runs last to first.
            var nestedFieldsAfterSwitching = document.EnumerateChildrenOfType<FieldRangeStart>()
                .Reverse()
                .ToList();

            foreach (var nestedField in nestedFieldsAfterSwitching)
            {
                // Fields already in resultMode are skipped, so only the others are switched.
                if (nestedField.Field.DisplayMode != resultMode)
                {
                    document.ChangeFieldDisplayModePublicSubstitute(nestedField, resultMode);
                }
            }
        }

        private static bool ContainsFields(RadDocument document)
        {
            if (document.EnumerateChildrenOfType<FieldRangeStart>().Any())
            {
                return true;
            }

            // The lambda sets this flag, and a single child document with a field is enough to
            // make the result true.
            bool childDocumentHasFields = false;

            document.ExecuteActionOnAllChildDocuments(childDocument =>
            {
                if (childDocument.EnumerateChildrenOfType<FieldRangeStart>().Any())
                {
                    childDocumentHasFields = true;
                }
            });

            return childDocumentHasFields;
        }
    }
}
