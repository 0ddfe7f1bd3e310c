using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.ShDocVw;
using ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer;
using ArtOfTest.WebAii.Javascript;
using ArtOfTest.WebAii.Messaging;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Silverlight;
using mshtml;

namespace ArtOfTest.InternetExplorer
{
    public static class IECommandProcessor
    {
        static ArtOfTestPlugIn _plugin;

        /// <summary>
        /// This is the public entry point. It may be called from any thread, but the MSHTML objects
        /// belong to the STA dispatcher thread, so the work is marshalled there with a synchronous
        /// Invoke. The caller blocks until the response is ready.
        /// </summary>
        public static BrowserCommand ProcessCommand(
            WebBrowserClass ieInstance, BrowserCommand request, IHTMLDocument2 document)
        {
            //
            // we need to verify that access to the plugin window is the thread that
            // created it. if not we marshal the call to the creation thread
            //
            if (!_dispatcher.CheckAccess())
            {
                // Dispatcher.Invoke returns object, hence the cast. Exceptions from
                // ProcessCommandInternal are already caught inside it and turned into an InError
                // response.
                return (BrowserCommand)_dispatcher.Invoke(new
                    Func<WebBrowserClass,
                        BrowserCommand,
                        IHTMLDocument2,
                        BrowserCommand>(
                        ProcessCommandInternal), ieInstance, request, document);
            }
            //
            // we're already on the proper thread, so we just walk on in
            //
            return ProcessCommandInternal(ieInstance, request, document);
        }

        /// <summary>
        /// Runs on the dispatcher thread. It keeps per-call state in static fields (_ie,
        /// _targetDocument, _frames), so two commands must never overlap. The finally block resets
        /// all three, so no document or frame reference outlives a single command.
        /// </summary>
        private static BrowserCommand ProcessCommandInternal(WebBrowserClass ieInstance, BrowserCommand request, IHTMLDocument2 document)
        {
            try
            {
                BrowserCommand response = null;
                // The request may still replace this in SetTargetDocument with the browser that
                // hosts a frame, when TargetFrameIndex is not -1.
                _ie = ieInstance;

                //
                // If the document is null then use the current active HTML document.
                // 
                if (document == null)
                {
                    SetTargetDocument(ref request, (IHTMLDocument2)_ie.Document);
                }
                else
                {
                    SetTargetDocument(ref request, document);
                }

                //
                // Now route the command to the correct area
                //
                switch (request.CommandType)
                {
                    // Actions command (e.g. Click)
                    //
                    case BrowserCommandType.Action:
                        response = ProcessActionCommands(request);
                        break;

                    // Information commands (e.g. Aall the Get... commands
                    //
                    case BrowserCommandType.GetInformation:
                        response = ProcessInformationCommands(request);
                        break;
                    // Silverlight commands
                    //
                    case BrowserCommandType.Silverlight:
                        response = ProcessSilverlightCommand(request);
                        break;
                }
                return response;
            }
            catch (InvalidCastException cex)
            {
                // First, check to see if its a pdf document
                if (ieInstance.LocationURL.EndsWith(".pdf"))
                {
                    if (request.InformationType == BrowserInformationType.IsReady)
                    {
                        request.Response = "true";

                        return request;
                    }
                    else if (request.InformationType == BrowserInformationType.DocumentMarkup)
                    {
                        // The response format is "<url>@@URL@@<markup>", the same shape
                        // SetCurrentDocumentMarkup produces. {0} is used twice: once as the URL
                        // prefix and once as the EMBED src.
                        string docMarkupWithPlugin = string.Format(@"{0}@@URL@@<HTML><BODY marginwidth=""0"" marginheight=""0""><!-- This HTML is auto-generated by WebAii. Document loaded in the browser is a PDF file that does not support an HTML DOM  --><EMBED height=""100%"" width=""100%"" name=""plugin"" src=""{0}"" type=""application/pdf""/></BODY></HTML>", ieInstance.LocationURL);
                        request.Response = docMarkupWithPlugin;

                        return request;
                    }
                }
                else
                {
                    if (request.InformationType == BrowserInformationType.IsReady)
                    {
                        request.Response = "false";

                        return request;
                    }
                }

                // Othewise, return the command in error
                request.InError = true;
                request.Response = cex.ToString();
                return request;
            }
            catch (Exception ex)
            {
                // IsReady never reports an error. Any failure while polling, such as a document
                // that is mid-navigation, is returned as "false" so the caller simply polls again.
                if (request.InformationType == BrowserInformationType.IsReady)
                {
                    request.Response = "false";

                    return request;
                }

                request.InError = true;
                request.Response = ex.ToString();
                return request;
            }
            finally
            {
                // release all frames and clear up frames collection.
                _frames.ReleaseAll();
                _frames.Clear();
                _ie = null;
                _targetDocument = null;
            }
        }
        private static BrowserCommand ProcessSilverlightCommand(BrowserCommand request)
        {
            // The Silverlight plugin element exposes content.<WEBAII_CLIENT_ID>.ProcessCommand.
            // The request Data is passed through and the plugin's reply is returned as a string.
            JsObjectWrapper plugin = new JsObjectWrapper(FindElement(request.Target));
            JsObjectWrapper response = plugin.GetProperty("content").GetProperty(GlobalInfo.WEBAII_CLIENT_ID).Call("ProcessCommand", request.Data);
            request.Response = response.ToString();

            return request;
        }
        private static BrowserCommand ProcessInformationCommands(BrowserCommand request)
        {
            IHTMLElement target = null;
            switch (request.InformationType)
            {
                // IsReady
                //
                case BrowserInformationType.IsReady:
                    // dialogMode add IEReadyState condition to prevent invalid response from DocumentReadyState because
                    // attach method in BrowserSpecialized.InternetExplorer may switch to incorrect browser dialog after process page is closed.
                    if (request.IsDialog || request.TargetFrameIndex != -1)
                    {
                        request.Response = IsDialogReady.ToString();
                    }
                    else
                    {
                        request.Response = IsReady.ToString();
                    }

                    break;
                case BrowserInformationType.Cookies:
                    request.Response = GetCookies(request.Data);
                    break;
                // Get document markup information
                //
                case BrowserInformationType.DocumentMarkup:
                    SetCurrentDocumentMarkup(ref request);
                    break;

                // Get element rectangle
                //
                case BrowserInformationType.ElementRectangle:
                    target = FindElement(request.Target);
                    Rectangle rect = GetElementXY(target);
                    // The response is "x,y,width,height" in invariant culture, so the decimal
                    // separator does not depend on the host locale.
                    request.Response = rect.X.ToString(CultureInfo.InvariantCulture) + "," + rect.Y.ToString(CultureInfo.InvariantCulture) + "," + rect.Width.ToString(CultureInfo.InvariantCulture) + "," + rect.Height.ToString(CultureInfo.InvariantCulture);
                    break;

                case BrowserInformationType.ComputedStyle:
                    target = FindElement(request.Target);
                    // First try and use javascript
                    string retVal = "window.getComputedStyle(document.getElementsByTagName('" + request.Target.TagName + "')[" + request.Target.OccurrenceIndex.ToString() + "], null).getPropertyValue('" + request.Data + "')";
                    string returnValue = null;

                    try
                    {
                        returnValue = InvokeFunction(retVal, true);
                    }
                    catch
                    {
                        // ignore.. if the eval failed for any reason just try the old way
                    }

                    // if failed using scripting then just get property
                    if (returnValue == null)
                    {
                        returnValue = ((IHTMLElement2)target).currentStyle.getAttribute(request.Data, 0) as string;
                    }

                    // If we got "inherit" then we will search and get the inherited style
                    if (returnValue != null && returnValue.Equals("inherit"))
                    {
                        IHTMLElement parent = target.parentElement;

                        while (returnValue != null && returnValue == "inherit" && parent != null)
                        {
                            returnValue = ((IHTMLElement2)parent).currentStyle.getAttribute(request.Data, 0) as string;

                            parent = parent.parentElement;
                        }
                    }
                    else if (string.IsNullOrEmpty(returnValue))
                    {
                        retVal = "document.getElementsByTagName('" + request.Target.TagName + "')[" + request.Target.OccurrenceIndex.ToString() + "].currentStyle.getAttribute('" + request.Data + "')";
                        returnValue = InvokeFunction(retVal, true);
                    }

                    request.Response = returnValue ?? string.Empty;

                    break;

                case BrowserInformationType.FrameRectangle:
                    // Data is the zero-based frame index as text. The rectangle is formatted like
                    // ElementXY.
                    Rectangle r = _frames.GetFrameRectangle(_frames[int.Parse(request.Data)]);
                    request.Response = r.X.ToString(CultureInfo.InvariantCulture) + "," + r.Y.ToString(CultureInfo.InvariantCulture) + "," + r.Width.ToString(CultureInfo.InvariantCulture) + "," + r.Height.ToString(CultureInfo.InvariantCulture);
                    break;
                case BrowserInformationType.QuerySelectorAll:
                    QuerySelectAll(request);
                    break;
                case BrowserInformationType.QuerySelector:
                    QuerySelect(request);
                    break;
                case BrowserInformationType.JSConsoleErrors:
                    // Returns the page's window.TS_JS_Console_Errors as JSON, or "{}" when the
                    // page does not define it.
                    string script = "(function (){ let result = {}; if(window.TS_JS_Console_Errors) { result = window.TS_JS_Console_Errors; } return JSON.stringify(result)})()";
                    request.Response = InvokeFunction(script, true);
                    break;
            }

            return request;
        }
        private static void QuerySelect(BrowserCommand request)
        {
            try
            {
                // Reports the first match as "<tag>:<index>", where index is the element's
                // position among all elements of that tag in the document. This is the same tag
                // and occurrence addressing FindElement uses. Errors are only traced, and Response
                // is left unchanged.
                IHTMLElement foundElement = (_targetDocument as IDocumentSelector).querySelector(request.Data);
                int childIndex = 0;

                foreach (object currentElement in (_targetDocument as IHTMLDocument3).getElementsByTagName(foundElement.tagName))
                {
                    if (currentElement == foundElement)
                        break;

                    ++childIndex;
                }

                request.Response = string.Format("{0}:{1}", foundElement.tagName.ToLower(), childIndex);
            }
            catch (Exception ex)
            {
                TraceInfo.Framework.ReportException(ex, "IECommandProcessor.ProcessActionCommands - QuerySelect");
            }
        }
        /// <summary>
        /// Builds a JSON-style array of "&lt;tag&gt;:&lt;index&gt;" strings, one per match, in
        /// document order. The trailing comma is removed, and no matches gives "[]".
        /// </summary>
        private static void QuerySelectAll(BrowserCommand request)
        {
            try
            {
                IDocumentSelector result = (_targetDocument as IDocumentSelector);
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("[");
                IHTMLDOMChildrenCollection querySelectorAll = result.querySelectorAll(request.Data);
                for (int index = 0; index < querySelectorAll.length; index++)
                {
                    IHTMLDocument3 thingWithTags = _targetDocument as IHTMLDocument3;
                    dynamic childTagCollection = thingWithTags.getElementsByTagName(querySelectorAll.item(index).tagName);
                    
                    int childIndex = 0;
                    while (childIndex < childTagCollection.length)
                    {
                        if (childTagCollection.item(childIndex) == querySelectorAll.item(index))
                        {
                            stringBuilder.Append(string.Format("\"{0}:{1}\",", querySelectorAll.item(index).tagName.ToLower(), childIndex));
                            break;
                        }
                        else
                        {
                            childIndex++;
                        }
                    }
                }

                if (stringBuilder.Length > 1)
                {
                    stringBuilder.Remove(stringBuilder.Length - 1, 1);
                }
                stringBuilder.Append("]");
                request.Response = stringBuilder.ToString();
            }
            catch (Exception ex)
            {
                TraceInfo.Framework.ReportException(ex, "IECommandProcessor.ProcessActionCommands - QuerySelectAll");
            }
        }

        /// <summary>
        /// Retrieve the cookies for a url.
        /// </summary>
        /// <param name="url">The url to retrieve the cookies for.  If no protocol is specified, the http:// protocol will be used.</param>
        private static string GetCookies(string url)
        {
            StringBuilder cookieBuf = new StringBuilder(new string(' ', 256), 256);
            int bufDataSize = cookieBuf.Length;

            string usedUrl = url.StartsWith("http") ? url : url.Insert(0, "http://");

            if (!NativeMethods.InternetGetCookieEx(usedUrl, null, cookieBuf, ref bufDataSize, NativeConsts.INTERNET_COOKIE_HTTPONLY, IntPtr.Zero))
            {
                if (bufDataSize < 0)
                {
                    return string.Empty;
                }

                cookieBuf = new StringBuilder(bufDataSize);
                NativeMethods.InternetGetCookieEx(usedUrl, null, cookieBuf, ref bufDataSize, NativeConsts.INTERNET_COOKIE_HTTPONLY, IntPtr.Zero);
            }

            return cookieBuf.ToString();
        }
        private static void ClearSingleCookie(string domain, string name)
        {
            if (!domain.StartsWith("http")) { domain = domain.Insert(0, "http://"); }
            // Expires the cookie by setting a date far in the past. If the cookie can still be
            // read afterwards, it is overwritten with an empty value as a second step.
            NativeMethods.InternetSetCookieEx(domain, name, "; expires = Mon,01-Jan-0001 00:00:00 GMT", NativeConsts.INTERNET_COOKIE_HTTPONLY, IntPtr.Zero);

            StringBuilder cookieBuf = new StringBuilder(256);
            int bufDataSize = cookieBuf.Length;
            NativeMethods.InternetGetCookieEx(domain, name, cookieBuf, ref bufDataSize, NativeConsts.INTERNET_COOKIE_HTTPONLY, IntPtr.Zero);
            if (bufDataSize > 0)
            {
                NativeMethods.InternetSetCookieEx(domain, name, string.Empty, NativeConsts.INTERNET_COOKIE_HTTPONLY, IntPtr.Zero);
            }
        }
        private static void ClearAllCookies(string domain)
        {
            // The cookie string has the form "a=1; b=2". Only the part before the first '=' of
            // each entry is used as the name to clear.
            string[] cookies = GetCookies(domain).Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string cookie in cookies)
            {
                string cookieName = cookie.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                ClearSingleCookie(domain, cookieName);
            }
        }
        /// <summary>
        /// The script scrolls the element to the centre of its own window, then repeats this for
        /// the window's frameElement, so nested frames are centred level by level up to the top
        /// window. Errors, such as cross-origin frame access, are swallowed inside the script.
        /// tagName is placed inside single quotes and tagIndex is inserted unquoted.
        /// </summary>
        private static void ScrollElementToScreenCenter(string tagName, int tagIndex)
        {
            InvokeFunction(
                "(function () {" +
                    // Function to scroll the given element to the screen center.
                    // It is scrolled recursively until it reaches the top-level window.
                    "function scrollElementToScreenCenter(target) { " +
                        "if (!target) return; " +
                        "try { " +
                            "var win = target.ownerDocument.defaultView; " +
                            "var clientRect = target.getBoundingClientRect(); " +
                            "var xScroll = clientRect.left - ((win.innerWidth - clientRect.width) / 2); " +
                            "var yScroll = clientRect.top - ((win.innerHeight - clientRect.height) / 2); " +
                            "win.scrollBy(xScroll, yScroll); " +
                            "scrollElementToScreenCenter(win.frameElement); " +
                        "} " +
                        "catch (ex) { " +
                            // Just ignore any errors
                        "} " +
                    "}" +
                    string.Format("var target = document.getElementsByTagName('{0}')[{1}]; ", tagName, tagIndex) +
                    "scrollElementToScreenCenter(target)" +
                "})()", true);
        }
        private static BrowserCommand ProcessActionCommands(BrowserCommand request)
        {
            IHTMLElement target = null;
            object empty = null;
            // Get action to execute
            //
            switch (request.ActionType)
            {
                // Refresh
                //
                case BrowserActionType.Refresh:
                    ((IWebBrowser2)_ie).Refresh();
                    break;

                // Stop
                //
                case BrowserActionType.Stop:
                    ((IWebBrowser2)_ie).Stop();
                    break;

                // Back
                //
                case BrowserActionType.GoBack:
                    ((IWebBrowser2)_ie).GoBack();
                    break;

                // Forward
                //
                case BrowserActionType.GoForward:
                    ((IWebBrowser2)_ie).GoForward();
                    break;

                // LoadString
                //
                case BrowserActionType.LoadString:
                    LoadString(request.Data);
                    break;

                // InvokeScript
                //
                case BrowserActionType.InvokeJsFunction:
                    request.Response = InvokeFunction(request.Data, true);
                    break;
                case BrowserActionType.InvokeJsFunctionReturnJSON:
                    request.Response = InvokeFunction(request.Data, true, true);
                    break;
                case BrowserActionType.InvokeTopLevelFrameJS:
                    // check if the current target document is in top-level frame
                    var currentTargetFrameDocument = _targetDocument;
                    // Scripts for InvokeTopLevelFrameJS always run in the top window's document,
                    // even when the command targets a frame.
                    if (!currentTargetFrameDocument.parentWindow.Equals(currentTargetFrameDocument.parentWindow.top))
                    {
                        currentTargetFrameDocument = currentTargetFrameDocument.parentWindow.top.document;
                    }
                    request.Response = InvokeFunction(request.Data, true, false, currentTargetFrameDocument);
                    break;
                // InvokeEvent
                //
                case BrowserActionType.InvokeEvent:
                    target = FindElement(request.Target);
                    InvokeEvent(target, request);
                    break;
                case BrowserActionType.AttachEventHandler:
                    target = FindElement(request.Target);
                    bool returnValue = AttachEventHandler(target, request.Data);

                    request.Response = returnValue.ToString();
                    break;
                case BrowserActionType.RemoveEventHandler:
                    target = FindElement(request.Target);

                    RemoveEventHandler(target, request.Data);

                    break;
                case BrowserActionType.NavigateTo:
                case BrowserActionType.OpenNewTab:
                    {
                        object url = request.Data;
                        object navigateFlags = null;
                        if (request.ActionType == BrowserActionType.OpenNewTab)
                        {
                            navigateFlags = BrowserNavConstants.OpenInNewTab;
                        }

                        // Dev10 #615729 IE may have a bug when it is trying to navigate to a new URL and think it is busy,
                        // then navigatication fails with exception 0x800706ba. In any case, we want to see if IE becomes
                        // non-busy and try again!
                        int iMaxSpinningTimes = 10;
                        // Waits at most 10 x 100 ms, about one second, for Busy to clear.
                        // Navigate2 is called afterwards whether or not the browser is still busy.
                        for (; ((IsBusy) && (iMaxSpinningTimes > 0)); iMaxSpinningTimes--)
                        {
                            Thread.Sleep(100);
                        }

                        // This will throw an exception if the form is not a valid window. It does not throw an exception
                        // if for example the window got closed before attempting to execute this. Make sure we use Navigate2
                        // so we can maintain the current search headers.
                        ((IWebBrowser2)_ie).Navigate2(ref url, ref navigateFlags, ref empty, ref empty, ref empty);
                    }
                    break;

                // ScrollPage
                //
                case BrowserActionType.ScrollBy:
                    string[] parts = request.Data.Split(';');
                    int x = Convert.ToInt32(parts[0]);
                    int y = Convert.ToInt32(parts[1]);
                    _targetDocument.parentWindow.scrollBy(x, y);
                    break;

                // ScrollTo
                //
                case BrowserActionType.ScrollToVisible:
                    target = FindElement(request.Target);
                    // A one-character Data value means "0", "1" or another single mode. "0" and
                    // "1" go to scrollIntoView with false and true, meaning align to the bottom or
                    // the top. Any other single character centres the element.
                    if (request.Data.Length == 1)
                    {
                        if (request.Data == "0")
                        {
                            target.scrollIntoView(0);
                        }
                        else if (request.Data == "1")
                        {
                            target.scrollIntoView(1);
                        }
                        else
                        {
                            ScrollElementToScreenCenter(request.Target.TagName, request.Target.OccurrenceIndex);
                        }
                    }
                    else
                    {
                        // Data for a rectangle scroll has the form
                        // "<mode>:<x>,<y>,<width>,<height>". Substring(2) drops the mode digit and
                        // its separator. Mode '1' aligns the top-left of the rectangle with the
                        // top of the view; any other mode aligns its bottom with the bottom of the
                        // view.
                        string[] parameters = request.Data.Substring(2).Split(',');
                        Rectangle r = new Rectangle(int.Parse(parameters[0]), int.Parse(parameters[1]), int.Parse(parameters[2]), int.Parse(parameters[3]));

                        // A small difference in the behaviour of IE/Firefox was noticed here, after setting scrollLeft/Top to some value and ask
                        // for the dewscrollLeft/Top again then on IE we get back the value that we have set, whereas
                        // in Firefox you get back body.scrollTop = 0, and documentElement.scrollTop = X.

                        IHTMLDocument2 doc2 = target.document as IHTMLDocument2;

                        if (doc2 == null)
                            break;

                        IHTMLDocument3 doc3 = target.document as IHTMLDocument3;

                        if (doc3 == null)
                            break;

                        int targetWidth = ((IHTMLElement2)doc3.documentElement).clientWidth;
                        int targetHeight = ((IHTMLElement2)doc3.documentElement).clientHeight;

                        // Some documents report 0x0 for documentElement's client size, depending
                        // on the rendering mode. The body's client size is used as the viewport
                        // instead.
                        if (targetWidth == 0 && targetHeight == 0)
                        {
                            // update based on the client sizes
                            targetWidth = ((IHTMLElement2)doc2.body).clientWidth;
                            targetHeight = ((IHTMLElement2)doc2.body).clientHeight;
                        }

                        // offsetLeft and offsetTop are relative to the offset parent, not the
                        // document. The computed scroll is only exact when the element's offset
                        // parent is the body.
                        int hOffset = target.offsetLeft;
                        int vOffset = target.offsetTop;
                        int left = hOffset + r.Left;
                        int top = vOffset + r.Top;
                        int bottom = top + r.Height;

                        int newX;
                        int newY;
                        if (request.Data[0] == '1') //TopLeft
                        {
                            newX = left;
                            newY = top;
                        }
                        else //BottomLeft
                        {
                            newX = left;
                            // Aligns the bottom of the rectangle with the bottom of the viewport.
                            // For example, offsetTop 500, rect top 20 and height 100 give bottom
                            // 620. With a viewport height of 400, the scroll top is 220.
                            newY = bottom - targetHeight;
                        }

                        ((IHTMLElement2)doc3.documentElement).scrollLeft = newX;
                        ((IHTMLElement2)doc3.documentElement).scrollTop = newY;

                        ((IHTMLElement2)doc2.body).scrollLeft = newX;
                        ((IHTMLElement2)doc2.body).scrollTop = newY;
                    }

                    break;

                // Click
                //
                case BrowserActionType.Click:
                    try
                    {
                        target = FindElement(request.Target);

                        try
                        {
                            // focus first.
                            if (target is IHTMLElement2)
                            {
                                ((IHTMLElement2)target).focus();
                            }
                        }
                        catch (COMException cex)
                        {
                            TraceInfo.Framework.ReportException(cex, "IECommandProcessor.ProcessActionCommands - Click/Focus");
                            // ignore.. some elements do not support focus (e.g. text container)
                        }
                        // Click..
                        target.click();
                    }
                    catch (System.Runtime.InteropServices.COMException comEx)
                    {
                        TraceInfo.Framework.ReportException(comEx, "IECommandProcessor.ProcessActionCommands - Click/Focus");
                    }
                    break;

                // Type
                //
                case BrowserActionType.SetText:
                    IHTMLElement elementToType = FindElement(request.Target);
                    if (elementToType.tagName.Equals("input", StringComparison.OrdinalIgnoreCase))
                    {
                        IHTMLInputElement te = (IHTMLInputElement)elementToType;
                        te.value = request.Data;
                    }
                    if (elementToType.tagName.Equals("textarea", StringComparison.OrdinalIgnoreCase))
                    {
                        IHTMLTextAreaElement te3 = (IHTMLTextAreaElement)elementToType;
                        te3.value = request.Data;
                    }

                    break;

                // SelectDropdown
                //
                case BrowserActionType.SelectDropDown:
                    target = FindElement(request.Target);
                    // Data prefixes: "I:" selects by zero-based index, "T:" by visible text and
                    // "V:" by value attribute. Any other prefix is an ArgumentException.
                    if (request.Data.StartsWith("I:"))
                    {
                        SelectDropDown(target, Convert.ToInt32(request.Data.Substring(2)), string.Empty, false);
                    }
                    else if (request.Data.StartsWith("T:"))
                    {
                        SelectDropDown(target, -1, request.Data.Substring(2), false);
                    }
                    else if (request.Data.StartsWith("V:"))
                    {
                        SelectDropDown(target, -1, request.Data.Substring(2), true);
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid data provided to select dropdown. Data='{0}'", request.Data));
                    }

                    break;

                // SetCheckboxState
                //
                case BrowserActionType.Check:
                    target = FindElement(request.Target);
                    IHTMLInputElement checkElement = (IHTMLInputElement)target;
                    bool doCheck = Boolean.Parse(request.Data);
                    checkElement.@checked = doCheck;

                    break;

                // GetProperty
                //
                case BrowserActionType.GetProperty:
                    throw new NotSupportedException("All calls to GetProperty should instead be using InvokeScript");

                // SetProperty
                //
                case BrowserActionType.SetProperty:
                    throw new NotSupportedException("All calls to SetProperty should instead be using InvokeScript");

                case BrowserActionType.Drag:
                    throw new NotImplementedException("Command not implemented for IE!");
                case BrowserActionType.EnableMimeFilter:
                    FilterUtils.RegisterFilter();
                    break;
                case BrowserActionType.AddCustomSilverlightAssembly:
                    //
                    // this tells our silverlight app to use our stream as the body of an assembly.
                    // the data for this command contains the assembly name. the blob contains the
                    // raw assembly bytes.
                    //
                    SilverlightApp.AddCustomAssembly(request.Data, new MemoryStream(request.Blob));
                    break;
                // SetCookie
                case BrowserActionType.SetCookie:
                    // Data format is "<url>--@@--<cookie data>". The native call returns an
                    // InternetCookieState. Only COOKIE_STATE_ACCEPT counts as success. An unknown
                    // state raises the last Win32 error, and any other state is an
                    // InvalidOperationException.
                    string[] cookieInfoPair = request.Data.Split(new[] { "--@@--" }, StringSplitOptions.RemoveEmptyEntries);
                    bool cookieSuccess = false;
                    NativeConsts.InternetCookieState state = (NativeConsts.InternetCookieState)NativeMethods.InternetSetCookieEx(cookieInfoPair[0], null, cookieInfoPair[1], NativeConsts.INTERNET_COOKIE_HTTPONLY, IntPtr.Zero);

                    if (cookieInfoPair.Length == 2)
                    {
                        switch (state)
                        {
                            case NativeConsts.InternetCookieState.COOKIE_STATE_ACCEPT:
                                {
                                    cookieSuccess = true;
                                    break;
                                }
                            case NativeConsts.InternetCookieState.COOKIE_STATE_UNKNOWN:
                                {
                                    // Something went wrong.  Get the real error from the OS.
                                    throw new Win32Exception(Marshal.GetLastWin32Error());
                                }
                            default:
                                {
                                    // Some other state like 'cookie prompt'. In this case the Win32ErrorCode will be ERROR IE RESOURCE NOT FOUND
                                    // This shouldn't happen in these cases because the IE technique to set cookies disables all prompting.
                                    throw new InvalidOperationException("The cookie could not be set.  Its state was: " + state.ToString());
                                }
                        }
                    }

                    request.Response = cookieSuccess.ToString();

                    break;


                // Clear cookies
                case BrowserActionType.ClearCookies:
                    // Check if we should clear all cookies or only the given one
                    if (request.Data.StartsWith("allCookies"))
                    {
                        ClearAllCookies(request.Data.Substring("allCookies".Length));
                    }
                    else if (request.Data.StartsWith("singleCookie") && request.Data.Contains("\n"))
                    {
                        // The sent string is in format domain\ncookiename using this extra string quality
                        string[] cookForOperation = request.Data.Substring("singleCookie".Length).Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

                        //set cookie for remove
                        ClearSingleCookie(cookForOperation[0], cookForOperation[1]);
                    }
                    else
                    {
                        request.InError = true;
                        request.Response = "ClearCookies: Wrong data";
                    }
                    break;
                default:
                    break;
            }
            return request;
        }
        /// <summary>
        /// Data format is "&lt;eventName&gt;--@@--&lt;handlerGuid&gt;", the same as for attach. The
        /// target must carry the $webAii_id attribute that attach wrote, or an ArgumentException is
        /// thrown. An unknown event or handler GUID is a silent no-op.
        /// </summary>
        private static void RemoveEventHandler(IHTMLElement target, string data)
        {
            var tokens = data.Split(new[] { "--@@--" }, StringSplitOptions.None);
            var eventName = tokens[0];
            var handlerGuid = new Guid(tokens[1]);

            object attributeVal = target.getAttribute("$webAii_id", 0);
            string domGuidStr = attributeVal as string;

            if (domGuidStr == null)
                throw new ArgumentException("Target has no Guid; can't find event handler", "target");

            Guid domGuid = new Guid(domGuidStr);

            if (!_webAiiEventHandlers.ContainsKey(domGuid) || !_webAiiEventHandlers[domGuid].ContainsKey(eventName))
                return;

            Delegate handlerToRemove = null;
            int indexOfHandler = -1;
            for (int i = 0; i < _webAiiEventHandlers[domGuid][eventName].Count; ++i)
            {
                var pair = _webAiiEventHandlers[domGuid][eventName][i];
                if (pair.First == handlerGuid)
                {
                    handlerToRemove = pair.Second;
                    indexOfHandler = i;
                    break;
                }
            }

            if (indexOfHandler == -1)
                return;

            //
            // we'll leave the GUIDs. It doesn't hurt to have extra attributes sometimes, and
            // it would be non-trivial effort to clean them up.
            //

            var eventInterface = FindEventInterface(target);
            if (eventInterface == null)
                throw new ArgumentException("Unable to find event interface for target", "target");

            string fullEventName = eventName;
            if (!fullEventName.StartsWith("on"))
                fullEventName = "on" + fullEventName;

            eventInterface.GetEvent(fullEventName).RemoveEventHandler(target, handlerToRemove);
            // The table is keyed by the event name as it was sent, so eventName indexes it
            // directly.
            _webAiiEventHandlers[domGuid][eventName].RemoveAt(indexOfHandler);
        }
        /// <summary>
        /// Forwards only to the first registered handler for the source element and event type. It
        /// looks up the type with any "on" prefix stripped.
        /// </summary>
        private static void WebAiiEventHandler(IHTMLEventObj evt)
        {
            IHTMLElement srcElement = evt.srcElement;

            // ignore events that don't have a src element.
            if (srcElement == null)
                return;

            string domGuidStr = srcElement.getAttribute("$webAii_id", 0) as string;

            // if the src element carries no guid, the event is not ours. got to leave it alone.
            if (domGuidStr == null)
                return;

            string eventType = evt.type;
            if (eventType.StartsWith("on"))
                eventType = eventType.Substring(2);

            Guid domGuid = new Guid(domGuidStr);
            if (!_webAiiEventHandlers.ContainsKey(domGuid) || !_webAiiEventHandlers[domGuid].ContainsKey(eventType))
                return;

            Guid handlerGuid = _webAiiEventHandlers[domGuid][eventType][0].First;

            JavascriptEventMessage jsMsg = new JavascriptEventMessage(handlerGuid.ToString(), eventType);

            jsMsg.ModifierKeys = ModifierKeys.None;
            if (evt.altKey)
                jsMsg.ModifierKeys |= ModifierKeys.Alt;
            if (evt.ctrlKey)
                jsMsg.ModifierKeys |= ModifierKeys.Control;
            if (evt.shiftKey)
                jsMsg.ModifierKeys |= ModifierKeys.Shift;

            jsMsg.ScreenX = evt.screenX;
            jsMsg.ScreenY = evt.screenY;

            jsMsg.ClientX = evt.clientX;
            jsMsg.ClientY = evt.clientY;

            jsMsg.KeyCode = evt.keyCode;
            jsMsg.CharCode = evt.keyCode;

            Plugin.DispatchJavascriptEvent(jsMsg);
        }
        private static bool WebAiiEventHandlerReturnsBool(IHTMLEventObj evt)
        {
            WebAiiEventHandler(evt);
            return true;
        }
        /// <summary>
        /// The logic here is convoluted, but it works. The baisc idea is to create a new delegate that takes the correct
        /// number of arguments and has the correct return type, based on the event type.
        /// 
        /// WebAiiHandlerDelegate contains 4 possible Handle methods that all may need to be used as the delegate.
        /// </summary>
        private static bool AttachEventHandler(IHTMLElement target, string data)
        {
            //
            // we have to dig a little deeper to find the interface that has inherited
            // the interface that actually defines the event we're attaching.
            //
            var tokens = data.Split(new[] { "--@@--" }, StringSplitOptions.None);
            // Data format is "<eventName>--@@--<handlerGuid>". A missing separator or an invalid
            // GUID throws here, before anything is attached.
            var eventName = tokens[0];
            var handlerGuid = new Guid(tokens[1]);

            // skip if this handler already exists, or if we're not using the specific event handler API.
            object attributeVal = target.getAttribute("$webAii_id", 0);
            Guid domGuid;
            if (attributeVal != null)
            {
                domGuid = new Guid(attributeVal as string);
                // Only one handler per element and event name is attached. A second request for
                // the same pair returns false and the new handler GUID is not recorded.
                if (_webAiiEventHandlers.ContainsKey(domGuid) && _webAiiEventHandlers[domGuid].ContainsKey(eventName))
                    return false;
            }

            Type eventInterface = null;
            EventInfo handlerEventInfo = null;

            eventInterface = FindEventInterface(target);
            if (eventInterface == null)
                return false;

            string fullEventName = eventName;
            if (!fullEventName.StartsWith("on"))
                fullEventName = "on" + fullEventName;

            handlerEventInfo = eventInterface.GetEvent(fullEventName);
            if (handlerEventInfo == null)
                return false;

            var handlerType = handlerEventInfo.EventHandlerType;

            var handlerDelegate = new WebAiiHandlerDelegate(target, handlerGuid);

            var invokeMethodInfo = handlerType.GetMethod("Invoke");
            Delegate handler;
            var handlerReturnType = invokeMethodInfo?.ReturnType;
            var numberOfParams = invokeMethodInfo?.GetParameters().Length;

            if (handlerReturnType == typeof(void))
            {
                // Names one of the WebAiiHandlerDelegate methods below. The method's signature has
                // to match the event's Invoke, or CreateDelegate throws.
                handler = Delegate.CreateDelegate(handlerType, handlerDelegate, numberOfParams > 0 ? "Handle" : "HandleNoArgs");
            }
            else if (handlerReturnType == typeof(bool))
            {
                // the only non-void return type (i know about) is cancleable event
                // handlers, for example, the 'onbeforedeactivate' event which returns
                // a boolean flag indicating whether an event is cancled or not, 
                // attachEvent can inform IE the event is cancelable.
                // support the only non-void return type 'bool'
                handler = Delegate.CreateDelegate(handlerType, handlerDelegate, numberOfParams > 0 ? "HandleReturnsBool" : "HandleNoArgsReturnsBool");

            }
            else
                return false;

            handlerEventInfo.AddEventHandler(target, handler);

            // create a new guid for this element if none already exists
            attributeVal = target.getAttribute("$webAii_id", 0);

            if (attributeVal == null)
            {
                domGuid = Guid.NewGuid();
                target.setAttribute("$webAii_id", domGuid.ToString(), 0);
            }
            else
            {
                domGuid = new Guid((string)attributeVal);
            }

            if (!_webAiiEventHandlers.ContainsKey(domGuid))
                _webAiiEventHandlers.Add(domGuid, new Dictionary<string, List<Pair<Guid, Delegate>>>());

            if (!_webAiiEventHandlers[domGuid].ContainsKey(eventName))
                _webAiiEventHandlers[domGuid].Add(eventName, new List<Pair<Guid, Delegate>>());

            // The key is the event name as it was sent, with or without the "on" prefix. The
            // RemoveEventHandler lookup uses the same name. The dispatcher in WebAiiEventHandler
            // uses names with "on" stripped.
            _webAiiEventHandlers[domGuid][eventName].Add(new Pair<Guid, Delegate>(handlerGuid, handler));

            return true;
        }
        /// <summary>
        /// Order matters. The more specific event interfaces are tested before
        /// HTMLElementEvents_Event and HTMLElementEvents2_Event, because most elements implement
        /// the generic ones too and would otherwise get an interface that lacks their own events.
        /// Null means no known interface, and both attach and remove give up in that case.
        /// </summary>
        private static Type FindEventInterface(IHTMLElement target)
        {
            Type eventInterface;

            // this is super lame, but is the only way to find the interface with the proper event.
            if (target is HTMLTextContainerEvents2_Event)
                eventInterface = typeof(HTMLTextContainerEvents2_Event);
            else if (target is HTMLAnchorEvents2_Event)
                eventInterface = typeof(HTMLAnchorEvents2_Event);
            else if (target is HTMLAreaEvents2_Event)
                eventInterface = typeof(HTMLAreaEvents2_Event);
            else if (target is HTMLButtonElementEvents2_Event)
                eventInterface = typeof(HTMLButtonElementEvents2_Event);
            else if (target is HTMLFormElementEvents2_Event)
                eventInterface = typeof(HTMLFormElementEvents2_Event);
            else if (target is HTMLControlElementEvents2_Event)
                eventInterface = typeof(HTMLControlElementEvents2_Event);
            else if (target is HTMLDocumentEvents2_Event)
                eventInterface = typeof(HTMLDocumentEvents2_Event);
            else if (target is HTMLFrameSiteEvents2_Event)
                eventInterface = typeof(HTMLFrameSiteEvents2_Event);
            else if (target is HTMLImgEvents2_Event)
                eventInterface = typeof(HTMLImgEvents2_Event);
            else if (target is HTMLInputTextElementEvents2_Event)
                eventInterface = typeof(HTMLInputTextElementEvents2_Event);
            else if (target is HTMLLabelEvents2_Event)
                eventInterface = typeof(HTMLLabelEvents2_Event);
            else if (target is HTMLLinkElementEvents2_Event)
                eventInterface = typeof(HTMLLinkElementEvents2_Event);
            else if (target is HTMLMapEvents2_Event)
                eventInterface = typeof(HTMLMapEvents2_Event);
            else if (target is HTMLMarqueeElementEvents2_Event)
                eventInterface = typeof(HTMLMarqueeElementEvents2_Event);
            else if (target is HTMLObjectElementEvents2_Event)
                eventInterface = typeof(HTMLObjectElementEvents2_Event);
            else if (target is HTMLScriptEvents2_Event)
                eventInterface = typeof(HTMLScriptEvents2_Event);
            else if (target is HTMLSelectElementEvents2_Event)
                eventInterface = typeof(HTMLSelectElementEvents2_Event);
            else if (target is HTMLStyleElementEvents2_Event)
                eventInterface = typeof(HTMLStyleElementEvents2_Event);
            else if (target is HTMLTableEvents2_Event)
                eventInterface = typeof(HTMLTableEvents2_Event);
            else if (target is HTMLWindowEvents2_Event)
                // should not allow, can't attach to unload event this way.
                eventInterface = typeof(HTMLWindowEvents2_Event);
            else if (target is HTMLElementEvents_Event)
                eventInterface = typeof(HTMLElementEvents_Event);
            else if (target is HTMLElementEvents2_Event)
                eventInterface = typeof(HTMLElementEvents2_Event);
            else
                eventInterface = null;
            return eventInterface;
        }
        private static void InvokeEvent(IHTMLElement target, BrowserCommand command)
        {
            IHTMLDocument2 doc = (IHTMLDocument2)target.document;

            // Data format is "<eventName>--@@--<options>". Without the separator, IndexOf returns
            // -1 and Substring throws. eventName must be at least 3 characters long, or the "key"
            // prefix test throws.
            int indexOfDiv = command.Data.IndexOf("--@@--");
            string eventName = command.Data.Substring(0, indexOfDiv);
            if (eventName.Substring(0, 2) == "on")
                eventName = eventName.Substring(2);

            string options = command.Data.Substring(indexOfDiv + "--@@--".Length);

            // The DOM event family passed to the script: names starting with "key" become
            // KeyboardEvent; names starting with "mouse", plus click and dblclick, become
            // MouseEvents; everything else uses HTMLEvents.
            string eventType = "HTMLEvents";
            if (eventName.Substring(0, 3) == "key")
            {
                eventType = "KeyboardEvent";
            }
            else if ((eventName.Length >= 5 && eventName.Substring(0, 5) == "mouse") || eventName == "click" || eventName == "dblclick")
            {
                eventType = "MouseEvents";
            }

            //
            // sneaking through a big confusing mess here. but it works and IE's bloody event dispatch is not
            // the easiest to work with. turns out, if you want a true IDispatch interface to an event object, you
            // can only get it while firing an event. but. if you're firing an event, the event object you get is
            // an actual trident internal event and not the IDispatch type. google constructEvent vs createEventOther.
            // confusing crap. the source here takes the event type and event options from an arbitrary javascript
            // string. this is received from webAii two strings, one is a string representation of the function
            // (as function call javascript) and one is the string representation of the object construction. strung
            // together with the magical javascript string (Make sure to read that comment) they are used to construct
            // an event object, dispatch it on the target, and then extract its member data into strongly typed members.
            //
            InvokeFunction(string.Format(
                JavascriptScripts.INVOKE_EVENT_SCRIPT,
                new object[] {
                    "document",
                    (options != null) ? options : "",
                    eventType,
                    eventName,
                    command.Target.TagName,
                    command.Target.OccurrenceIndex.ToString()}
                ), false, false, doc);
        }
        /// <summary>
        /// index -1 selects by text, or by value when useValue is true. Matching is
        /// case-insensitive and treats the no-break space U+00A0 as a plain space on both sides, so
        /// the first matching option wins. Otherwise, index must be between 0 and length-1. Every
        /// failure is wrapped in an ApplicationException that holds the original as InnerException.
        /// </summary>
        private static void SelectDropDown(IHTMLElement target, int index, string text, bool useValue)
        {
            try
            {
                IHTMLSelectElement dropdown = (IHTMLSelectElement)target;

                if (index == -1)
                {
                    StringBuilder options = new StringBuilder();
                    int selectIndex = -1;
                    for (int i = 0; i < dropdown.length; i++)
                    {
                        IHTMLOptionElement o = dropdown.item(i, i);

                        string optionText = string.Empty;
                        if (useValue)
                            optionText = o.value == null ? string.Empty : o.value;
                        else
                            optionText = o.text == null ? string.Empty : o.text;

                        //
                        // for html encoding purposes the &nbsp; character is actually reported back as its
                        // ascii value.
                        //
                        string regexString = "\\u00A0";
                        optionText = Regex.Replace(optionText, regexString, " ");
                        text = Regex.Replace(text, regexString, " ");

                        // The options read before the match are gathered for the error message, so
                        // a miss lists every option the dropdown had.
                        options.AppendLine(optionText + ",");

                        if (optionText.Equals(text, StringComparison.OrdinalIgnoreCase))
                        {
                            selectIndex = o.index;
                            break;
                        }
                    }

                    if (selectIndex == -1)
                    {
                        throw new ArgumentOutOfRangeException(string.Format(
                            "DropDown was unable to find the item '{0}' in the dropdown requested. DropDown had the following values only: \r\n {1}",
                            text, options.ToString()));
                    }
                    else
                    {
                        dropdown.selectedIndex = selectIndex;
                    }
                }
                else
                {
                    // The dropdown has no elements
                    if (dropdown.length < 1 || (dropdown.length - 1) < index)
                    {
                        throw new InvalidOperationException(string.Format(
                            "DropDown either has zero element or has less elements than the requested index to select. Index='{0}'", index));
                    }

                    dropdown.selectedIndex = index;
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(
                    "Unexpected error thrown while setting the dropdown", ex);
            }
        }
        private static bool IsDialogReady
        {
            get
            {
                if (_targetDocument == null)
                {
                    return false;
                }

                if (DocumentReadyState && IEReadyState)
                {
                    return true;
                }

                return false;
            }
        }
        private static bool IsReady
        {
            get
            {
                if (_targetDocument == null)
                {
                    return false;
                }

                if (DocumentReadyState)
                {
                    // Now we need to make sure IE is done loading the page. It could happen that the document is complete, yet
                    // IE is busy (e.g. loading an image, etc.), so we need to make sure that IE is actually done
                    // before we consider the page/IE to be complete and fully loaded.
                    //
                    return (!IsBusy || _ie.ReadyState == tagREADYSTATE.READYSTATE_COMPLETE);
                }
                else
                {
                    return false;
                }
            }
        }
        private static bool DocumentReadyState
        {
            get
            {
                try
                {
                    // "interactive" is accepted as ready, so scripts may still be running when
                    // IsReady answers true. Any exception while reading readyState means not
                    // ready.
                    return _targetDocument.readyState.Equals("complete", StringComparison.OrdinalIgnoreCase) ||
                        _targetDocument.readyState.Equals("interactive", StringComparison.OrdinalIgnoreCase);
                }
                catch
                {
                    return false;
                }
            }
        }
        private static bool IEReadyState
        {
            get
            {
                try
                {
                    return _ie.ReadyState == tagREADYSTATE.READYSTATE_COMPLETE ||
                        _ie.ReadyState == tagREADYSTATE.READYSTATE_INTERACTIVE;
                }
                catch
                {
                    return false;
                }
            }
        }
        private static bool IsBusy
        {
            get
            {
                try
                {
                    // Reading Busy can throw while the browser is closing or navigating. That is
                    // treated as not busy so callers do not spin.
                    return _ie.Busy;
                }
                catch
                {
                    return false;
                }
            }
        }
        private static void BuildFrames(IHTMLDocument2 parentDocument)
        {
            _frames.BuildFrames(parentDocument);
        }
        private static string InvokeFunction(string functionCall, bool useEval)
        {
            return InvokeFunction(functionCall, useEval, false, null);
        }
        /// <summary>
        /// Wraps the caller's script in a named function, __webaii__invoke, and runs that function
        /// in the target document's window. A script error inside the wrapper comes back as a
        /// string that starts with '__ERROR__:', not as a COM failure. That prefix is turned into
        /// an InvalidOperationException further down. Any other COMException is rethrown as an
        /// InvalidOperationException that hints at quoting.
        /// </summary>
        private static string InvokeFunction(string functionCall, bool useEval, bool returnJson, IHTMLDocument2 doc = null)
        {
            // Execute the javascript function handling any exceptions that occur within it.
            //
            try
            {
                object retObject = null;
                if (doc == null)
                {
                    doc = _targetDocument;
                }

                // IE doesn't currently support invoking functions by name with optional arguments
                // So in order to facilitate calling javascript functions by name, we build up a new function
                // to make the call that IE can invoke with no parameters.
                //
                string invokeScript = "function __webaii__invoke() {{ try {{ {0} }} catch (err) {{ var tsErrorMessage = err.message;" +
                                        "if (!tsErrorMessage) {{ if (window.JSON) {{tsErrorMessage = window.JSON.stringify(err);}} " +
                                        "else {{ tsErrorMessage = err;}}}}return '__ERROR__:' + tsErrorMessage;}} }}";

                // Use the HTML DOM directly to invoke the script
                //
                IHTMLWindow2 window = doc.parentWindow;

                if (returnJson)
                {
                    // The triple backslash in the C# source puts \" into the script text. The
                    // result is inside the eval("...") that the useEval branch builds, so the
                    // inner quotes stay escaped one level down. The result only parses when
                    // useEval is also true, which every caller that passes returnJson does.
                    functionCall = $"JSON.stringify(eval(\\\"{functionCall}\\\"));";
                }
                if (useEval)
                {
                    // The call is embedded between double quotes, so a double quote in
                    // functionCall ends the string early. That is why the COM error message below
                    // asks for double-quoted literals to be handled by the caller.
                    invokeScript = string.Format(invokeScript, "return eval(\"" + functionCall + "\");");
                }
                else
                {
                    invokeScript = string.Format(invokeScript, functionCall);
                }

                // execute the function into the page
                window.execScript(invokeScript, "JavaScript");

                // Invoke the function by calling it directly without parameters
                // (based on research with the DLR)
                //
                if (doc.Script != null)
                {
                    // execute the function and return the result
                    retObject = doc.Script.GetType().InvokeMember("__webaii__invoke", BindingFlags.InvokeMethod, null, doc.Script, null);
                }

                //
                // check for errors
                //

                if (retObject != null && retObject.ToString().StartsWith("__error__:", StringComparison.OrdinalIgnoreCase))
                {
                    // 10 is the length of "__error__:", so the rest of the string is the
                    // JavaScript message. The prefix check is case-insensitive and matches the
                    // "__ERROR__:" written by the wrapper.
                    string error = retObject.ToString().Substring(10);
                    throw new InvalidOperationException(
                        string.Format("Javascript call [{0}] failed! Please make sure the function exists and the call is using the correct prototype signature. Javascript error: {1} ", functionCall, error));
                }

                // Convert to a string and return
                //
                if (retObject != null)
                {
                    return retObject.ToString();
                }
                return string.Empty;
            }
            catch (COMException cex)
            {
                throw new InvalidOperationException(
                    "Please make sure the function call is in the correct format. Also make sure you are using double quotes (\") to enclose literal string parameters and not single quotes (').", cex);
            }
        }
        private static void SetCurrentDocumentMarkup(ref BrowserCommand response)
        {
            // Check if the document is fine
            //
            IHTMLDocument3 currentDocument = (IHTMLDocument3)_targetDocument;
            if (currentDocument == null || currentDocument.documentElement == null)
            {
                // Return an empty string 
                // When we are looking for the current frame document
                // for other LiveView we need an exception
                //
                if (response.TargetFrameIndex != -1)
                {
                    response.Response = "http://localhost@@URL@@<HTML>Frame does not have a document or document is null.</HTML>";
                    return;
                }
                throw new ArgumentNullException("SetCurrentDocumentMarkup. The document object is null. Unable to get markup. Probably the Html Document was closed prior to executing the action.");
            }
            IHTMLDocument2 currentDocument2 = (IHTMLDocument2)currentDocument;
            StringBuilder sb = new StringBuilder();

            sb.Append(currentDocument2.url);
            sb.Append("@@URL@@");
            sb.Append(currentDocument.documentElement.outerHTML);
            response.Response = sb.ToString();

            if (_frames.Count > 0 && response.TargetFrameIndex == -1)
            {
                response.HasFrames = true;
                StringBuilder frameInfo = new StringBuilder();

                int index = 0;
                foreach (IEFrame f in _frames)
                {
                    Rectangle r = _frames.GetFrameRectangle(f);

                    // Assumes every entry wraps an HTMLFrameElement. An iframe or other wrapper
                    // that does not cast throws, and the whole markup command is returned in
                    // error.
                    HTMLFrameElement frame = (HTMLFrameElement)f.Frame;
                    frameInfo.Append(index.ToString());
                    frameInfo.Append("-@-");
                    frameInfo.Append(frame.name);
                    frameInfo.Append("-@-");
                    frameInfo.Append(frame.id);
                    frameInfo.Append("-@-");
                    frameInfo.Append(frame.src);
                    frameInfo.Append("-@-");
                    frameInfo.Append(r.Left + ",");
                    frameInfo.Append(r.Top + ",");
                    frameInfo.Append(r.Width + ",");
                    frameInfo.Append(r.Height + "-@-");
                    frameInfo.Append(f.UniqueId + "-@-");
                    frameInfo.Append(f.TagName + "-@-");
                    frameInfo.Append(f.TagIndex + "-@-");
                    frameInfo.Append(f.TestStudioTag + "**;**");

                    index++;
                }

                response.FramesInfo = frameInfo.ToString();
            }
        }
        /// <summary>
        /// Frames are rebuilt from the given document on every command, so frame indexes are only
        /// valid against the page as it is right now. Index -1 means the top-level document. Any
        /// other index must be less than _frames.Count or an IndexOutOfRangeException is thrown.
        /// For example, with 2 frames the valid indexes are 0 and 1.
        /// </summary>
        internal static void SetTargetDocument(ref BrowserCommand request, IHTMLDocument2 document)
        {
            // Recreate the page frames
            //
            BuildFrames(document);

            // Now set the target document
            //
            if (request.TargetFrameIndex == -1)
            {
                _targetDocument = document;
            }
            else
            {
                if (request.TargetFrameIndex > _frames.Count - 1)
                {
                    throw new IndexOutOfRangeException(string.Format(@"Current frame index '{0}' is out of range of current frames count '{1}'",
                        request.TargetFrameIndex.ToString(), _frames.Count.ToString()));
                }

                // _ie is switched to the frame's browser, so later code that uses _ie (Refresh,
                // Navigate2, ReadyState, Busy) acts on the frame, not on the top window.
                _ie = _frames[request.TargetFrameIndex].Frame;
                _targetDocument = (IHTMLDocument2)_ie.Document;
            }
        }
        /// <summary>
        /// The text is written into the current document after a Refresh. Write receives its
        /// content as an object array.
        /// </summary>
        private static void LoadString(string text)
        {
            object[] strArray = new object[] { text };
            IHTMLDocument2 document = (IHTMLDocument2)_ie.Document;
            _ie.Refresh();
            document.write(strArray);
        }
        /// <summary>
        /// Elements are addressed by tag name plus a zero-based occurrence among same-tag elements
        /// in the target document. For example, "input" with index 2 is the third input. An
        /// out-of-range index throws an ArgumentException.
        /// </summary>
        private static IHTMLElement FindElement(ElementIdMessage id)
        {
            // Get valid elements tag name collection
            //
            IHTMLElementCollection elements = ((IHTMLDocument3)_targetDocument).getElementsByTagName(id.TagName);
            if (elements.length < 1 || elements.length < id.OccurrenceIndex + 1)
            {
                throw new ArgumentException(string.Format(
                    "Tag collection of '{2}' elements is either empty or has less elements than the element occurrence requested. RequestedIndex: '{0}', ElementLength: '{1}'",
                    id.OccurrenceIndex.ToString(), elements.length.ToString(), id.TagName));
            }

            // Get elements of the given index that was requested
            //
            IHTMLElement element = elements.item(id.OccurrenceIndex, id.OccurrenceIndex);
            if (element != null)
            {
                return element;
            }

            throw new ArgumentException(string.Format("Unable to find element. '{0}'", id.TagName + ":" + id.OccurrenceIndex.ToString()));
        }
        /// <summary>
        /// x and y come from the bounding client rect, so they are relative to the element's own
        /// window viewport. Width and height are offset sizes. A COM failure returns
        /// Rectangle.Empty, and the caller then reports "0,0,0,0".
        /// </summary>
        internal static Rectangle GetElementXY(IHTMLElement element)
        {
            try
            {
                IHTMLRect rect = ((IHTMLElement2)element).getBoundingClientRect();

                int x = rect.left;
                int y = rect.top;
                int width = element.offsetWidth;
                int height = element.offsetHeight;

                return new Rectangle(x, y, width, height);
            }
            catch (System.Runtime.InteropServices.COMException cex)
            {
                TraceInfo.Framework.ReportException(cex, "IECommandProcessor.GetElementXY");
                return Rectangle.Empty;
            }
        }

        internal static ArtOfTestPlugIn Plugin
        {
            set { _plugin = value; }
            get { return _plugin; }
        }
        static IWebBrowser2 _ie = null;
        static IHTMLDocument2 _targetDocument = null;
        static readonly IEFramesCollection _frames = new IEFramesCollection();

        // this dispatcher owns the thread that all commands are processed on.
        static readonly Dispatcher _dispatcher = DispatcherFactory.CreateDispatcher("IECommandProcessor Dispatcher Thread", ApartmentState.STA);

        // element guid maps to a table of the javascript handlers that have been added to it.
        static readonly Dictionary<Guid, Dictionary<string, List<Pair<Guid, Delegate>>>> _webAiiEventHandlers =
            new Dictionary<Guid, Dictionary<string, List<Pair<Guid, Delegate>>>>();

        /// <summary>
        /// Equality and hash combine both members. Null members are not handled, so First and
        /// Second must be non-null when compared.
        /// </summary>
        class Pair<U, V> : IEquatable<Pair<U, V>>
        {
            private U _first;
            private V _second;

            public Pair(U first, V second)
            {
                _first = first;
                _second = second;
            }

            public U First
            {
                get { return _first; }
                set { _first = value; }
            }

            public V Second
            {
                get { return _second; }
                set { _second = value; }
            }

            public override bool Equals(object p2)
            {
                if (this == p2)
                    return true;

                var p = p2 as Pair<U, V>;

                if (p == null)
                    return false;

                return First.Equals(p.First) && Second.Equals(p.Second);
            }

            public override int GetHashCode()
            {
                return First.GetHashCode() ^ Second.GetHashCode();
            }

            bool IEquatable<Pair<U, V>>.Equals(Pair<U, V> other)
            {
                return Equals(other);
            }
        }

        private class WebAiiHandlerDelegate
        {
            public IHTMLElement Target;
            public Guid HandlerGuid;

            public WebAiiHandlerDelegate(IHTMLElement t, Guid g)
            {
                Target = t;
                HandlerGuid = g;
            }

            /// <summary>
            /// For bubbled events, srcElement is the element where the event started, not the
            /// element the handler is attached to. An event is only forwarded when the source
            /// element carries a $webAii_id attribute. The message uses this handler's own GUID.
            /// </summary>
            public void Handle(IHTMLEventObj evt)
            {
                //
                // our assumption about the intended target is wrong when an event is cloned
                // via bubbling.
                //
                IHTMLElement srcElement = evt.srcElement;

                // ignore events that don't have a src element.
                if (srcElement == null)
                    return;

                object attributeVal = srcElement.getAttribute("$webAii_id", 0);

                string domGuidStr = attributeVal as string;

                // if the src element carries no guid, the event is not ours. got to leave it alone.
                if (domGuidStr == null)
                    return;

                string eventType = evt.type;
                if (eventType.StartsWith("on"))
                    eventType = eventType.Substring(2);

                JavascriptEventMessage jsMsg = new JavascriptEventMessage(HandlerGuid.ToString(), eventType);

                jsMsg.ModifierKeys = ModifierKeys.None;
                if (evt.altKey)
                    jsMsg.ModifierKeys |= ModifierKeys.Alt;
                if (evt.ctrlKey)
                    jsMsg.ModifierKeys |= ModifierKeys.Control;
                if (evt.shiftKey)
                    jsMsg.ModifierKeys |= ModifierKeys.Shift;

                jsMsg.ScreenX = evt.screenX;
                jsMsg.ScreenY = evt.screenY;

                jsMsg.ClientX = evt.clientX;
                jsMsg.ClientY = evt.clientY;

                jsMsg.KeyCode = evt.keyCode;
                jsMsg.CharCode = evt.keyCode;

                Plugin.DispatchJavascriptEvent(jsMsg);
            }

            /// <summary>
            /// Returns true so that a cancelable event, such as onbeforedeactivate, is never
            /// cancelled by this listener.
            /// </summary>
            internal bool HandleReturnsBool(IHTMLEventObj evt)
            {
                Handle(evt);
                return true;
            }

            /// <summary>
            /// Events with no arguments carry no event object, so only the handler GUID is sent.
            /// There are no coordinates, keys or event type.
            /// </summary>
            public void HandleNoArgs()
            {
                JavascriptEventMessage jsMsg = new JavascriptEventMessage();
                jsMsg.GuidString = HandlerGuid.ToString();
                Plugin.DispatchJavascriptEvent(jsMsg);
            }

            internal bool HandleNoArgsReturnsBool()
            {
                HandleNoArgs();
                return true;
            }
        }
    }
}
