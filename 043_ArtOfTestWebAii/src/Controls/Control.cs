using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls
{
    /// <summary>
    /// Base of the typed controls that wrap an Element (Element.As&lt;TControl&gt;, the generic
    /// Find methods).
    /// </summary>
    public abstract class Control
    {
        /// <summary>
        /// Whether a failed control assert throws (read by the control asserts).
        /// </summary>
        internal static bool s_throwOnAssertFailed = true;

        private Element _baseElement;

        protected Control()
        {
        }

        protected Control(Element e)
        {
            AssignElement(e);
        }

        /// <summary>
        /// The element this control wraps.
        /// </summary>
        public Element BaseElement
        {
            get { return _baseElement; }
        }

        /// <summary>
        /// The expression that recognizes elements of this control type; null when any element
        /// fits.
        /// </summary>
        public virtual IFindExpression LocatorExpression
        {
            get { return null; }
        }

        /// <summary>
        /// Wraps the element; overrides check that it fits the control type.
        /// </summary>
        public virtual void AssignElement(Element e)
        {
            _baseElement = e;
        }

        /// <summary>
        /// Reads the element again from the browser and assigns it anew, so what the control
        /// gathered from it (rows, options, ...) is current.
        /// </summary>
        public virtual void Refresh()
        {
            _baseElement.Refresh(true);
            AssignElement(_baseElement);
        }

        /// <summary>
        /// Creates the control for the element. With validate, an element that does not match
        /// the control's locator expression is refused.
        /// </summary>
        public static TControl CreateInstance<TControl>(Element element, bool validate) where TControl : Control, new()
        {
            TControl control = new TControl();
            IFindExpression locator = control.LocatorExpression;
            if (validate && locator != null && !locator.Match(element))
            {
                throw new ArgumentException(string.Format("Element '{0}' is not a {1}.", element, typeof(TControl).Name));
            }
            control.AssignElement(element);
            return control;
        }
    }
}
