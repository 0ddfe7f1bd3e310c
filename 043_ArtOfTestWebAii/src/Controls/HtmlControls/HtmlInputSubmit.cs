using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Object Model for <c>'input'</c> HTML control of type='submit'."/> 
    /// </summary>
    public class HtmlInputSubmit : HtmlInputControl
    {
        public HtmlInputSubmit(Element element) : base(element) { }

        public HtmlInputSubmit(){ }

		/// <summary>
		/// Assigns the element to this control object.
		/// </summary>
		/// <param name="e"></param>
		public override void AssignElement(Element e)
		{
			base.AssignElement(e);

			// This must always be submit type
            ValidateType(InputElementType.Submit);
        }
    }
}
