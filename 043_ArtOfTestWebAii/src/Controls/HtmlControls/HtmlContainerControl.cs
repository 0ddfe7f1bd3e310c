using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Base of the HTML controls that hold content: their text and markup, and a Find that
    /// searches under them.
    /// </summary>
    public class HtmlContainerControl : HtmlControl
    {
        private Find _find;

        public HtmlContainerControl(Element element) : base(element) { }

        public HtmlContainerControl() { }

        public override void AssignElement(Element e)
        {
            // The find is tied to the element, so a new element gets a new one.
            _find = null;
            base.AssignElement(e);
        }

        /// <summary>
        /// Finds elements and controls under this control (an HtmlFind, which adds the table
        /// lookups).
        /// </summary>
        public Find Find
        {
            get
            {
                if (_find == null)
                    _find = new HtmlFind(this.BaseElement);

                return _find;
            }
        }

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
