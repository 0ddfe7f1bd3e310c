using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
	/// <summary>
	/// Encapsulates a RadTextBox - multiline or single
	/// </summary>
	public class RadTextBox : RadInput
	{
		#region Fields

		private HtmlAnchor textBoxButton;
		private HtmlSpan strengthIndicator;
	    private bool isPassword;
	    private string labelMessage;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Returns whether the RadTextBox is multiline
		/// </summary>
		public bool IsMultiline
		{
			get 
			{
				return this.CallMethod<bool>("isMultiLine()"); 
			}
		}

		/// <summary>
		/// Gets the HtmlSpan element used to provide strength indication
		/// </summary>
		public HtmlSpan StrengthIndicator
		{
            get { return strengthIndicator; }
		}

        /// <summary>
        /// Gets if the RadTextBox is used to enter a password
        /// </summary>
        public bool IsInPasswordMode
        {
            get { return isPassword; }
            set { isPassword = value; }
        }

        /// <summary>
        /// Gets the label message of the RadTextBox
        /// </summary>
        public string LabelMessage
        {
            get { return labelMessage; }
            set { labelMessage = value; }
        }

		/// <summary>
		/// Returns whether the RadTextBox is used to enter a password (if build in button exist)
		/// </summary>
		public bool ShowButton
		{
			get
			{
				return this.CallMethod<bool>("get_showButton()"); 
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Performs click on the RadTextBox inner button
		/// </summary>
		public void ButtonClick()
		{
			if(textBoxButton == null)
			{
				throw new InvalidOperationException("The TextBox built-in button is not enabled!");
			}

			this.textBoxButton.Click();
		}

		/// <summary>
		/// Called by the framework when a control is wrapping an existing browser
		/// element; locates the button, strength indicator and label.
		/// </summary>
		public override void AssignElement(Element e)
		{
			base.AssignElement(e);

			if (this.InputType == RadInputControlType.TextBox)
			{
				// The built-in button is found by the id "<clientId>_GoButton" and stays null when
				// it is absent.
				textBoxButton = this.Find.ById<HtmlAnchor>(this.ClientId + "_GoButton"); 

                // Password mode is read from the hidden input's type attribute, so HiddenInput has
                // to have been set by the base class first.
                IsInPasswordMode = this.HiddenInput.GetAttributeValueOrEmpty("type") == "password";
                if (IsInPasswordMode)
                {
                    // The leading "~" makes this a partial id match.
                    strengthIndicator = Find.ById<HtmlSpan>("~passwordStrengthIndicator");
                }

                // The label is optional, and LabelMessage stays null when no "<clientId>_Label"
                // element exists.
                Element labelElement = this.Find.ById(this.ClientId + "_Label");
                if (labelElement != null)
                {
                    LabelMessage = labelElement.InnerText;
                }
			}
		}

		#endregion Methods
	}
}
