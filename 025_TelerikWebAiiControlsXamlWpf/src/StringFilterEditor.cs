/*
 * Wraps a string filter editor, returning the first text box and first toggle button found by type
 * in its subtree as the text input and match-case control; the interface members forward to these.
 */
using ArtOfTest.WebAii.Silverlight;
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	#region IStringFilterEditor Implementation

	public class StringFilterEditor : ArtOfTest.WebAii.Silverlight.UI.Control, IStringFilterEditor
	{
		public ArtOfTest.WebAii.Silverlight.UI.TextBox StringFilterEditorTextBox
		{
			get
			{
				return this.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.TextBox>();
			}
		}

		public RadToggleButton MatchCase
		{
			get
			{
				return this.Find.ByType<RadToggleButton>();
			}
		}

		ArtOfTest.WebAii.Silverlight.UI.TextBox IStringFilterEditor.StringFilterEditorTextBox
		{
			get
			{
				return this.StringFilterEditorTextBox;
			}
		}

		IRadToggleButton IStringFilterEditor.MatchCase
		{
			get
			{
				return this.MatchCase;
			}
		}
	}

	#endregion
}
