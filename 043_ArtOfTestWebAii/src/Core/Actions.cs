using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Net;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.ObjectModel;
using Newtonsoft.Json;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// The actions a test performs on the page of a browser: scripts, text entry, clicks,
    /// check boxes, drop downs, DOM events, scrolling, cookies and computed styles. Each one is a
    /// BrowserCommand sent through Browser.ExecuteCommand; the browser kinds override what their
    /// connection does differently.
    /// </summary>
    public abstract class Actions
    {
        private readonly Browser _browser;

        protected Actions(Browser browser)
        {
            _browser = browser;
        }

        public Browser Browser
        {
            get { return _browser; }
        }

        #region Script

        /// <summary>
        /// Runs the script in the page and returns its result as a string.
        /// </summary>
        public string InvokeScript(string script)
        {
            return InvokeScript(script, false, false);
        }

        public virtual string InvokeScript(string script, bool performDomRefresh, bool waitUntilReady)
        {
            BrowserCommand response = _browser.Action(BrowserActionType.InvokeJsFunction, script, null, performDomRefresh, waitUntilReady);
            return response == null ? null : response.Response;
        }

        /// <summary>
        /// Runs the script and reads its JSON result as T.
        /// </summary>
        public T InvokeScript<T>(string script)
        {
            BrowserCommand response = _browser.Action(BrowserActionType.InvokeJsFunctionReturnJSON, script, null, false, false);
            return response == null || string.IsNullOrEmpty(response.Response)
                ? default(T)
                : JsonConvert.DeserializeObject<T>(response.Response);
        }

        #endregion

        /// <summary>
        /// Set by a step while the text it enters is a password.
        /// </summary>
        public bool IsPassword { get; set; }

        #region Element actions

        public void SetText(Element targetElement, string text)
        {
            ElementAction(BrowserActionType.SetText, text, targetElement);
        }

        public void Click(Element targetElement)
        {
            ElementAction(BrowserActionType.Click, string.Empty, targetElement);
        }

        public void Check(Element targetElement, bool check)
        {
            ElementAction(BrowserActionType.Check, check.ToString(), targetElement);
        }

        /// <summary>
        /// Selects the option with this text.
        /// </summary>
        public void SelectDropDown(Element targetElement, string optionText)
        {
            SelectDropDown(targetElement, optionText, false);
        }

        /// <summary>
        /// Selects the option with this value (byValue) or text. The data sent is "t:text",
        /// "v:value" or "i:index".
        /// </summary>
        public void SelectDropDown(Element targetElement, string option, bool byValue)
        {
            ElementAction(BrowserActionType.SelectDropDown, (byValue ? "v:" : "t:") + option, targetElement);
        }

        public void SelectDropDown(Element targetElement, int index)
        {
            ElementAction(BrowserActionType.SelectDropDown, "i:" + index.ToString(CultureInfo.InvariantCulture), targetElement);
        }

        /// <summary>
        /// Raises the DOM event on the element.
        /// </summary>
        public void InvokeEvent(Element targetElement, ScriptEventType eventType)
        {
            ElementAction(BrowserActionType.InvokeEvent, GetDomEventName(eventType), targetElement);
        }

        /// <summary>
        /// Raises the DOM event, with its options, on the element.
        /// </summary>
        public void InvokeEvent(Element targetElement, ArtOfTest.WebAii.Javascript.ScriptEvent scriptEvent)
        {
            ElementAction(BrowserActionType.InvokeEvent, scriptEvent.ToCommandData(), targetElement);
        }

        /// <summary>
        /// The pause between two checks of a wait, from the manager's settings.
        /// </summary>
        public int WaitCheckInterval
        {
            get { return _browser.Manager.Settings.WaitCheckInterval; }
        }

        public void ScrollToVisible(Element targetElement)
        {
            ScrollToVisible(targetElement, ScrollToVisibleType.ElementTopAtWindowTop);
        }

        public void ScrollToVisible(Element targetElement, ScrollToVisibleType scrollType)
        {
            if (scrollType == ScrollToVisibleType.None)
            {
                return;
            }
            _browser.Action(BrowserActionType.ScrollToVisible, scrollType.ToString(), ElementIdMessageFactory.Create(targetElement), false, false);
        }

        /// <summary>
        /// Hands a custom assembly to the browser's XAML plug-ins: the stream is written to a
        /// temporary file whose path the browser is told to load.
        /// </summary>
        public virtual void AddCustomSilverlightAssembly(string assemblyName, System.IO.MemoryStream assembly)
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ArtOfTestAssemblies");
            System.IO.Directory.CreateDirectory(folder);
            string path = System.IO.Path.Combine(folder, assemblyName);
            System.IO.File.WriteAllBytes(path, assembly.ToArray());
            _browser.Action(BrowserActionType.LoadAssembly, path, null, false, false);
        }

        public void Focus(Element targetElement)
        {
            InvokeEvent(targetElement, ScriptEventType.OnFocus);
        }

        /// <summary>
        /// The value of the CSS property as the browser computes it for the element.
        /// </summary>
        public virtual string GetComputedStyle(Element targetElement, string style)
        {
            BrowserCommand command = new BrowserCommand(BrowserCommandType.Information, BrowserInformationType.ComputedStyle,
                BrowserActionType.NotSet, style, ElementIdMessageFactory.Create(targetElement));
            BrowserCommand response = _browser.SendToTarget(command, false, false);
            return response == null ? null : response.Response;
        }

        public virtual void EnableResponsiveWebMode(bool enable)
        {
            _browser.Action(BrowserActionType.EnableResponsiveMode, enable.ToString(), null, false, false);
        }

        public virtual void AnnotateElement(Element targetElement, string message)
        {
            AnnotateElement(targetElement, message, false);
        }

        public virtual void AnnotateMessage(string message)
        {
            AnnotateMessage(message, false);
        }

        /// <summary>
        /// Annotation is drawn by the desktop annotator; a browser without one only logs it.
        /// </summary>
        internal virtual void AnnotateElement(Element targetElement, string message, bool isNative)
        {
            if (_browser.Manager != null && _browser.Manager.Settings.LogAnnotations)
            {
                _browser.Manager.Log.WriteLine(LogType.Information, string.Format("{0}: {1}", targetElement, message));
            }
        }

        internal virtual void AnnotateMessage(string message, bool isNative)
        {
            if (_browser.Manager != null && _browser.Manager.Settings.LogAnnotations)
            {
                _browser.Manager.Log.WriteLine(LogType.Information, message);
            }
        }

        private void ElementAction(BrowserActionType action, string data, Element targetElement)
        {
            _browser.Action(action, data, ElementIdMessageFactory.Create(targetElement), _browser.AutoDomRefresh, _browser.AutoWaitUntilReady);
        }

        internal static string GetDomEventName(ScriptEventType eventType)
        {
            switch (eventType)
            {
                case ScriptEventType.OnFocusLost:
                    return "blur";
                case ScriptEventType.OnDoubleClick:
                    return "dblclick";
                default:
                    return eventType.ToString().Substring(2).ToLowerInvariant();
            }
        }

        #endregion

        #region Query selectors

        /// <summary>
        /// The tag:index of the first element matching the CSS selector, as the browser answers.
        /// </summary>
        internal virtual string QuerySelect(string selector)
        {
            return _browser.Information(BrowserInformationType.QuerySelector, selector).Response;
        }

        internal virtual IEnumerable<string> QuerySelectAll(string selector)
        {
            string response = _browser.Information(BrowserInformationType.QuerySelectorAll, selector).Response;
            return string.IsNullOrEmpty(response) ? new string[0] : response.Split(',');
        }

        /// <summary>
        /// The element of the current DOM that the CSS selector matches first, or null.
        /// </summary>
        public Element QuerySelector(string selector)
        {
            return ToElement(QuerySelect(selector));
        }

        public IList<Element> QuerySelectorAll(string selector)
        {
            return QuerySelectAll(selector).Select(ToElement).Where(e => e != null).ToList();
        }

        private Element ToElement(string tagAndIndex)
        {
            if (string.IsNullOrEmpty(tagAndIndex))
            {
                return null;
            }
            int colon = tagAndIndex.LastIndexOf(':');
            int index;
            if (colon <= 0 || !int.TryParse(tagAndIndex.Substring(colon + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
            {
                return null;
            }
            return _browser.Find.ByTagIndex(tagAndIndex.Substring(0, colon), index);
        }

        #endregion

        #region Cookies and cache

        internal virtual T GetCookies<T>(Uri uri)
        {
            BrowserCommand command = new BrowserCommand(BrowserCommandType.Information, BrowserInformationType.Cookies,
                BrowserActionType.NotSet, uri.AbsoluteUri, null);
            BrowserCommand response = _browser.SendToTarget(command, false, false);
            object value;
            if (typeof(T) == typeof(CookieCollection))
            {
                CookieCollection cookies = response.Cookies ?? new CookieCollection();
                value = cookies;
            }
            else
            {
                value = response.Response;
            }
            return (T)value;
        }

        internal virtual bool SetCookie(string domain, string name, string data)
        {
            Cookie cookie = new Cookie(name, data) { Domain = domain };
            return SetCookie(cookie);
        }

        internal virtual bool SetCookie(Cookie cookie)
        {
            BrowserCommand response = _browser.Action(BrowserActionType.SetCookie, JsonConvert.SerializeObject(cookie), null, false, false);
            bool set;
            return response != null && bool.TryParse(response.Response, out set) && set;
        }

        internal virtual void DeleteCookie(string domain)
        {
            DeleteCookie(new Cookie { Domain = domain });
        }

        internal virtual void DeleteCookie(Cookie cookie)
        {
            _browser.Action(BrowserActionType.ClearCookies, JsonConvert.SerializeObject(cookie), null, false, false);
        }

        internal virtual void ClearCache(BrowserCacheType type)
        {
            switch (type)
            {
                case BrowserCacheType.Cookies:
                    _browser.Action(BrowserActionType.ClearCookies, string.Empty, null, false, false);
                    break;
                case BrowserCacheType.History:
                    _browser.Action(BrowserActionType.ClearHistory, string.Empty, null, false, false);
                    break;
                case BrowserCacheType.TempFilesCache:
                    _browser.Action(BrowserActionType.ClearFilesCache, string.Empty, null, false, false);
                    break;
            }
        }

        /// <summary>
        /// The cookies the browser holds for the url.
        /// </summary>
        public CookieCollection GetCookies(Uri uri)
        {
            return GetCookies<CookieCollection>(uri);
        }

        #endregion

        #region Window and frame geometry

        internal virtual object GetNativeInstance()
        {
            return null;
        }

        internal virtual Window FindContentWindow()
        {
            return _browser.Window;
        }

        /// <summary>
        /// The page content area on the screen, as the browser reports it ("x,y,width,height").
        /// </summary>
        internal virtual RectangleF GetContentRectangleF()
        {
            BrowserCommand response = _browser.Information(BrowserInformationType.WindowInformation, string.Empty);
            string[] parts = response == null || string.IsNullOrEmpty(response.Response) ? new string[0] : response.Response.Split(',');
            if (parts.Length != 4)
            {
                return RectangleF.Empty;
            }
            return new RectangleF(
                float.Parse(parts[0], CultureInfo.InvariantCulture),
                float.Parse(parts[1], CultureInfo.InvariantCulture),
                float.Parse(parts[2], CultureInfo.InvariantCulture),
                float.Parse(parts[3], CultureInfo.InvariantCulture));
        }

        internal virtual bool HasMultiTabsOpened(Window window)
        {
            return false;
        }

        internal virtual void SwitchTab(string popupOpen)
        {
            _browser.Action(BrowserActionType.SwitchTab, popupOpen, null, false, false);
        }

        internal virtual Point GetFramePaddingOffset(int frameTagIndex)
        {
            BrowserCommand response = _browser.Action(BrowserActionType.GetFramePadding, frameTagIndex.ToString(CultureInfo.InvariantCulture), null, false, false);
            string[] parts = response == null || string.IsNullOrEmpty(response.Response) ? new string[0] : response.Response.Split(',');
            return parts.Length == 2
                ? new Point(int.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture))
                : Point.Empty;
        }

        internal virtual string GetTagIndexFromClientRectangle(int x, int y, int width, int height, Point offset)
        {
            return _browser.Action(BrowserActionType.TagIndexFromClientRectangle,
                string.Join(",", x, y, width, height, offset.X, offset.Y), null, false, false).Response;
        }

        internal virtual string GetViewPortAndScrollSize()
        {
            return _browser.Action(BrowserActionType.ViewPortAndScrollSize, string.Empty, null, false, false).Response;
        }

        internal virtual string ScrollToDocumentCoordinates(int x, int y)
        {
            return _browser.Action(BrowserActionType.ScrollToDocumentCoordinates, string.Join(",", x, y), null, false, false).Response;
        }

        internal virtual string GetScrollPosition()
        {
            return _browser.Information(BrowserInformationType.GetScrollPosition, string.Empty).Response;
        }

        #endregion
    }
}
