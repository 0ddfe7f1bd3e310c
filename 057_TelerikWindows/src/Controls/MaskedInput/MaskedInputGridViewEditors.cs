namespace Telerik.Windows.Controls
{
    using System.Windows;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Edits a grid cell with a masked input: the text given by the cell is typed into it as if
    /// pasted over the whole text.
    /// </summary>
    public class MaskedInputGridViewEditor : IGridViewEditor
    {
        private readonly RadMaskedInputBase input;

        public MaskedInputGridViewEditor(RadMaskedInputBase input)
        {
            this.input = input;
        }

        public void FocusEditor()
        {
            this.input.Focus();
        }

        public void SelectAll()
        {
            this.input.SelectAll();
        }

        public void SetText(string text)
        {
            this.input.SelectAll();
            this.input.PasteText(text);
        }

        public void MoveCaretToEnd()
        {
            this.input.Select(this.input.Text.Length, 0);
        }

        public void SetCaretToPoint(Point point)
        {
            int index = this.input.GetCharacterIndexFromPoint(point, true);
            this.input.Select(index < 0 ? this.input.Text.Length : index, 0);
        }
    }

    public class MaskedNumericInputGridViewEditor : MaskedInputGridViewEditor
    {
        public MaskedNumericInputGridViewEditor(RadMaskedNumericInput input)
            : base(input)
        {
        }
    }

    public class MaskedCurrencyInputGridViewEditor : MaskedInputGridViewEditor
    {
        public MaskedCurrencyInputGridViewEditor(RadMaskedCurrencyInput input)
            : base(input)
        {
        }
    }
}
