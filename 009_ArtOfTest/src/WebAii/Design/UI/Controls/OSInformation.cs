using System;
using ArtOfTest.WebAii.Core;
using Microsoft.Win32;

namespace ArtOfTest.WebAii.Design.UI.Controls
{
    /// <summary>
    /// What the operating system tells the browser selection: the browser the user chose as the system's default web
    /// browser (the program of the http links in the user's shell associations).
    /// </summary>
    internal static class OSInformation
    {
        private const string HttpUserChoiceKey = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice";

        /// <summary>
        /// NotSet when no default browser is set or it is none of the framework's browsers.
        /// </summary>
        internal static BrowserType UserDefaultBrowser
        {
            get
            {
                string progId = null;
                try
                {
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(HttpUserChoiceKey))
                    {
                        progId = key?.GetValue("ProgId") as string;
                    }
                }
                catch (Exception)
                {
                }

                if (string.IsNullOrEmpty(progId)) return BrowserType.NotSet;
                if (progId.StartsWith("IE.", StringComparison.OrdinalIgnoreCase)) return BrowserType.InternetExplorer;
                if (progId.StartsWith("Firefox", StringComparison.OrdinalIgnoreCase)) return BrowserType.FireFox;
                if (progId.StartsWith("ChromeHTML", StringComparison.OrdinalIgnoreCase)) return BrowserType.Chrome;
                if (progId.StartsWith("MSEdgeHTM", StringComparison.OrdinalIgnoreCase)) return BrowserType.EdgeChromium;
                // the legacy Edge is a store application
                if (progId.StartsWith("AppX", StringComparison.OrdinalIgnoreCase)) return BrowserType.MicrosoftEdge;
                if (progId.StartsWith("Safari", StringComparison.OrdinalIgnoreCase)) return BrowserType.Safari;
                return BrowserType.NotSet;
            }
        }
    }
}
