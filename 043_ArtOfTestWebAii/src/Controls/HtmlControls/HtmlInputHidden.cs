using System;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
	/// <summary>
	/// Object Model for <c>'input'</c> HTML control of type='hidden'
	/// </summary>
	/// <example>This example shows a hidden input element.
	/// <code>
	/// <![CDATA[
	/// <!-- HTML Document to test -->
	/// <input id="tbUsername" type="hidden" value="user1">
	/// ]]>
	/// </code>
	/// </example>	
	/// <seealso cref="ArtOfTest.WebAii.Controls.HtmlControls.HtmlInputControl"/>
	public class HtmlInputHidden : HtmlInputControl
	{
        public HtmlInputHidden(Element element) : base(element) { }

        public HtmlInputHidden(){ }

		/// <summary>
		/// Assigns the element to this control object.
		/// </summary>
		/// <param name="e"></param>
		public override void AssignElement(Element e)
		{
			base.AssignElement(e);

			// This must always be hidden type
            ValidateType(InputElementType.Hidden);
		}
	}

}
