using System;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Object Model for <c>'span'</c> HTML control.
    /// </summary>
    public class HtmlSpan : HtmlContainerControl
    {
        public HtmlSpan(Element e) : base(e) { }

        public HtmlSpan() { }

        /// <summary>
        /// Assigns the element to this control object.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            // A span element is the only tag that passes this check.
            base.AssignElement(e);

            // This must always be a span element control
            ValidateTag("span");
        }
    }
}
