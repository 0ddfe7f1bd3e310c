using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Base of the HTML controls: a typed wrapper of a page element. It reads the element's
    /// attributes, script properties and styles, acts on it through the browser's actions and the
    /// desktop mouse, and reaches its script object through the client-side locator.
    /// </summary>
    public class HtmlControl : Control
    {
        /// <summary>
        /// The wrapped element and its browser, set by AssignElement.
        /// </summary>
        protected internal Element _element;
        protected internal Browser _browser;

        /// <summary>
        /// With true (the default) an element of the wrong tag or type makes the assignment throw;
        /// with false it only clears _assignmentSucceeded.
        /// </summary>
        protected internal bool _throwOnInvalidAssignment = true;
        protected internal bool _assignmentSucceeded = true;

        private HtmlWait _wait;
        private Find _find;
        private TelerikComponentsVersion? _telerikComponentsVersion;

        public HtmlControl()
        {
        }

        public HtmlControl(Element e)
            : base(e)
        {
        }

        /// <summary>
        /// Assigns the element to this control object.
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            _element = e;
            _browser = e.OwnerBrowser;
            _assignmentSucceeded = true;
            _wait = null;
            _find = null;
            if (_browser != null && _browser.Manager != null)
            {
                SetTelerikComponentsVersion(_browser.Manager.Settings.TelerikComponentsVersion);
            }
        }

        /// <summary>
        /// The version of the component suite on the page (the manager's setting once an element
        /// is assigned); controls whose markup differs between versions read it.
        /// </summary>
        public TelerikComponentsVersion TelerikComponentsVersion
        {
            get { return _telerikComponentsVersion ?? TelerikComponentsVersion.Latest; }
        }

        /// <summary>
        /// Sets the version; controls that build their locators from it override this to build
        /// them again.
        /// </summary>
        protected virtual void SetTelerikComponentsVersion(TelerikComponentsVersion? newTelerikComponentsVersion)
        {
            _telerikComponentsVersion = newTelerikComponentsVersion;
        }

        /// <summary>
        /// Checks that the element has the tag this control wraps.
        /// </summary>
        protected void ValidateTag(string tagName)
        {
            if (!string.Equals(_element.TagName, tagName, StringComparison.OrdinalIgnoreCase))
            {
                if (_throwOnInvalidAssignment)
                    throw new ArgumentException(string.Format("Invalid tag '{0}' for this control. Control was expecting '{1}'", _element.TagName, tagName));

                _assignmentSucceeded = false;
            }
        }

        /// <summary>
        /// Checks the element against the control's LocatorExpression; true when it matches (or
        /// the control has none).
        /// </summary>
        protected bool ValidateControl()
        {
            IFindExpression locator = LocatorExpression;
            if (locator == null || locator.Match(_element))
            {
                return true;
            }

            if (_throwOnInvalidAssignment)
                throw new ArgumentException(string.Format("Element '{0}' does not match the locator expression '{1}' of {2}.", _element, locator, GetType().Name));

            _assignmentSucceeded = false;
            return false;
        }

        /// <summary>
        /// Records that the assignment of an element failed (derived controls call it before they
        /// rethrow).
        /// </summary>
        protected void AssignFailed(Exception error)
        {
            _assignmentSucceeded = false;
            TraceInfo.Framework.WriteLine(string.Format("Assigning element '{0}' to {1} failed: {2}", _element, GetType().Name, error.Message));
        }

        #region Element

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

        public string TagName
        {
            get { return this.BaseElement.TagName; }
        }

        /// <summary>
        /// The element's class attribute.
        /// </summary>
        public string CssClass
        {
            get { return this.BaseElement.CssClassAttributeValue; }
        }

        /// <summary>
        /// The child nodes of the element (text included).
        /// </summary>
        public ReadOnlyCollection<Element> ChildNodes
        {
            get { return this.BaseElement.ChildNodes; }
        }

        /// <summary>
        /// The attributes of the element in the markup.
        /// </summary>
        public ReadOnlyCollection<iAttribute> Attributes
        {
            get { return this.BaseElement.Attributes; }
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
        /// The value of the attribute in the markup, or an empty string when the element has none.
        /// </summary>
        public string GetAttributeAsString(string attributeName)
        {
            return this.BaseElement.GetAttributeValueOrEmpty(attributeName);
        }

        /// <summary>
        /// Reads a property of the element's script object.
        /// </summary>
        public T GetValue<T>(string propertyName)
        {
            return this.BaseElement.GetValue<T>(propertyName);
        }

        public T GetValue<T>(string propertyName, T defaultValue)
        {
            return this.BaseElement.GetValue<T>(propertyName, defaultValue);
        }

        /// <summary>
        /// Whether the element takes input: its script object's "disabled" is not set.
        /// </summary>
        public bool IsEnabled
        {
            get { return !this.GetValue<bool>("disabled", false); }
        }

        /// <summary>
        /// Sets a property of the element's script object.
        /// </summary>
        public void SetValue<T>(string propertyName, T value)
        {
            this.BaseElement.SetValue<T>(propertyName, value);
        }

        /// <summary>
        /// The nearest ancestor element that converts to TControl, or null.
        /// </summary>
        public TControl Parent<TControl>() where TControl : Control, new()
        {
            for (Element runner = this.BaseElement.Parent; runner != null; runner = runner.Parent)
            {
                try
                {
                    return Control.CreateInstance<TControl>(runner, true);
                }
                catch (ArgumentException)
                {
                }
            }
            return null;
        }

        /// <summary>
        /// The element's rectangle on the screen.
        /// </summary>
        public Rectangle GetRectangle()
        {
            return this.BaseElement.GetRectangle();
        }

        /// <summary>
        /// A bitmap of the element as the browser shows it.
        /// </summary>
        public Bitmap Capture()
        {
            return this.BaseElement.Capture();
        }

        #endregion

        #region Styles

        /// <summary>
        /// The style as the element's style attribute sets it (an empty value when it does not).
        /// </summary>
        public HtmlStyle GetStyle(string styleName)
        {
            return new HtmlStyle(styleName, GetStyleValue(styleName));
        }

        /// <summary>
        /// The value of the style in the element's style attribute ("color: red; ..."), or an
        /// empty string.
        /// </summary>
        public string GetStyleValue(string styleName)
        {
            foreach (string declaration in GetAttributeAsString("style").Split(';'))
            {
                int colon = declaration.IndexOf(':');
                if (colon > 0 && string.Equals(declaration.Substring(0, colon).Trim(), styleName.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return declaration.Substring(colon + 1).Trim();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The styles that the element's style attribute sets, by name (an empty collection when
        /// it has no style attribute).
        /// </summary>
        public System.Collections.Specialized.NameValueCollection Styles
        {
            get
            {
                iAttribute style = this.BaseElement.GetAttribute("style");
                return style != null && style.Styles != null ? style.Styles : new System.Collections.Specialized.NameValueCollection();
            }
        }

        /// <summary>
        /// The style as the browser computed it for the element.
        /// </summary>
        public HtmlStyle GetComputedStyle(string styleName)
        {
            return new HtmlStyle(styleName, GetComputedStyleValue(styleName) ?? string.Empty);
        }

        /// <summary>
        /// The computed value of a style ("border-left-width" or "borderLeftWidth") of the element.
        /// </summary>
        public string GetComputedStyleValue(string styleName)
        {
            return this.OwnerBrowser.Actions.GetComputedStyle(this.BaseElement, styleName);
        }

        /// <summary>
        /// Whether the element shows: neither it nor an ancestor is display:none, and it is not
        /// visibility:hidden.
        /// </summary>
        public bool IsVisible()
        {
            Actions actions = this.OwnerBrowser.Actions;
            if (string.Equals(actions.GetComputedStyle(this.BaseElement, "visibility"), "hidden", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            for (Element e = this.BaseElement; e != null && e.ParsingType == ParsedElementType.Markup; e = e.Parent)
            {
                if (string.Equals(actions.GetComputedStyle(e, "display"), "none", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                if (string.Equals(e.TagName, "body", StringComparison.OrdinalIgnoreCase))
                {
                    break;
                }
            }
            return true;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Clicks the element through the browser (a script click).
        /// </summary>
        public virtual void Click()
        {
            _browser.Actions.Click(this.BaseElement);
        }

        /// <summary>
        /// Clicks the element; when the click closes what shows it (a popup, a window), the
        /// browser is neither waited for nor read again afterwards.
        /// </summary>
        public virtual void Click(bool isClosing)
        {
            if (!isClosing)
            {
                Click();
                return;
            }
            _browser.Action(BrowserActionType.Click, string.Empty, ElementIdMessageFactory.Create(this.BaseElement), false, false);
        }

        /// <summary>
        /// Clicks the middle of the element with the desktop mouse.
        /// </summary>
        public void MouseClick()
        {
            MouseClick(MouseClickType.LeftClick);
        }

        public void MouseClick(MouseClickType clickType)
        {
            ScrollToVisible(ScrollToVisibleType.ScrollIfNotVisibleForClick);
            _browser.Manager.Desktop.Mouse.Click(clickType, GetRectangle());
        }

        /// <summary>
        /// Moves the desktop mouse over the middle of the element.
        /// </summary>
        public void MouseHover()
        {
            ScrollToVisible(ScrollToVisibleType.ScrollIfNotVisibleForClick);
            _browser.Manager.Desktop.Mouse.HoverOver(Center(GetRectangle()));
        }

        /// <summary>
        /// Drags the element with the desktop mouse and drops it on the middle of the target.
        /// </summary>
        public void DragTo(HtmlControl target)
        {
            DragTo(Center(target.GetRectangle()));
        }

        /// <summary>
        /// Drags the element and drops it this many pixels away from where it was grabbed.
        /// </summary>
        public void DragTo(int offsetX, int offsetY)
        {
            Point from = Center(GetRectangle());
            DragTo(new Point(from.X + offsetX, from.Y + offsetY));
        }

        /// <summary>
        /// Drags the element and drops it at the offset from the reference point of the target.
        /// </summary>
        public void DragTo(HtmlControl target, OffsetReference reference, Point offset)
        {
            DragTo(ArtOfTest.WebAii.Win32.Mouse.CalculateOffset(target.GetRectangle(), offset, reference));
        }

        /// <summary>
        /// Drags the element and drops it at the screen point.
        /// </summary>
        public void DragTo(Point destination)
        {
            ScrollToVisible(ScrollToVisibleType.ScrollIfNotVisibleForClick);
            _browser.Manager.Desktop.Mouse.DragDrop(Center(GetRectangle()), destination);
        }

        /// <summary>
        /// Scrolls the element into the browser's view.
        /// </summary>
        public void ScrollToVisible()
        {
            ScrollToVisible(ScrollToVisibleType.ElementTopAtWindowTop);
        }

        public void ScrollToVisible(ScrollToVisibleType scrollType)
        {
            this.OwnerBrowser.Actions.ScrollToVisible(this.BaseElement, scrollType);
        }

        /// <summary>
        /// Scrolls the element into the browser's view (the area is a part of it, in screen
        /// coordinates, that is to be seen; the whole element is scrolled).
        /// </summary>
        public void ScrollToVisible(ScrollToVisibleType scrollType, Rectangle area)
        {
            this.OwnerBrowser.Actions.ScrollToVisible(this.BaseElement, scrollType);
        }

        /// <summary>
        /// Gives the element the focus.
        /// </summary>
        public virtual void Focus()
        {
            _browser.Actions.Focus(this.BaseElement);
        }

        /// <summary>
        /// Raises the script event on the element.
        /// </summary>
        public void InvokeEvent(ScriptEventType eventType)
        {
            _browser.Actions.InvokeEvent(this.BaseElement, eventType);
        }

        /// <summary>
        /// Raises the script event, with its options, on the element; when it closes what shows it (a popup, a
        /// window), the browser is neither waited for nor read again afterwards.
        /// </summary>
        public void InvokeEvent(ArtOfTest.WebAii.Javascript.ScriptEvent scriptEvent, bool isClosing)
        {
            if (!isClosing)
            {
                _browser.Actions.InvokeEvent(this.BaseElement, scriptEvent);
                return;
            }
            _browser.Action(BrowserActionType.InvokeEvent, scriptEvent.ToCommandData(), ElementIdMessageFactory.Create(this.BaseElement), false, false);
        }

        private static Point Center(Rectangle rectangle)
        {
            return new Point(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
        }

        #endregion

        #region Client side

        /// <summary>
        /// The old-style locator of the control type (find parameters); null when it has none.
        /// </summary>
        public virtual FindParam Locator
        {
            get { return null; }
        }

        /// <summary>
        /// The script expression that reaches the element's (or, overridden, the client control's)
        /// script object; by default the element by its tag name and index.
        /// </summary>
        public virtual string ClientSideLocator
        {
            get { return GetElementByTagNameClientSideLocator; }
        }

        protected string GetElementByIdClientSideLocator
        {
            get { return string.Format(CultureInfo.InvariantCulture, "document.getElementById('{0}')", this.ID); }
        }

        protected string GetElementByTagNameClientSideLocator
        {
            get { return string.Format(CultureInfo.InvariantCulture, "document.getElementsByTagName('{0}')[{1}]", this.TagName, this.BaseElement.TagNameIndex); }
        }

        /// <summary>
        /// Calls the method (or reads the property) of the script object at ClientSideLocator,
        /// e.g. CallMethod&lt;string&gt;("get_text()"), and converts its result.
        /// </summary>
        public T CallMethod<T>(string method)
        {
            return CallMethod<T>(method, default(T));
        }

        /// <summary>
        /// As CallMethod&lt;T&gt;, with the value to give when the script answers nothing.
        /// </summary>
        public T CallMethod<T>(string method, T defaultValue)
        {
            string result = CallMethod(method);
            if (string.IsNullOrEmpty(result))
            {
                return defaultValue;
            }
            if (typeof(T) == typeof(string))
            {
                return (T)(object)result;
            }
            return (T)SimplePropertyDescriptor.ConvertValueType(result, typeof(T));
        }

        public string CallMethod(string method)
        {
            return this.OwnerBrowser.Actions.InvokeScript(string.Format("{0}.{1}", ClientSideLocator, method));
        }

        #endregion

        /// <summary>
        /// Waits on this control (for it to exist, show, have styles, ...).
        /// </summary>
        public HtmlWait Wait
        {
            get
            {
                if (_wait == null)
                    _wait = new HtmlWait(this, _browser.Manager.Settings.WaitCheckInterval);

                return _wait;
            }
        }
    }
}
