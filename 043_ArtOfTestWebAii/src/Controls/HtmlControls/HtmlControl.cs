using System.Drawing;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Base of the HTML controls: a typed wrapper of a page element. Only the members that the
    /// Silverlight plug-in host reads (browser, rectangle, id, script values, computed style, scrolling) are here yet; the HTML controls
    /// build on it.
    /// </summary>
    public class HtmlControl : Control
    {
        public HtmlControl()
        {
        }

        public HtmlControl(Element e)
            : base(e)
        {
        }

        /// <summary>
        /// The browser that shows the element.
        /// </summary>
        public Browser OwnerBrowser
        {
            get { return this.BaseElement.OwnerBrowser; }
        }

        /// <summary>
        /// The element's id attribute.
        /// </summary>
        public string ID
        {
            get { return this.BaseElement.IdAttributeValue; }
        }

        /// <summary>
        /// Scrolls the element into the browser's view (the area is a part of it, in screen
        /// coordinates, that is to be seen; the whole element is scrolled).
        /// </summary>
        public void ScrollToVisible(ScrollToVisibleType scrollType, Rectangle area)
        {
            this.OwnerBrowser.Actions.ScrollToVisible(this.BaseElement, scrollType);
        }

        public string TagName
        {
            get { return this.BaseElement.TagName; }
        }

        /// <summary>
        /// Reads a property of the element's script object.
        /// </summary>
        public T GetValue<T>(string propertyName)
        {
            return this.BaseElement.GetValue<T>(propertyName);
        }

        /// <summary>
        /// Sets a property of the element's script object.
        /// </summary>
        public void SetValue<T>(string propertyName, T value)
        {
            this.BaseElement.SetValue<T>(propertyName, value);
        }

        /// <summary>
        /// Reads the element again from the page.
        /// </summary>
        public void Refresh()
        {
            this.BaseElement.Refresh();
        }

        /// <summary>
        /// The computed value of a style (e.g. "borderLeftWidth") of the element.
        /// </summary>
        public string GetComputedStyleValue(string styleName)
        {
            return this.OwnerBrowser.Actions.GetComputedStyle(this.BaseElement, styleName);
        }

        /// <summary>
        /// The element's rectangle on the screen.
        /// </summary>
        public Rectangle GetRectangle()
        {
            return this.BaseElement.GetRectangle();
        }
    }
}
