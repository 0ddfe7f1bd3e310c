namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	using System;
	using ArtOfTest.WebAii.Controls.HtmlControls;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Silverlight.UI;

	#region RadAutoSuggestBox

	/// <summary>
	/// Represents an intance of the RadAutoSuggestBox control.
	/// </summary>
	public class RadAutoSuggestBox : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadAutoSuggestBox
	{
		/// <summary>
		/// Constructs a RadAutoSuggestBox instance.
		/// </summary>
		public RadAutoSuggestBox()
		{
		}

		#region AutoSuggestBox
		#region RadAutoSuggestBox properties
		/// <summary>
		/// Get a reference to the 'clear button' RadButton.
		/// </summary>
		public RadButton ClearButton
		{
			get { return this.Find.ByName<RadButton>("PART_ClearButton"); }
		}

		/// <summary>
		/// Get a reference to the 'Query button' RadButton.
		/// </summary>
		public RadButton QueryButton
		{
			get { return this.Find.ByName<RadButton>("PART_QueryButton"); }
		}

		/// <summary>
		/// Gets the TextBox of the RadAutoSuggestBox.
		/// </summary>
		public FrameworkElement TextBoxElement
		{
			// Found as a watermark text box but exposed as a plain element; Text casts it back.
			get { return this.Find.ByName<RadWatermarkTextBox>("PART_TextBox"); }
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Gets the value of text in the RadAutoSuggestBox
		/// </summary>
		public override String Text
		{
			get
			{
				// Throws a null reference error when PART_TextBox is missing from the template.
				return this.TextBoxElement.CastAs<RadWatermarkTextBox>().Text;
			}
		}

		/// <summary>				
		/// Type the specified text into this AutoSuggestBox.
		/// This method clicks on the AutoSuggestBox first, then uses
		/// the keyboard to "send keys" based on the provided keyboard input.
		/// </summary>
		/// <param name="text">Text to type into this control</param>
		/// <param name="keyPressTime">Total time to take to perform keyboard events.</param>
		public void TypeText(string text, int keyPressTime)
		{
			this.TypeTextIntoInput(text, keyPressTime);
		}

		/// <summary>
		/// Always clicks the control before sending keys, so focus moves to the box first.
		/// </summary>
		private void TypeTextIntoInput(string text, int keyPressTime)
		{
			// keyPressTime is the total time spread over all key events.
			this.User.TypeText(text, keyPressTime, true);			
		}
		#endregion
		#endregion		
	}

	#endregion RadAutoSuggestBox
}
