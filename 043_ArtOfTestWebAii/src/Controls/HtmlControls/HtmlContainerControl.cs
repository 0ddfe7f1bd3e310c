using System;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Base of the HTML controls that hold content: their text and markup.
    /// </summary>
    public class HtmlContainerControl : HtmlControl
    {
        public HtmlContainerControl(Element element) : base(element) { }

        public HtmlContainerControl() { }

        /// <summary>
        /// The text of the element and its descendants.
        /// </summary>
        public string InnerText
        {
            get { return this.BaseElement.InnerText; }
        }

        /// <summary>
        /// The text content of the element (as the DOM's textContent gives it).
        /// </summary>
        public string TextContent
        {
            get { return this.BaseElement.TextContent; }
        }

        /// <summary>
        /// The markup inside the element.
        /// </summary>
        public string InnerMarkup
        {
            get { return this.BaseElement.InnerMarkup; }
        }
    }
}
