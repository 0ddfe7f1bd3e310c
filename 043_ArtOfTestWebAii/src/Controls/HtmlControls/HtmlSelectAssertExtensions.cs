using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
	/// <summary>
	/// Asserts drop downs.
	/// </summary>
	public static class HtmlSelectAssertExtensions
	{
		private static AssertSelect selectAssert;

		static HtmlSelectAssertExtensions()
		{
			HtmlSelectAssertExtensions.selectAssert = new AssertSelect();
		}

		/// <summary>
		/// Asserts the state of this control.
		/// </summary>
		/// <returns></returns>
		/// <example>This example asserts the selected value of a drop down.
		/// <code>
		/// <![CDATA[
		/// <!-- HTML Document to test -->
		/// <select id="ddlTest">
		///		<option>Red</option>
		///		<option>Green</option>
		///		<option>Blue</option>
		/// </select> 
		/// 
		/// [C#]
		/// 
		/// // Gets a reference to the HtmlSelect with id 'ddlTest'
		/// HtmlSelect select = Find.ById<HtmlSelect>("ddlTest");
		/// 
		/// // Use the assert object model to assert that the selected value
		/// // is "Red"
		/// select.AssertSelect().SelectedValueIs("Red");
		/// 
		/// // Assert that the first option "Red" is the selected option.
		/// select.AssertSelect().SelectedValueIs(0);
		/// ]]>
		/// </code>
		/// </example>
		public static AssertSelect AssertSelect(this HtmlSelect control)
		{
			// Returns the shared static instance with its target replaced; it is not safe to use
			// from several threads at once.
			HtmlSelectAssertExtensions.selectAssert.Target = control;
			return HtmlSelectAssertExtensions.selectAssert;
		}

		/// <summary>
		/// Asserts the state of this control.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="throwOnFailure"></param>
		/// <returns></returns>
		/// <example>
		/// To configure assert to throw on assert failure, use
		/// <code>
		/// <![CDATA[
		/// 
		/// // Gets a reference to the HtmlSelect with id 'ddlTest'
		/// HtmlSelect select = Find.ById<HtmlSelect>("ddlTest");
		/// 
		/// // specify throwOnFailure = true to cause the assert to throw and exception
		/// select.AssertSelect(true).SelectedValueIs("Red");
		/// ]]>
		/// </code>
		/// </example>
		public static AssertSelect AssertSelect(this HtmlSelect control, bool throwOnFailure)
		{
			// A new instance, so the given throw setting applies only to this assert.
			return new AssertSelect(control, throwOnFailure);
		}
	}
}
