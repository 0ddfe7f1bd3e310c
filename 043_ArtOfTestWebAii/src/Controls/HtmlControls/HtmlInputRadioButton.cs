using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.ObjectModel;


namespace ArtOfTest.WebAii.Controls.HtmlControls
{
	/// <summary>
	/// Provides extension methods for the <see cref="HtmlInputRadioButton"/>.
	/// </summary>
	public static class HtmlInputRadioButtonExtensions
	{
		/// <summary>
		/// Shared by all radio buttons; it is created once when the class is first used.
		/// </summary>
		private static AssertCheck checkAssert;

		static HtmlInputRadioButtonExtensions()
		{
			checkAssert = new AssertCheck();
		}

		/// <summary>
		/// Asserts the state of the CheckBox/Radio control.
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		/// <example>This example asserts the checked state of a checkbox element.
		/// <code>
		/// <![CDATA[
		/// <!-- HTML Document to test -->
		/// <input id="chkTestCheck" type="checkbox" checked>
		/// 
		/// [C#]
		/// 
		/// // Gets a reference to the HtmlInputCheckBox with id 'chkTestCheck'
		/// HtmlInputCheckBox chk = Find.ById<HtmlInputCheckBox>("chkTestCheck");
		/// 
		/// // Use the assert object model to assert that the checkbox is checked
		/// chk.AssertCheck().IsTrue();
		/// 
		/// // Use the assert object model to assert that the checkbox
		/// // is unchecked.
		/// chk.AssertCheck().IsFalse();
		/// 
		/// ]]>
		/// </code>
		/// </example>
		public static AssertCheck AssertCheck(this HtmlInputRadioButton control)
		{
			// Every call shares one static assert object and only swaps its target, so an assert
			// held from an earlier call now points at the latest control.
			checkAssert.Target = control;
			return checkAssert;
		}
	}

	/// <summary>
	/// Object Model for <c>'input'</c> HTML control of type='radio'
	/// </summary>
	/// <example>This example selects a radio button.
	/// Notice we can invoke 'Check' method since this control
	/// derives from <see cref="ArtOfTest.WebAii.Controls.HtmlControls.HtmlRadioCheckboxControl"/>.
	/// <code>
	/// <![CDATA[
	/// <!-- HTML Document to test -->
	/// <input id="radTestRadio" type="radio">
	/// 
	/// [C#]
	/// 
	/// // Gets a reference to the HtmlInputRadioButton with id 'radTestRadio'
	/// HtmlInputRadioButton radio = Find.ById<HtmlInputRadioButton>("radTestRadio");
	/// 
	/// // Now check the radio button using the "Check" method
	/// // method defined on the HtmlRadioCheckboxControl class
	/// radio.Check();
	/// 
	/// ]]>
	/// </code>
	/// </example>
	/// <seealso cref="ArtOfTest.WebAii.Controls.HtmlControls.HtmlRadioCheckboxControl"/>
	public class HtmlInputRadioButton : HtmlRadioCheckboxControl
	{
        public HtmlInputRadioButton(Element element) : base(element) { }

        public HtmlInputRadioButton(){ }

		/// <summary>
		/// Assigns the element to this control object.
		/// </summary>
		/// <param name="e"></param>
		public override void AssignElement(Element e)
		{
			base.AssignElement(e);

			// This must always be a radio type
			ValidateType(InputElementType.Radio);
		}

	}
}
