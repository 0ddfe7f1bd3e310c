/*
 * Carries out Edge-specific browser actions. The browser is driven through a WebDriver server that
 * runs in its own process. Launching first finds the WebDriver executable from the registry and
 * then starts a session on the shared WebDriverCommandProcessor. On build 14393 and later the
 * executable comes from a file path value; on earlier builds it comes from key names that must
 * match the Windows build. Geometry and tab checks walk the window tree and the UI Automation tree
 * by class name. Cookie, style and tab requests are wrapped in BrowserCommand objects and sent
 * through Browser.ExecuteCommand, which returns a response command.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Extensions;
using ArtOfTest.Common.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web;
using ArtOfTest.WebAii.Win32.AuthenticationDialogs;
using Core = ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.BrowserSpecialized.MicrosoftEdge
{
    using Newtonsoft.Json;
    using System.Windows.Automation;
    using System.Linq;
    using WebAii.Messaging.Process;
    using ObjectModel;

    /// <summary>
    /// Browser specialized methods for Micorosoft Edge.
    /// </summary>
    /// <remarks>
    /// This includes any functions that would differ from one 
    /// browser type to another, but whose end result would still be the same.
    /// </remarks>
    internal class EdgeActions : Core.Actions
    {
        /// <summary>
        /// GetWebDriverKeyValueNames compares each of these key names with the first registry key
        /// name, and each one is accepted on a single Windows build only.
        /// </summary>
        private const string WEB_DRIVER_VERSION_1 = "4DD742BA2F604CE4E897007E8C2C823F";
        private const string WEB_DRIVER_VERSION_2 = "9574F7A37947F2D4C91C025EC8C55281";
        private const string WEB_DRIVER_PATH_REG = "WebDriverFilePath";

        internal const string WEB_DRIVER_1_LINK = "https://www.microsoft.com/en-us/download/details.aspx?id=48212";
        internal const string WEB_DRIVER_2_LINK = "https://www.microsoft.com/en-us/download/details.aspx?id=49962";
        internal const string WEB_DRIVER_ALL_LINK = "https://developer.microsoft.com/en-us/microsoft-edge/tools/webdriver/";
        internal const string WEB_DRIVER_EXE = "MicrosoftWebDriver.exe";

        /// <summary>
        /// Thrown by LaunchNewBrowserInstance whenever no WebDriver executable can be found.
        /// </summary>
        private static readonly string NOT_INSTALLED_EXCEPTION = $"Microsoft WebDriver is not installed! You can download it from here: {WEB_DRIVER_ALL_LINK}.";

        #region constructor
        internal EdgeActions(ArtOfTest.WebAii.Core.Browser browser)
            : base(browser)
        {
        }
        #endregion

        /// <summary>
        /// These window class names are what FindContentWindow and HasMultiTabsOpened search for in
        /// the window tree.
        /// </summary>
        internal const string EDGE_DOCUMENT_WINDOW = "Internet Explorer_Server"; // Document is here
        internal const string EDGE_CONTENT_WINDOW = "ApplicationFrameInputSinkWindow"; // Content is here -> check for child Internet Explorer_Server
        internal const string EDGE_TAB_WINDOW = "TabWindowClass";
        internal const string EDGE_SPARTAN_TAB = "Spartan Tab XAML-To-Trident Input Routing Window";

        internal const string EDGE_CONTAINER_WINDOW_NAME = "Microsoft Edge";
        internal const string EDGE_CONTENT_ELEMENT = "LandmarkTarget";

        #region Internal members

        /// <summary>
        /// Launchs a new instance of the current active browser.
        /// </summary>
        /// <remarks>
        /// Different browsers will launch contexts differently.  This 
        /// function provides a uniform implementation for launching browsers.
        /// </remarks>
        /// <param name="windowStyle">The window style used when launching the browser.</param>
        /// <param name="manager">The manager that is launching the instance of the browser.</param>
        internal static void LaunchNewBrowserInstance(ProcessWindowStyle windowStyle, ArtOfTest.WebAii.Core.Manager manager)
        {
            string webDriverExe = null;
            string[] keys = null;

            // Build 14393 and later read the executable path from its own registry value. Earlier
            // builds find the server path through the first accepted key name.
            if (RegistryConstants.WindowsBuildVersion >= 14393)
            {
                webDriverExe = GetWebDriverExePath();
            }
            else
            {
                keys = GetWebDriverKeyValueNames();
                // Null also comes back when the first key name does not fit the current build.
                if (keys == null || keys.Length < 1)
                {
                    throw new WebDriverException(NOT_INSTALLED_EXCEPTION);
                }
                webDriverExe = RegistryConstants.GetWebDriverServerPath64(keys[0]);
            }

            // GetWebDriverExePath returns null for a blank registry value, so this check covers
            // both a missing value and an empty one.
            if (webDriverExe == null)
            {
                throw new WebDriverException(NOT_INSTALLED_EXCEPTION);
            }

            WebDriverCommandProcessor.Instance.StartSession(webDriverExe, manager);
        }

        internal static void SetWebDriverExePath(string path)
        {
            RegistryConstants.SetWebDriverExePath(path);
        }

        /// <summary>
        /// Checks whether the webdriver required was installed on the machine.
        /// </summary>
        /// <returns>True if installed, else returns false</returns>
        internal static bool CheckIsWebDriverInstalled()
        {
            // From build 14393 the check uses the file path registry value, as the launcher does;
            // older builds look at the key name list.
            if (RegistryConstants.WindowsBuildVersion >= 14393)
            {
                return GetWebDriverExePath() != null;
            }

            string[] keys = GetWebDriverKeyValueNames();
            if (keys == null || keys.Length == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the first key name is checked. If it is the version-1 name on any build except
        /// 10240, or the version-2 name on any build except 10586, null is returned. Any other
        /// first name is passed through with the whole array.
        /// </summary>
        private static string[] GetWebDriverKeyValueNames()
        {
            string[] keys = null;

            keys = RegistryConstants.GetWebDriverKeyValues64();

            if (keys != null && keys.Length > 0)
            {
                if (keys[0].Equals(WEB_DRIVER_VERSION_1))
                {
                    if (!RegistryConstants.WindowsBuildVersion.Equals(10240))
                    {
                        return null;
                    }
                }

                if (keys[0].Equals(WEB_DRIVER_VERSION_2))
                {
                    if (!RegistryConstants.WindowsBuildVersion.Equals(10586))
                    {
                        return null;
                    }
                }
            }

            return keys;
        }

        /// <summary>
        /// A blank or whitespace-only registry value is turned into null, so callers only need to
        /// test for null.
        /// </summary>
        internal static string GetWebDriverExePath()
        {
            string webDriverPath = RegistryConstants.GetWebDriverExePath();
            if (string.IsNullOrWhiteSpace(webDriverPath))
            {
                return null;
            }

            return webDriverPath;
        }

        internal static bool IsWindows10OrLater
        {
            get
            {
                // Both conditions must hold: an NT platform and a registry major version of 10 or
                // higher.
                return (Environment.OSVersion.Platform == PlatformID.Win32NT
                        && RegistryConstants.WindowsMajorVersion >= 10);
            }
        }

        internal override Window FindContentWindow()
        {
            return WindowManager.FindWindowRecursively(Browser.Window.Handle, EDGE_CONTENT_WINDOW, 250);
        }

        /// <summary>
        /// On builds after 14393, or when the build is unknown (-1), uses the bounds of the last
        /// LandmarkTarget group under the inner "Microsoft Edge" window, with each coordinate cut
        /// to an integer. Otherwise, or when no such group exists, the content window rectangle is
        /// moved down by the height of the first Edit child plus 12; its size stays the same. For
        /// example, an edit box 30 high moves it down by 42.
        /// </summary>
        internal override RectangleF GetContentRectangleF()
        {
            try
            {
                // Microsoft Edge is a container driven by another container inside { object name="Microsoft Edge" }
                var container = AutomationElement.FromHandle(Browser.Window.Handle).GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Window && ch.Current.Name == EDGE_CONTAINER_WINDOW_NAME);
                AutomationElement child;
                Rectangle contentRectangle;

                if (RegistryConstants.WindowsBuildVersion > 14393 || RegistryConstants.WindowsBuildVersion == -1)
                {
                    child = container.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Group && ch.Current.ClassName == EDGE_CONTENT_ELEMENT);

                    if (child != null)
                    {
                        var current = child.Current;
                        var rect = current.BoundingRectangle;
                        return new RectangleF((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
                    }
                }
                
                child = container.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Edit);
                contentRectangle = FindContentWindow().Rectangle;
                contentRectangle.Offset(0, (int)child.Current.BoundingRectangle.Height + 12);
                return contentRectangle;
            }
            catch (Exception ex)
            {
                // After any exception the method falls back to the plain content window rectangle.
                // If no content window is found either, it returns RectangleF.Empty.
                TraceInfo.Error.ReportException(ex, "Error getting Microsoft Edge content rectangle. Defaulting to the content window rectangle.");
                return FindContentWindow()?.Rectangle ?? RectangleF.Empty;
            }
        }

        internal override object GetNativeInstance()
        {
            return null;
        }
        #endregion

        #region Cookie Helpers

        /// <summary>
        /// Sends an info request for the cookies of the absolute URI. When T is CookieCollection,
        /// the response Data is read as a JSON list of cookies and copied into a new collection.
        /// For any other T, the raw Response is converted with Convert.ChangeType, so T must be a
        /// type the response can convert to, such as string.
        /// </summary>
        internal override T GetCookies<T>(Uri uri)
        {
            BrowserCommand command = new BrowserCommand(BrowserCommandType.Info, BrowserInformationType.Cookies,
                BrowserActionType.None, uri.AbsoluteUri, null);

            BrowserCommand response = Browser.ExecuteCommand(command, false, false);

            object toReturn;
            if (typeof(T) == typeof(CookieCollection))
            {
                CookieCollection collection = new CookieCollection();
                List<Cookie> cookies = JsonConvert.DeserializeObject<List<Cookie>>(response.Data);
                foreach (var cookie in cookies)
                {
                    collection.Add(cookie);
                }
                toReturn = collection;
            }
            else
            {
                toReturn = response.Response;
            }
            return (T)Convert.ChangeType(toReturn, typeof(T));
        }

        /// <summary>
        /// Serializes the cookie as a CookieWrapper in UTF-8 JSON and sends it as the command data.
        /// bool.Parse throws FormatException when the response is not "True" or "False".
        /// </summary>
        internal override bool SetCookie(Cookie cookie)
        {
            BrowserCommand command = new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.None, BrowserActionType.SetCookie, string.Empty, null);
            CookieWrapper wrapper = new CookieWrapper(cookie);

            string url = cookie.Domain;
            if (!cookie.Domain.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
                url = "http://" + cookie.Domain;
            }

            // A cookie with no expiry (DateTime.MinValue) is given the epoch value of
            // DateTime.MaxValue as its expiration date.
            if (cookie.Expires == DateTime.MinValue)
            {
                wrapper.ExpirationDate = (long)Utils.DateTimeToEpoch(DateTime.MaxValue);
            }

            wrapper.Url = url;

            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(CookieWrapper));
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.WriteObject(ms, wrapper);
                command.Data = System.Text.Encoding.UTF8.GetString(ms.ToArray());
            }

            return bool.Parse(Browser.ExecuteCommand(command).Response);
        }

        internal override void DeleteCookie(string domain)
        {
            // The target is the prefix and the domain run together; for example example.com gives
            // allCookiesexample.com.
            string id = string.Format("allCookies{0}", domain);
            BrowserCommand command = new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.None,
                        BrowserActionType.DeleteCookie, id, null);
            Browser.ExecuteCommand(command);
        }

        internal override void DeleteCookie(Cookie cookie)
        {
            // The name is URL-decoded before the prefix is added; for example a%20b gives the
            // target "singleCookiea b".
            var urlDecodedCookieName = HttpUtility.UrlDecode(cookie.Name);
            string id = string.Format("singleCookie{0}", urlDecodedCookieName);
            BrowserCommand command = new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.None,
                        BrowserActionType.DeleteCookie, id, null);

            Browser.ExecuteCommand(command);
        }

        /// <summary>
        /// Only the Cookies type does anything. It sends a cookie delete with an empty target, and
        /// any other cache type is ignored.
        /// </summary>
        internal override void ClearCache(BrowserCacheType type)
        {
            switch (type)
            {
                case BrowserCacheType.Cookies:
                    BrowserCommand command = new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.None,
                        BrowserActionType.DeleteCookie, string.Empty, null);

                    Browser.ExecuteCommand(command);
                    break;
            }
        }
        #endregion

        public override string GetComputedStyle(Element targetElement, string style)
        {
            // Annotates the element, then asks for the style value of the element named by its tag
            // name and tag index. The raw response string is returned.
            AnnotateElement(targetElement, "GetComputedStyle", style, true);
            BrowserCommand command = new BrowserCommand(BrowserCommandType.Info, BrowserInformationType.CssStyle,
                BrowserActionType.None, style, new ElementIdMessage(targetElement.TagName, targetElement.TagNameIndex));
            var res = Browser.ExecuteCommand(command, false, false).Response;
            return res;
        }

        internal override void SwitchTab(string popupOpen)
        {
            BrowserCommand command = new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.None, BrowserActionType.SwitchTab, popupOpen, null);
            Browser.ExecuteCommand(command, false, false);
        }

        /// <summary>
        /// Returns false when fewer than two tracked browsers of this type share this browser's
        /// window handle. On builds after 14393, it searches from the desktop root and counts tab
        /// windows that have no parent window; more than one means several tabs. On earlier builds,
        /// it counts tab windows under the given window. Any exception is logged, and the result is
        /// false.
        /// </summary>
        internal override bool HasMultiTabsOpened(Window window)
        {
            try
            {
                if (Browser.Manager.Browsers.Count(b => b.BrowserType == Browser.BrowserType && b.Hwnd == Browser.Hwnd) < 2)
                    return false;

                if (RegistryConstants.WindowsBuildVersion > 14393)
                {
                    var tabWindows = WindowManager.FindWindowsRecursively(IntPtr.Zero, new List<string> { EDGE_TAB_WINDOW }, 250, 1);
                    return tabWindows.Count(ch => ch.ParentWindow == null) > 1;
                }

                var openedTabs = WindowManager.FindWindowsRecursively(window.Handle, new List<string> { EDGE_TAB_WINDOW }, 250, 1).Count;
                return openedTabs > 1;
            }
            catch (Exception ex)
            {
                TraceInfo.Execution.ReportException(ex);
            }

            return false;
        }
    }
}
