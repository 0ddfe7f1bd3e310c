/*
 * Gives automation access to a string filter editor's text box and match-case toggle. Each is
 * found, on every read, as the first element of its type inside the editor. The explicit interface
 * members return the same elements.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class StringFilterEditor : Control, IStringFilterEditor
    {
        /// <summary>
        /// Gets the StringFilterEditorTextBox <see cref="TextBox" />
        /// </summary>
        public TextBox StringFilterEditorTextBox
        {
            get { return this.Find.ByType<TextBox>(); }
        }

        /// <summary>
        /// Gets the MatchCase <see cref="RadToggleButton" />
        /// </summary>
        public RadToggleButton MatchCase
        {
            get { return this.Find.ByType<RadToggleButton>(); }
        }

        #region Explicit implementation

        TextBox IStringFilterEditor.StringFilterEditorTextBox
        {
            get { return this.StringFilterEditorTextBox; }
        }

        IRadToggleButton IStringFilterEditor.MatchCase
        {
            get { return this.MatchCase; }
        }

        #endregion
    }
}
