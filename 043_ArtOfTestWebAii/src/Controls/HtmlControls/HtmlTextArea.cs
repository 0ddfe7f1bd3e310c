using System;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Object Model for the <c>'textarea'</c> HTML control.
    /// </summary>
    public class HtmlTextArea : HtmlContainerControl
    {
        public HtmlTextArea(Element element) : base(element) { }

        public HtmlTextArea() { }

        /// <summary>Assigns the element to this control object.</summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // This must always be a textarea element control
            ValidateTag("textarea");
        }

        /// <summary>
        /// Gets or sets the text of the textarea: read from its live value, set through the
        /// browser's text action.
        /// </summary>
        public string Text
        {
            get
            {
                string value = _element.GetValue<string>("value");
                return value == null ? string.Empty : value;
            }
            set { _browser.Actions.SetText(BaseElement, value); }
        }
    }
}
