/*
 * Defines two is-or-is-not verifications for RadInput controls. TextBoxLabelVerificationDescriptor
 * compares a RadTextBox's label message with an expected string, and
 * AutoPostBackVerificationDescriptor checks whether auto postback is enabled. In each, Verify
 * reads the live control and throws VerificationException on a mismatch. ToCode first runs the
 * base generation, then emits the same check with the same failure text.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadInput
{
	#region TextBoxLabelVerificationDescriptor
	[Serializable]
    [DataContract(Name = "TextBoxLabelVerificationDescriptor")]
	public class TextBoxLabelVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		public TextBoxLabelVerificationDescriptor() { }
		/// <summary>
		/// The element form names the control "RadTextBox" and registers the textbox control type
		/// under it.
		/// </summary>
		public TextBoxLabelVerificationDescriptor(Element input, string label)
			: base("RadTextBox", input)
		{
			// Init members:
            this.label = label;

			TargetsCustomControlTypes.Add(ControlName, typeof(RadTextBoxHtmlControl));
		}

		[Category("Behavior")]
		[DataMember(Name="LabelMessage")]
        [Description("The TextBox label message.")]
		[DataDriven]
		public string LabelMessage
		{
			get { return label; }
			set { 
                label = value;
				OnPropertyChanged("LabelMessage");
			}
		}

		protected override string Description
		{
			// Example: Is with "Required" gives: built-in label message is 'Required'.
			get { return string.Format("built-in label message {0} '{1}'.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", LabelMessage); }
		}

		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new TextBoxLabelQuickTask() };
		}

		public override void Verify(ArtOfTest.WebAii.Core.Browser targetBrowser)
		{
			RadTextBoxHtmlControl textBox = ControlElement.As<RadTextBoxHtmlControl>();
			// The check fails when the mode is Is and the strings differ, or IsNot and they are
			// equal. E.g. Is, expected "Name", actual "Nme" gives true != false, so it throws.
			string actualErrorMessage = textBox.LabelMessage;

			// Evaluate result
			if((IsOrIsNot == SimpleBooleanLogic.Is) != (LabelMessage == actualErrorMessage))
			{
				string info = "RadTextBoxlabel message verification failed";
				// For IsNot the expected text is shown with a "not " prefix.
				string expected = IsOrIsNot == SimpleBooleanLogic.Is? LabelMessage.ToString() : "not " + LabelMessage;

				throw new VerificationException(targetBrowser, this, info , expected, actualErrorMessage);
				
			}
		}
     	
		public override void ToCode()
		{
			base.ToCode();
			// Same message as Verify, so generated code reports failures the same way.
			string expectedInfo = "RadTextBoxlabel message verification failed";

			// Write the performed actions in code:
			ToCode(expectedInfo, typeof(RadTextBoxHtmlControl), "LabelMessage", LabelMessage, IsOrIsNot == SimpleBooleanLogic.Is);
		}
		#region Private Members and Properties

		private string label;		

		#endregion
	}
	#endregion

	#region AutoPostBackVerificationDescriptor
	[Serializable]
    [DataContract(Name="AutoPostBackVerificationDescriptor")]
	public class AutoPostBackVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		public AutoPostBackVerificationDescriptor() { }
		public AutoPostBackVerificationDescriptor(Element input, bool  value)
			: base(input)
		{
			// Init members:
			IsOrIsNot =  value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot; 
		
			TargetsCustomControlTypes.Add(ControlName, typeof(RadInputHtmlControl));
		}

		protected override string Description
		{
			get { return string.Format("auto postback {0} enabled.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"); }
		}

		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new AutoPostBackQuickTask() };
		}

		public override void Verify(ArtOfTest.WebAii.Core.Browser targetBrowser)
		{
			RadInputHtmlControl combo = ControlElement.As<RadInputHtmlControl>();
			bool actualResult = combo.AutoPostBack;
            // Verify fails on any difference and reports both booleans as text, e.g. expected
            // "True", actual "False".
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;

			// Evaluate result
			if(actualResult != expected)
			{
				string info = "RadInput: auto postback enabled verification failed";

				throw new VerificationException(targetBrowser, this, info , expected.ToString(), actualResult.ToString());
				
			}
		}
     	
		public override void ToCode()
		{
			base.ToCode();
			// The generated check targets the AutoPostBack property with the same failure text as
			// Verify.
			string expectedInfo = "RadInput: auto postback enabled verification failed";

			// Write the performed actions in code:
			ToCode(expectedInfo, typeof(RadInputHtmlControl), "AutoPostBack", IsOrIsNot == SimpleBooleanLogic.Is);
		}
	}
	#endregion
}
