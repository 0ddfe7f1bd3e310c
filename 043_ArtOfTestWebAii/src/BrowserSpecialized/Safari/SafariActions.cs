/*
 * Drives Safari for browser automation by launching it, finding its content window and turning
 * cookie and computed-style requests into BrowserCommand messages that the associated Browser
 * executes. A launch reads the installed Safari version and executable path, makes sure the
 * automation extension is installed, registers the Manager with the ExecutionMediator and then
 * starts Safari on the mediator's start URL. The outer launch method waits one second after that
 * and retries once if no Safari process is running. Registry version strings are mapped to release
 * versions by a fixed table, with fallbacks for unlisted values. Several overrides return empty
 * results or throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace ArtOfTest.WebAii.BrowserSpecialized.Safari
{
    public class SafariActions : Actions
    {
        internal SafariActions(Browser associatedBrowser)
            : base(associatedBrowser)
        {
        }

        /// <summary>
        /// Picks the web view's window class by the browser's reported version. For example,
        /// "5.0.3" is below 5.1 and searches for WebViewWindowClass, while "5.1.7" searches for
        /// WebKit2WebViewWindowClass under the browser's main window.
        /// </summary>
        internal override ArtOfTest.Common.Win32.Window FindContentWindow()
        {
            if (new Version(Browser.Version) < new Version(5, 1))
            {
                return WindowManager.FindWindowRecursively(Browser.Window.Handle, "WebViewWindowClass", 0);
            }

            return WindowManager.FindWindowRecursively(Browser.Window.Handle, "WebKit2WebViewWindowClass", 0);
        }

        internal static object LaunchNewBrowserInstance(
            int timeout, string remotedUrl, ProcessWindowStyle windowStyle, Manager manager)
        {
            object browser = LaunchNewBrowserInstanceInt(timeout, remotedUrl, windowStyle, manager);
            // The one-second pause gives the started process time to appear before the
            // process-name check below.
            Thread.Sleep(1000);

            // If no process named Safari exists, the launch is repeated once. The second attempt's
            // result is returned without checking the process list again.
            if (System.Diagnostics.Process.GetProcessesByName("Safari").Length == 0)
            {
                TraceInfo.Error.WriteLine("Failed to launch Safari; trying again");
                return LaunchNewBrowserInstanceInt(timeout, remotedUrl, windowStyle, manager);
            }

            return browser;
        }

        internal static Version GetInstalledSafariVersion()
        {
            if (string.IsNullOrEmpty(RegistryConstants.SafariVersion))
            {
                return null;
            }

            try
            {
                Version rawVersion = new Version(RegistryConstants.SafariVersion);
                if (rawVersion == new Version(5, 33, 16))
                {
                    return new Version(5, 0);
                }

                if (rawVersion == new Version(5, 33, 17, 8))
                {
                    return new Version(5, 0, 1);
                }

                if (rawVersion == new Version(5, 33, 18, 5))
                {
                    return new Version(5, 0, 2);
                }

                if (rawVersion == new Version(5, 33, 19, 4))
                {
                    return new Version(5, 0, 3);
                }

                if (rawVersion == new Version(5, 33, 20, 27))
                {
                    return new Version(5, 0, 4);
                }

                if (rawVersion == new Version(5, 33, 21, 1))
                {
                    return new Version(5, 0, 5);
                }

                if (rawVersion == new Version(5, 34, 42, 0))
                {
                    return new Version(5, 0, 99, 99);
                }

                if (rawVersion == new Version(5, 34, 50, 0))
                {
                    return new Version(5, 1, 0);
                }

                if (rawVersion == new Version(5, 34, 51, 22))
                {
                    return new Version(5, 1, 1);
                }

                if (rawVersion == new Version(5, 34, 52, 7))
                {
                    return new Version(5, 1, 2);
                }

                if (rawVersion == new Version(5, 34, 54, 16))
                {
                    return new Version(5, 1, 4);
                }

                if (rawVersion == new Version(5, 34, 55, 3))
                {
                    return new Version(5, 1, 5);
                }

                if (rawVersion >= new Version(5, 34, 57, 2))
                {
                    return new Version(5, 1, 7);
                }

                TraceInfo.Framework.WriteLine(String.Format("Unknown Safari version {0} detected", rawVersion));
                if (rawVersion > new Version(5, 34, 51, 22))
                {
                    return new Version(5, 1, 0);
                }
                if (rawVersion > new Version(5, 33, 17, 8))
                {
                    return new Version(5, 0, 1);
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        static readonly Version s_currentExtensionVersion = new Version(2013, 1, 716, 0);

        private static object LaunchNewBrowserInstanceInt(
            int timeout, string remotedUrl, ProcessWindowStyle windowStyle, Manager manager)
        {
            SafariExecutableData execData = SafariInstallation.GetExecutableData();
            // The version string is required before parsing. If it is present but malformed, the
            // Version constructor throws here rather than returning.
            if (string.IsNullOrEmpty(execData.Version))
            {
                throw new FileNotFoundException("Safari executable path not found in registry");
            }

            Version safariVersion = new Version(execData.Version);
            // Versions below 5.33 skip the launch and throw NotSupportedException in the else
            // branch.
            if (safariVersion >= new Version("5.33"))
            {
                if (execData.Path == null)
                {
                    throw new FileNotFoundException("Safari executable path not found in registry");
                }

                string displayName = "Telerik Test Studio Automation Extension";
                string extensionPath = Path.Combine(
                    ArtOfTest.Common.RegistryConstants.FrameworkInstallPath,
                    "Browser Extensions",
                    "Safari",
                    "WebUI.safariextz");
                // The extension is installed from the framework install folder before Safari
                // starts.
                SafariInstallation.EnsureExtensionIsInstalled(displayName, extensionPath);

                // The manager is registered for BrowserType.Safari before StartUrl is read, so the
                // URL handed to Safari is the one the mediator exposes after this registration.
                Messaging.Process.ExecutionMediator.Instance.RegisterManager(manager, BrowserType.Safari);
                string finalUrl = Messaging.Process.ExecutionMediator.Instance.StartUrl;
                string args = string.Format("{0}", finalUrl);

                ProcessStartInfo psi = new ProcessStartInfo(execData.Path, args);
                psi.Verb = "open";
                psi.WindowStyle = ProcessWindowStyle.Normal;

                System.Diagnostics.Process.Start(psi);
            }
            else
            {
                throw new NotSupportedException("Safari version 5.0.1 or later is required for automation to function");
            }

            return null;
        }

        /// <summary>
        /// Opens Safari on about:blank straight from the registry executable path. It skips the
        /// extension check and mediator registration that LaunchNewBrowserInstanceInt performs.
        /// </summary>
        internal static void LaunchNewBrowserInstanceNoConnect()
        {
            if (string.IsNullOrWhiteSpace(ArtOfTest.Common.RegistryConstants.SafariBrowserExe))
            {
                throw new FileNotFoundException("Safari executable path not found in registry");
            }

            ProcessStartInfo psi = new ProcessStartInfo(ArtOfTest.Common.RegistryConstants.SafariBrowserExe, "about:blank");
            psi.Verb = "open";
            psi.WindowStyle = ProcessWindowStyle.Normal;
            System.Diagnostics.Process.Start(psi);
        }

        internal override object GetNativeInstance()
        {
            return null;
        }

        #region Internal Methods

        /// <summary>
        /// Sends a cookie information request carrying the URI text and converts the response with
        /// Convert.ChangeType, so T must be a type the response can be converted to. A null uri
        /// throws before any command is sent.
        /// </summary>
        internal override T GetCookies<T>(Uri uri)
        {
            BrowserCommand cmd = new BrowserCommand(
                BrowserCommandType.Information, BrowserInformationType.Cookies, BrowserActionType.Default, uri.ToString(), null);

            return (T)Convert.ChangeType(Browser.ExecuteCommand(cmd).Response, typeof(T));
        }

        internal override bool SetCookie(string domain, string name, string data)
        {
            // The payload is domain and data joined by the "--@@--" separator. For example, domain
            // "a.com" and data "x=1" give "a.com--@@--x=1".
            string response = domain + "--@@--" + data;
            BrowserCommand cmd = new BrowserCommand(
                BrowserCommandType.Property, BrowserInformationType.None, BrowserActionType.SetCookie, response, null);

            // The response must read as a boolean; any other text makes bool.Parse throw
            // FormatException.
            return bool.Parse(Browser.ExecuteCommand(cmd).Response);
        }

        internal override void DeleteCookie(string domain)
        {
            throw new NotSupportedException("Deleting cookies is not yet supported for Safari");
        }

        internal override void DeleteCookie(Cookie cookie)
        {
            throw new NotSupportedException("Deleting cookies is not yet supported for Safari");
        }

        internal override void ClearCache(BrowserCacheType type)
        {
            throw new NotSupportedException("Clearing the browser cache is not yet supported for Safari");
        }

        #endregion

        /// <summary>
        /// Frames get no extra padding correction, whatever their index.
        /// </summary>
        internal override System.Drawing.Point GetFramePaddingOffset(int frameTagIndex)
        {
            return System.Drawing.Point.Empty;
        }

        internal override IEnumerable<string> QuerySelectAll(string selector)
        {
            return null;
        }

        internal override string QuerySelect(string selector)
        {
            return string.Empty;
        }

        /// <summary>
        /// The element is identified by its tag name and its index among elements with that tag,
        /// and the style name travels as the command's data. The response text is returned as is.
        /// </summary>
        public override string GetComputedStyle(ArtOfTest.WebAii.ObjectModel.Element targetElement, string style)
        {
            BrowserCommand cmd = new BrowserCommand(
                BrowserCommandType.Information,
                BrowserInformationType.ComputedStyle,
                BrowserActionType.Default,
                style,
                new ElementIdMessage(targetElement.TagName, targetElement.TagNameIndex));

            return Browser.ExecuteCommand(cmd, false, false).Response;
        }
    }
}
