using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Exceptions;

namespace Telerik.WebAii.Controls.Html
{	/// <summary>
	/// Encapsulates a RadMaskedTextBox
	/// </summary>
	public class RadMaskedTextBox : RadInput
    {
        #region Properties

	    /// <summary>
		/// Get if the RadMaskedTextBox supports multiple lines. This is true when the mask contains carriage return
		/// </summary>
		public bool IsMultiline
		{
			get
			{
				// This is true when the mask includes a carriage return.
				return this.CallMethod<bool>("isMultiLine()"); 
			}
		}

    	/// <summary>
		/// Returns the value of the RadMaskedTextBox - including the literals
		/// </summary>
		public string ValueWithLiterals
		{
			get
			{
				return this.CallMethod<string>("get_valueWithLiterals()"); 
			}
		}

    	/// <summary>
		/// Returns the value of the RadMaskedTextBox - including the literals and the promp
		/// </summary>
		public string ValueWithPromptAndLiterals
		{
			get
			{
				return this.CallMethod<string>("get_valueWithPromptAndLiterals()"); 
			}
		}

    	/// <summary>
		/// Gets or sets whether the RadMaskedTextBox will treat mask enumerations with empty values as valid.
		/// </summary>
		public bool AllowEmptyEnumerations
		{
			get
			{
				return this.CallMethod<bool>("get_allowEmptyEnumerations()"); 
			}
			set
			{
				// The bool is formatted as 'true' or 'false' and passed unquoted, as
				// a JavaScript boolean.
				this.CallMethod<bool>(string.Format("set_allowEmptyEnumerations({0})", value ? "true" : "false")); 
			}
		}

    	/// <summary>
		/// Gets or sets whether the RadMaskedTextBox will hide its prompt character (if any has been set) 
		/// when the input has none of the characters set from the mask
		/// </summary>
		public bool HideOnBlur
		{
			get
			{
				return this.CallMethod<bool>("get_hideOnBlur()"); 
			}
			set
			{
				// The value is passed the same way as in AllowEmptyEnumerations, as an unquoted
				// 'true' or 'false'.
				this.CallMethod<bool>(string.Format("set_hideOnBlur({0})", value ? "true" : "false")); 
			}
		}

        #endregion Properties

	}
}
