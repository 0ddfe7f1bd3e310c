// Stands in for the syntax editor control of the WPF control suite, which can't be had here:
// a plain control that holds the text, the caret and the selection, with the members the callers use.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

using Telerik.Windows.Controls.SyntaxEditor.Tagging;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public class RadSyntaxEditor : Control
    {
        private string text = string.Empty;
        private int caretPosition;
        private int selectionStart;
        private int selectionLength;

        public RadSyntaxEditor()
        {
            this.TaggersRegistry = new TaggersRegistry();
        }

        public TaggersRegistry TaggersRegistry { get; private set; }

        /// <summary>
        /// Replaces the selection (if any) with the text at the caret and moves the caret past it.
        /// </summary>
        public void Insert(string value)
        {
            value = value ?? string.Empty;
            int start = this.selectionLength > 0 ? this.selectionStart : this.caretPosition;
            this.text = this.text.Remove(start, this.selectionLength).Insert(start, value);
            this.selectionLength = 0;
            this.caretPosition = start + value.Length;
        }

        /// <summary>
        /// Puts the selected text on the clipboard; an empty selection copies nothing.
        /// </summary>
        public void Copy()
        {
            if (this.selectionLength > 0)
            {
                Clipboard.SetText(this.text.Substring(this.selectionStart, this.selectionLength));
            }
        }
    }
}
