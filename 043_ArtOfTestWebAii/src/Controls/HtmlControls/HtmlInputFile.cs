using System;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Object Model for <c>'input'</c> HTML control of type='file'.
    /// </summary>
    public class HtmlInputFile : HtmlInputControl
    {
        public HtmlInputFile(Element element) : base(element) { }

        public HtmlInputFile() { }

        /// <summary>Assigns the element to this control object.</summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // This must always be a file input
            ValidateType(InputElementType.File);
        }

        /// <summary>
        /// Gets or sets the file path of this html 'input' element; setting types it as the
        /// browser's text action does.
        /// </summary>
        public string Text
        {
            get { return this.Value == null ? string.Empty : this.Value; }
            set { _browser.Actions.SetText(BaseElement, value); }
        }
    }
}
