// Stands in for the document of the syntax editor library that 010 uses (not to be had here): the text, its
// lines, the header and footer shown around it, its changes (raised as TextChanged with what was inserted and
// deleted) and the semantic parse that its language makes of it (done at once on Reparse).
using System;
using System.IO;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor
{
    public enum DocumentModificationType
    {
        Overwrite,
        Enter,
        Typing,
        Delete,
        Replace
    }

    public enum LineTerminator
    {
        Os,
        CarriageReturnNewline,
        Newline
    }

    public struct TextRange
    {
        public TextRange(int startOffset, int endOffset)
        {
            this.StartOffset = startOffset;
            this.EndOffset = endOffset;
        }

        public int StartOffset { get; }

        public int EndOffset { get; }

        public int Length
        {
            get { return this.EndOffset - this.StartOffset; }
        }
    }

    /// <summary>
    /// A language the document is parsed with.
    /// </summary>
    public abstract class SyntaxLanguage
    {
        /// <summary>
        /// Parses the text into the document's semantic parse data.
        /// </summary>
        protected internal abstract object Parse(string text);
    }

    public delegate void DocumentModificationEventHandler(object sender, DocumentModificationEventArgs e);

    public class Document : IDisposable
    {
        private readonly StringBuilder text = new StringBuilder();
        private DocumentLineCollection lines;

        public event DocumentModificationEventHandler TextChanged;

        public event EventHandler SemanticParseDataChanged;

        public Document()
        {
            this.HeaderText = string.Empty;
            this.FooterText = string.Empty;
        }

        public SyntaxLanguage Language { get; set; }

        public object LanguageData { get; set; }

        public bool AutoConvertTabsToSpaces { get; set; }

        public string HeaderText { get; set; }

        public string FooterText { get; set; }

        public object SemanticParseData { get; private set; }

        public int Length
        {
            get { return this.text.Length; }
        }

        public string Text
        {
            get { return this.text.ToString(); }
            set { this.Change(DocumentModificationType.Replace, 0, this.text.Length, value ?? string.Empty); }
        }

        public DocumentLineCollection Lines
        {
            get
            {
                if (this.lines == null)
                {
                    this.lines = new DocumentLineCollection(this.text.ToString());
                }

                return this.lines;
            }
        }

        public string GetSubstring(int offset, int length)
        {
            return this.text.ToString(offset, length);
        }

        public void InsertText(DocumentModificationType type, int offset, string value)
        {
            this.Change(type, offset, 0, value);
        }

        public void DeleteText(DocumentModificationType type, int offset, int length)
        {
            this.Change(type, offset, length, string.Empty);
        }

        public void ReplaceText(DocumentModificationType type, TextRange range, string value)
        {
            this.Change(type, range.StartOffset, range.Length, value);
        }

        /// <summary>
        /// Parses the text with the document's language and raises SemanticParseDataChanged.
        /// </summary>
        public void Reparse()
        {
            if (this.Language == null)
            {
                return;
            }

            this.SemanticParseData = this.Language.Parse(this.text.ToString());
            this.SemanticParseDataChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SaveFile(string path, LineTerminator terminator)
        {
            string newLine = terminator == LineTerminator.Newline ? "\n"
                : terminator == LineTerminator.CarriageReturnNewline ? "\r\n" : Environment.NewLine;
            File.WriteAllText(path, this.text.ToString().Replace("\r\n", "\n").Replace("\n", newLine));
        }

        public void Dispose()
        {
            this.TextChanged = null;
            this.SemanticParseDataChanged = null;
        }

        private void Change(DocumentModificationType type, int offset, int deleteLength, string inserted)
        {
            if (this.AutoConvertTabsToSpaces)
            {
                inserted = inserted.Replace("\t", "    ");
            }

            DocumentLineCollection before = this.Lines;
            string deleted = this.text.ToString(offset, deleteLength);
            this.text.Remove(offset, deleteLength).Insert(offset, inserted);
            this.lines = null;

            var modification = new DocumentModification(type, offset, inserted, deleted, before.IndexOf(offset),
                before.IndexOf(offset + deleteLength), this.Lines.IndexOf(offset + inserted.Length));
            this.TextChanged?.Invoke(this, new DocumentModificationEventArgs(modification));
        }
    }

    /// <summary>
    /// One change of a document: where it starts, what was deleted and inserted, and the lines it spans.
    /// </summary>
    public class DocumentModification
    {
        internal DocumentModification(DocumentModificationType type, int startOffset, string insertedText,
            string deletedText, int startLineIndex, int deletionEndLineIndex, int insertionEndLineIndex)
        {
            this.Type = type;
            this.StartOffset = startOffset;
            this.InsertedText = insertedText;
            this.DeletedText = deletedText;
            this.StartLineIndex = startLineIndex;
            this.DeletionEndLineIndex = deletionEndLineIndex;
            this.InsertionEndLineIndex = insertionEndLineIndex;
        }

        public DocumentModificationType Type { get; }

        public int StartOffset { get; }

        public string InsertedText { get; }

        public string DeletedText { get; }

        public int StartLineIndex { get; }

        public int DeletionEndLineIndex { get; }

        public int InsertionEndLineIndex { get; }

        public int LinesInserted
        {
            get { return CountLines(this.InsertedText); }
        }

        public int LinesDeleted
        {
            get { return CountLines(this.DeletedText); }
        }

        public int LengthDelta
        {
            get { return this.InsertedText.Length - this.DeletedText.Length; }
        }

        private static int CountLines(string value)
        {
            int count = 0;
            foreach (char c in value)
            {
                if (c == '\n')
                {
                    count++;
                }
            }

            return count;
        }
    }

    public class DocumentModificationEventArgs : EventArgs
    {
        public DocumentModificationEventArgs(DocumentModification modification)
        {
            this.Modification = modification;
        }

        public DocumentModification Modification { get; }
    }
}
