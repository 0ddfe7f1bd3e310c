/*
 * Implements browser actions for Chromium-family browsers by building BrowserCommand objects and
 * sending them through Browser.ExecuteCommand, then reading the string Response or Data that comes
 * back. Cookie writes and deletes serialize a CookieWrapper to UTF-8 JSON as the command data,
 * while cookie reads deserialize a JSON cookie list with Newtonsoft. Responsive mode branches on
 * whether the browser is CDP managed. The static launcher turns query parameters in the start URL
 * into LauncherOptions for HostsProxy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Messaging.Process;
using Newtonsoft.Json;
using ResponsiveWebActions = ArtOfTest.WebAii.BrowserSpecialized.WebKit.ResponsiveWebActions;
using System.Drawing;
using System.Windows.Forms;
using ArtOfTest.WebAii.WebExtensions.Enums;
using Telerik.TestingFramework.Hosts.Common;

namespace ArtOfTest.WebAii.BrowserSpecialized.Chromium
{
    abstract class ChromiumActions : Actions
    {
        /// <summary>
        /// Shared empty result so that a null or empty response reaches the length check and yields
        /// an empty rectangle instead of splitting null.
        /// </summary>
        private static readonly string[] EmptyArray = new string[0];

        internal ChromiumActions(Browser browser) : base(browser)
        {
        }

        #region Actions

        public override string GetComputedStyle(Element targetElement, string style)
        {
            var command = new BrowserCommand(BrowserCommandType.Information, BrowserInformationType.ComputedStyle, BrowserActionType.None, style, ElementIdMessageFactory.Create(targetElement));
            return Browser.ExecuteCommand(command, false, false).Response;
        }

        public override void EnableResponsiveWebMode(bool enable)
        {
            if (Browser.IsCDPManaged)
            {
                var responsiveConfig = Browser.Manager.Settings.ResponsiveWeb;
                // Joins the four values with the "_$TS#_" separator; enable true, width 375,
                // height 667 and user agent "UA" give "True_$TS#_375_$TS#_667_$TS#_UA".
                var settings = string.Format("{0}_$TS#_{1}_$TS#_{2}_$TS#_{3}",
                    enable,
                    responsiveConfig.Width,
                    responsiveConfig.Height,
                    responsiveConfig.UserAgent
                    );

                var command = new BrowserCommand(
                    BrowserCommandType.Action,
                    BrowserInformationType.None,
                    BrowserActionType.EnableResponsiveMode,
                    settings, null);

                Browser.ExecuteCommand(command);
            }
            else
            {
                // Browsers not managed over CDP use the WebKit ResponsiveWebActions helper instead
                // of a browser command.
                ResponsiveWebActions.EnableResponsiveMode(Browser, enable);
            }
        }

        #endregion

        internal override object GetNativeInstance()
        {
            return null;
        }

        internal override Window FindContentWindow()
        {
            return Browser.Window;
        }

        internal override RectangleF GetContentRectangleF()
        {
            // The browser answers with "x,y,width,height", parsed with the invariant culture so a
            // decimal point parses the same under any locale.
            var command = new BrowserCommand(BrowserCommandType.Information, BrowserInformationType.WindowInformation, BrowserActionType.None, Convert.ToString(WindowInformationCommand.ContentRectangle), null);
            var retVal = Browser.ExecuteCommand(command, false, false);
            // A missing or failed response gives an empty RectangleF rather than an exception.
            if (retVal == null || retVal.InError)
                return new RectangleF();
            var returnValue = retVal.Response;
            var resultArr = string.IsNullOrEmpty(returnValue) ? EmptyArray : returnValue.Split(',');
            // Any other part count, such as "10,20,800", also gives an empty rectangle;
            // "0,74.5,1280,650" becomes RectangleF(0, 74.5, 1280, 650).
            if (resultArr.Length != 4)
                return new RectangleF();
            return new RectangleF(Convert.ToSingle(resultArr[0], CultureInfo.InvariantCulture),
                Convert.ToSingle(resultArr[1], CultureInfo.InvariantCulture),
                Convert.ToSingle(resultArr[2], CultureInfo.InvariantCulture),
                Convert.ToSingle(resultArr[3], CultureInfo.InvariantCulture));
        }

        internal override T GetCookies<T>(Uri uri)
        {
            var command = new BrowserCommand(BrowserCommandType.Information, BrowserInformationType.Cookies, BrowserActionType.None, uri.AbsoluteUri, null);
            var result = Browser.ExecuteCommand(command, false, false);
            object value;
            // For CookieCollection the JSON cookie array in Data is deserialized and copied in;
            // any other T takes the Response string through Convert.ChangeType, so T must be
            // convertible from a string.
            if (typeof (T) == typeof (CookieCollection)) // Is CookieCollection
            {
                var retVal = new CookieCollection();
                foreach (var cookie in JsonConvert.DeserializeObject<List<Cookie>>(result.Data))
                {
                    retVal.Add(cookie);
                }
                value = retVal;
            }
            else
            {
                value = result.Response;
            }
            return (T) Convert.ChangeType(value, typeof (T));
        }

        internal override bool SetCookie(string domain, string name, string data)
        {
            // Always throws; cookies are set only through the Cookie overload.
            throw new NotSupportedException("SetCookie(string, string, string) not supported for this browser type");
        }

        internal override bool SetCookie(Cookie cookie)
        {
            var data = new CookieWrapper(cookie);
            BrowserCommand command;
            using (var dataStream = new MemoryStream())
            {
                var serializer = new DataContractJsonSerializer(typeof (CookieWrapper));
                serializer.WriteObject(dataStream, data);
                command = new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.None, BrowserActionType.SetCookie,
                    Encoding.UTF8.GetString(dataStream.ToArray()), null);
            }
            // The response is parsed as a bool, so anything other than "true" or "false" in any
            // letter case throws a FormatException.
            return bool.Parse(Browser.ExecuteCommand(command).Response);
        }

        internal override void DeleteCookie(string domain)
        {
            // Builds a cookie that carries only the domain and reuses the Cookie overload.
            var cookie = new Cookie
            {
                Domain = domain
            };
            DeleteCookie(cookie);
        }

        internal override void DeleteCookie(Cookie cookie)
        {
            var data = new CookieWrapper(cookie);
            BrowserCommand command;
            using (var dataStream = new MemoryStream())
            {
                var serializer = new DataContractJsonSerializer(typeof(CookieWrapper));
                serializer.WriteObject(dataStream, data);
                // Deletion sends the same ClearCookies action that ClearCache uses, but with the
                // serialized cookie as its data instead of an empty string.
                command = new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.None, BrowserActionType.ClearCookies,
                    Encoding.UTF8.GetString(dataStream.ToArray()), null);
            }
            Browser.ExecuteCommand(command);
        }

        internal override void ClearCache(BrowserCacheType type)
        {
            // A cache type matched by no case keeps default(BrowserActionType); a command is sent
            // only when the action type differs from None.
            var actionType = default(BrowserActionType);
            switch (type)
            {
                case BrowserCacheType.Cookies:
                    actionType = BrowserActionType.ClearCookies;
                    break;
                case BrowserCacheType.History:
                    actionType = BrowserActionType.ClearHistory;
                    break;
                case BrowserCacheType.TempFilesCache:
                    actionType = BrowserActionType.ClearFilesCache;
                    break;
            }

            if (actionType != BrowserActionType.None)
            {
                var command = new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.None, actionType, string.Empty, null);
                Browser.ExecuteCommand(command);
            }
        }

        internal override bool HasMultiTabsOpened(Window window)
        {
            // True only when the window id is known (not -1) and more than one browser of the same
            // type shares it; the count includes this browser, so two Chrome browsers with
            // WindowId 5 give 2 and return true.
            if (Browser.WindowId != -1 &&
                Browser.Manager.Browsers.Count(b => b.BrowserType == Browser.BrowserType &&
                                                    b.WindowId == Browser.WindowId) > 1)
            {
                return true;
            }
            return false;
        }

        internal override string GetTagIndexFromClientRectangle(int x, int y, int width, int height, Point offset)
        {
            var command = BrowserCommandFactory.Create(null, BrowserCommandType.Action);
            command.ActionType = BrowserActionType.TagIndexFromClientRectangle;
            // Sends "x,y,width,height,offsetX,offsetY"; a rectangle at 10,20 sized 100 by 50 with
            // a zero offset becomes "10,20,100,50,0,0".
            command.Data = string.Join(",", x, y, width, height, offset.X, offset.Y);
            return Browser.ExecuteCommand(command, false, false).Response;
        }

        internal override string GetViewPortAndScrollSize()
        {
            var command = BrowserCommandFactory.Create(null, BrowserCommandType.Action);
            command.ActionType = BrowserActionType.ViewPortAndScrollSize;
            return Browser.ExecuteCommand(command, false, false).Response;
        }

        internal override string ScrollToDocumentCoordinates(int x, int y)
        {
            var command = BrowserCommandFactory.Create(null, BrowserCommandType.Action);
            command.ActionType = BrowserActionType.ScrollToDocumentCoordinates;
            // Coordinates travel as "x,y" and the browser's reply is returned unparsed.
            command.Data = string.Join(",", x, y);
            return Browser.ExecuteCommand(command, false, false).Response;
        }

        internal override string GetScrollPosition()
        {
            var command = BrowserCommandFactory.Create(null, BrowserCommandType.Information);
            command.InformationType = BrowserInformationType.GetScrollPosition;
            return Browser.ExecuteCommand(command, false, false).Response;
        }

        protected static void LaunchCDPManagedBrowser(string startUrl, BrowserType browserType, bool windowVisible,
            string pathToBrowserExecutable)
        {
            // Only headless types honour windowVisible; every other type is forced visible, so
            // Headless below is false for them.
            if(!browserType.IsHeadless())
            {
                windowVisible = true;
            }
            var mode = WebExtensionMode.Execution;
            var timeout = 15000;
            var webComponents = 1;
            foreach (var pair in startUrl.Split('&').Skip(1))
            {
                var kvp = pair.Split('=');
                var key = kvp[0];
                var value = kvp[1];
                if (key == "mode" && !Enum.TryParse(value, out mode))
                {
                    mode = WebExtensionMode.Execution;
                } else if (key == "loadingtimeout" && !int.TryParse(value, out timeout))
                {
                    timeout = 15000;
                } else if (key == "webComponents" && !int.TryParse(value, out webComponents))
                {
                    webComponents = 1;
                }
            }

            // Recorder scripts load only in Recording mode, and web components are enabled only
            // when the parameter is exactly 1, so webComponents=2 disables them.
            var launchOptions = new LauncherOptions
            {
                BrowserType = (int)browserType,
                ClientReadyTimeout = timeout,
                WebComponentsEnabled = webComponents == 1,
                LoadRecorderScripts = mode == WebExtensionMode.Recording,
                ExecutablePath = pathToBrowserExecutable,
                Headless = !windowVisible
            };

            // The assembled options go to the HostsProxy singleton, which performs the actual
            // launch.
            HostsProxy.Instance.LaunchBrowser(launchOptions);
        }
    }
}
