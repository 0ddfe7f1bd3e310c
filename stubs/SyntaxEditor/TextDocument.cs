// Stands in for the text document of the WPF control suite's syntax editor core: the text, its
// snapshots and its change event.
using System;
using System.Text;

namespace Telerik.Windows.SyntaxEditor.Core.Text
{
    public class TextDocument
    {
        private readonly StringBuilder text = new StringBuilder();

        public event EventHandler TextChanged;

        public TextSnapshot CurrentSnapshot
        {
            get { return new TextSnapshot(this.text.ToString()); }
        }

        public void Insert(int position, string value)
        {
            this.Replace(position, 0, value);
        }

        internal void Replace(int position, int length, string value)
        {
            this.text.Remove(position, length).Insert(position, value);
            this.TextChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The text of a document at one moment.
    /// </summary>
    public class TextSnapshot
    {
        private readonly string text;

        public TextSnapshot(string text)
        {
            this.text = text;
        }

        public int Length
        {
            get { return this.text.Length; }
        }

        public string GetText()
        {
            return this.text;
        }
    }
}
