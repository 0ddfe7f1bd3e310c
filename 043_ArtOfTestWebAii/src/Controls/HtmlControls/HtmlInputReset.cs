using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Object Model for <c>'input'</c> HTML control of type='reset' 
    /// </summary>
    public class HtmlInputReset : HtmlInputControl
    {
        public HtmlInputReset(Element element) : base(element) { }

        public HtmlInputReset(){ }

		/// <summary>
		/// Assigns the element to this control object.
		/// </summary>
		/// <param name="e"></param>
		public override void AssignElement(Element e)
		{
			base.AssignElement(e);

			// This must always be reset type
            ValidateType(InputElementType.Reset);

		}
    }	
}
