/*
 * Implements the UI Automation value pattern for RadRichTextBox, treating the document's
 * plain-text export as the value. SetValue replaces the content with the given string, and
 * IsReadOnly mirrors the editor's flag.
 */
using System.Windows.Automation.Provider;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders.Txt;

namespace Telerik.Windows.Automation.RichTextBox
{
    internal class ValueProvider : IValueProvider
    {
        private readonly RadRichTextBox radRichTextBox;

        public ValueProvider(RadRichTextBox radRichTextBox)
        {
            this.radRichTextBox = radRichTextBox;
        }

        bool IValueProvider.IsReadOnly
        {
            get
            {
                return this.radRichTextBox.IsReadOnly;
            }
        }

        void IValueProvider.SetValue(string value)
        {
            // Everything is selected first, so Insert replaces the whole document rather than
            // inserting at the caret.
            this.radRichTextBox.Document.Selection.SelectAll();
            this.radRichTextBox.Insert(value);
        }

        string IValueProvider.Value
        {
            get
            {
                // A new TxtFormatProvider exports the entire document on every read, so the cost
                // grows with the document's size.
                TxtFormatProvider formatProvider = new TxtFormatProvider();
                string value = formatProvider.Export(this.radRichTextBox.Document);
                return value;
            }
        }
    }
}
