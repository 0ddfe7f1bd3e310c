/*
 * Gathers facts about the local computer (its name, OS name, current user, and which browsers are
 * installed and configured) and packs them into a Machine or into a text summary. MachineInstance
 * and Browsers both call GetBrowsersInformation afresh on each access, so every read probes the
 * installed browsers again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Core;
using Telerik.TestStudio.Core.Win32;
using BrowserType = Telerik.TestStudio.Shared.Communication.Enums.BrowserType;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.Execution.Scheduling
{
    public class MachineInfoResolver
    {
        public static Machine MachineInstance
        {
            get
            {
                // Returns a new object on each read; only name, OS, browsers and user are filled,
                // and Id, Status, ServiceUri and DBState keep their defaults.
                return new Machine()
                {
                    NetworkName = MachineName,
                    OperatingSystem = MachineOS,
                    InstalledBrowsers = BrowserInformation.FromTransport(GetBrowsersInformation()),
                    UserName = Environment.UserName
                };
            }
        }

        /// <summary>
        /// Checks six browser kinds in a fixed order and adds one entry for each installed kind, so
        /// the array has between zero and six entries in that order.
        /// </summary>
        public static BrowserInformationTransport[] GetBrowsersInformation()
        {
            var browsersInformation = new List<BrowserInformationTransport>();

            if (InstalledBrowsers.IsIEInstalled)
            {
                var info = new BrowserInformationTransport();
                info.Type = BrowserType.InternetExplorer;
                info.Version = InstalledBrowsers.IEVersion;
                // The transport type and the type passed to the configuration check come from two
                // different BrowserType enums whose member names differ, so each block maps one to
                // the other by hand; IsConfigured is true only for an OK status.
                info.IsConfigured = BrowserConfigurationUtils.GetBrowserConfigurationStatus(ArtOfTest.WebAii.Core.BrowserType.InternetExplorer) == BrowserConfigurationStatus.OK;
                browsersInformation.Add(info);
            }

            if (InstalledBrowsers.IsFireFoxInstalled)
            {
                var info = new BrowserInformationTransport();
                info.Type = BrowserType.Firefox;
                info.Version = InstalledBrowsers.FireFoxVersion;
                info.IsConfigured = BrowserConfigurationUtils.GetBrowserConfigurationStatus(ArtOfTest.WebAii.Core.BrowserType.FireFox) == BrowserConfigurationStatus.OK;
                browsersInformation.Add(info);
            }

            if (InstalledBrowsers.IsSafariInstalled)
            {
                var info = new BrowserInformationTransport();
                info.Type = BrowserType.Safari;
                info.Version = InstalledBrowsers.SafariVersion;
                info.IsConfigured = BrowserConfigurationUtils.GetBrowserConfigurationStatus(ArtOfTest.WebAii.Core.BrowserType.Safari) == BrowserConfigurationStatus.OK;
                browsersInformation.Add(info);
            }

            if (InstalledBrowsers.IsChromeInstalled)
            {
                var info = new BrowserInformationTransport();
                info.Type = BrowserType.GoogleChrome;
                info.Version = InstalledBrowsers.ChromeVersion;
                info.IsConfigured = BrowserConfigurationUtils.GetBrowserConfigurationStatus(ArtOfTest.WebAii.Core.BrowserType.Chrome) == BrowserConfigurationStatus.OK;
                browsersInformation.Add(info);
            }

            if (InstalledBrowsers.IsEdgeChromiumInstalled)
            {
                var info = new BrowserInformationTransport();
                info.Type = BrowserType.EdgeChromium;
                info.Version = InstalledBrowsers.EdgeChromiumVersion;
                info.IsConfigured = BrowserConfigurationUtils.GetBrowserConfigurationStatus(ArtOfTest.WebAii.Core.BrowserType.EdgeChromium) == BrowserConfigurationStatus.OK;
                browsersInformation.Add(info);
            }

            if (InstalledBrowsers.IsEdgeInstalled)
            {
                var info = new BrowserInformationTransport();
                info.Type = BrowserType.Edge;
                info.Version = InstalledBrowsers.EdgeVersion;
                info.IsConfigured = BrowserConfigurationUtils.GetBrowserConfigurationStatus(ArtOfTest.WebAii.Core.BrowserType.MicrosoftEdge) == BrowserConfigurationStatus.OK;
                browsersInformation.Add(info);
            }

            return browsersInformation.ToArray();
        }

        public static string MachineOS
        {
            get
            {
                return OSInformation.Name;
            }
        }

        public static string MachineName
        {
            get
            {
                // Environment.MachineName is the NetBIOS name of this computer.
                return Environment.MachineName;
            }
        }

        public static string Browsers
        {
            get
            {
                var browsers = string.Empty;
                var browsersInformation = GetBrowsersInformation();
                foreach (var info in browsersInformation)
                {
                    // Each type name is followed by "; ", so two detected browsers A and B give
                    // "A; B; " with a trailing separator, and no browsers give an empty string.
                    browsers += info.Type + "; ";
                }
                return browsers;
            }
        }
    }
}
