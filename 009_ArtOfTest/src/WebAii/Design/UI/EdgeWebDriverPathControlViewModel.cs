/*
 * Backs the settings control for the Edge WebDriver executable, showing whether a separate driver
 * is needed and installed. The path is read lazily from RegistryConstants and checked against the
 * file system, with the result cached per path string. It is written back only when valid.
 * Installation status and the Windows build are re-read from RegistryConstants on every access, so
 * the recheck command only needs to raise a notification. Commands are created on first access and
 * reused afterwards.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.BrowserSpecialized.MicrosoftEdge;
using Microsoft.Win32;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestingFramework;
using System.IO;
using ArtOfTest.WebAii.Design.Execution;
using System.Diagnostics;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI
{
    public class EdgeWebDriverPathControlViewModel : ViewModelBase
    {
        /// <summary>
        /// Null means not yet loaded, which sends the getter to the registry.
        /// </summary>
        private string webDriverExePath;
        /// <summary>
        /// Pairs the last checked path with its result, so File.Exists runs only when the path
        /// string changes; null before the first check.
        /// </summary>
        private System.Tuple<string, bool> validatedPath = null;
        private bool isValidWebDriverPathTextBlock;

        public string WebDriverExePath
        {
            get
            {
                // If the stored setting is itself null, the field stays null and every read
                // repeats the registry lookup.
                if (webDriverExePath == null)
                {
                    // The stored setting, as the legacy Edge actions (not in the framework's build) read it
                    webDriverExePath = RegistryConstants.GetWebDriverExePath();
                }

                return webDriverExePath;
            }

            set
            {
                if (webDriverExePath != value)
                {
                    webDriverExePath = value;
                    // Both notifications are raised before saving; IsWebDriverPathValid sees a
                    // path that differs from its cached one and re-checks it.
                    OnPropertyChanged(() => WebDriverExePath);
                    OnPropertyChanged(() => IsWebDriverPathValid);
                    // Only a valid path is saved, so an invalid entry is shown here but a new
                    // instance reads back the previously stored path.
                    if (IsWebDriverPathValid)
                    {
                        RegistryConstants.SetWebDriverExePath(webDriverExePath);
                    }
                }
            }
        }

        public bool IsValidWebDriverPathTextBlock
        {
            get
            {
                return isValidWebDriverPathTextBlock;
            }
            set
            {
                if (isValidWebDriverPathTextBlock != value)
                {
                    isValidWebDriverPathTextBlock = value;
                    OnPropertyChanged(() => IsValidWebDriverPathTextBlock);
                }
            }
        }

        public bool IsWebDriverRequired
        {
            get
            {
                // A separate WebDriver is only asked for on Windows 10 or later when Chromium Edge
                // is not installed.
                // (the legacy Edge actions' Windows 10 test, as InstalledBrowsers makes it)
                return !InstalledBrowsers.IsEdgeChromiumInstalled && InstalledBrowsers.IsWindows10OrLater;
            }
        }

        public bool IsWebDriverInstalled
        {
            get
            {
                // The WebDriver's installer keys (the legacy Edge actions, not in the framework's build, also tie the keys of
                // the first two WebDriver versions to their Windows builds)
                string[] keys = RegistryConstants.GetWebDriverKeyValues64();
                // Reads the registry on every access; a null key list and an empty one both mean
                // not installed.
                return keys != null && keys.Length > 0;
            }
        }

        public bool IsWindows10AnniversaryUpdateOrNewer
        {
            get
            {
                return RegistryConstants.WindowsBuildVersion >= 14393; // Released with Anniversary Update - 1607
            }
        }

        public string WebDriverInstallLink
        {
            get
            {
                // Only the two exact builds matched here get a build-specific page; every other
                // build, older or newer, gets the default page.
                switch (RegistryConstants.WindowsBuildVersion)
                {
                    case 10240:
                        return "https://www.microsoft.com/en-us/download/details.aspx?id=48212"; // Released in the initial Windows 10 build
                    case 10586:
                        return "https://www.microsoft.com/en-us/download/details.aspx?id=49962";
                    default:
                        return "https://developer.microsoft.com/en-us/microsoft-edge/tools/webdriver/";
                }
            }
        }

        public bool IsWebDriverPathValid
        {
            get
            {
                // Re-checks when nothing is cached or the field changed since the last check. It
                // reads the field, not the property, so a path never loaded through
                // WebDriverExePath counts as null and is invalid.
                if (validatedPath == null || validatedPath.Item1 != webDriverExePath)
                {
                    // All three must hold: a non-empty path, an existing file, and a file name
                    // exactly equal to MicrosoftWebDriver.exe under ordinal, case-sensitive
                    // comparison, so an existing microsoftwebdriver.exe fails.
                    var isNewPathValid = !string.IsNullOrEmpty(webDriverExePath) && File.Exists(webDriverExePath)
                    && Path.GetFileName(webDriverExePath).Equals("MicrosoftWebDriver.exe");
                    validatedPath = new System.Tuple<string, bool>(webDriverExePath, isNewPathValid);
                }

                return validatedPath.Item2;
            }
        }

        CommandHandler recheckWebDriverInstallationStatusCommand;
        public CommandHandler RecheckWebDriverInstallationStatusCommand
        {
            get
            {
                return recheckWebDriverInstallationStatusCommand ??
                    (recheckWebDriverInstallationStatusCommand = new CommandHandler(param =>
                    {
                        // The parameter must be a boxed bool; true only raises a notification,
                        // which makes bound views re-read IsWebDriverInstalled and so the
                        // registry.
                        if ((bool)param)
                        {
                            OnPropertyChanged(() => IsWebDriverInstalled);
                        }
                    }));
            }
        }

        CommandHandler webDriverInstallLinkCommand;
        public CommandHandler WebDriverInstallLinkCommand
        {
            get
            {
                return webDriverInstallLinkCommand ??
                    (webDriverInstallLinkCommand = new CommandHandler(param =>
                    {
                        string link = (string)param;
                        try
                        {
                            // A failure to launch the link is shown in an error dialog rather than
                            // escaping the command.
                            Process.Start(link);
                        }
                        catch (Exception ex)
                        {
                            MessageBoxes.ShowErrorDialog("Unable to start a browser to open: " + link + "! Error: " + ex.Message, MessageBoxButtons.OK);
                        }
                    }));
            }
        }

        CommandHandler setWebDriverExePath;
        public CommandHandler SetWebDriverExePath
        {
            get
            {
                return setWebDriverExePath ??
                    (setWebDriverExePath = new CommandHandler(param =>
                    {
                        Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
                        dialog.DefaultExt = ".exe";
                        dialog.Filter = "(.exe)|*.exe";
                        if (dialog.ShowDialog() == true)
                        {
                            // Assigning through the property runs validation and notification, and
                            // saves the path if it is valid.
                            WebDriverExePath = dialog.FileName;
                        }
                    }));
            }
        }
    }
}
