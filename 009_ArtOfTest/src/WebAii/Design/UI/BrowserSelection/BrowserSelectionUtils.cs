/*
 * Holds the design-time browser choice. GetPersistedOption reads the loaded project's saved
 * browser option from Orchestrator.Current and turns it into a BrowserType. GetRecorderImage and
 * GetExecutionImage use that value to pick toolbar images, each loaded once and cached in a static
 * field. GetUserSelectedBrowserType starts from the same persisted value and shows
 * BrowserSelectionView only when a choice is still needed. It may then configure the chosen
 * browser, save the choice through SetSelectedOption, close a finished guidance flow and record
 * tracking. GenerateBrowserSelectionOptions and ValidateSelectedBrowser build and check the list
 * of options the user can save.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using ArtOfTest.Common;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.UnitTesting;
using System.Windows.Controls.Primitives;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using ArtOfTest.WebAii.Design.UI.Controls;
using System.Windows.Media.Imaging;

namespace ArtOfTest.WebAii.Design.UI.BrowserSelection
{
    public static class BrowserSelectionUtils
    {
        /// <summary>
        /// Help-page links handed out by GetBrowserCalibrationDocumentationLink. ConfigureIeUrl is
        /// returned both for InternetExplorer and for any BrowserType that switch does not list.
        /// </summary>
        public const string ConfigureIeUrl = "https://docs.vendor.example/teststudio/general-information/configure-your-browser/internet-explorer";
        public const string ConfigureFirefoxUrl = "https://docs.vendor.example/teststudio/general-information/configure-your-browser/firefox";
        public const string ConfigureEdgeChromiumUrl = "https://docs.vendor.example/teststudio/general-information/configure-your-browser/edge-chromium";
        public const string ConfigureChromeUrl = "https://docs.vendor.example/teststudio/general-information/configure-your-browser/chrome";
        public const string ConfigureSafariUrl = "https://docs.vendor.example/teststudio/general-information/configure-your-browser/safari";
        public const string ConfigureEdgeUrl = "https://docs.vendor.example/teststudio/general-information/configure-your-browser/edge";
        public const string BrowsersCalibrationUrl = "https://docs.vendor.example/teststudio/features/project-settings/browsers";

        /// <summary>
        /// Lazy image caches: a null field only means its property has not been read yet. The first
        /// read fills the field, and it is never cleared afterwards.
        /// </summary>
        private static BitmapImage defaultRecorderImage;
        private static BitmapImage ieRecorderImage;
        private static BitmapImage ffRecorderImage;
        private static BitmapImage edgeChromiumRecorderImage;
        private static BitmapImage chromeRecorderImage;
        private static BitmapImage defaultExecutionImage;
        private static BitmapImage internetExplorerExecutionImage;
        private static BitmapImage firefoxExecutionImage;
        private static BitmapImage chromeExecutionImage;
        private static BitmapImage edgeChromiumExecutionImage;
        private static BitmapImage safariExecutionImage;

        public static BitmapImage ChromeRecorderImage
        {
            get
            {
                // The first get builds the image from a relative component resource path and
                // stores it, so every later get returns the same BitmapImage instance; the other
                // image properties below follow the same pattern.
                if (chromeRecorderImage == null)
                {
                    chromeRecorderImage = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Resources/RecordChrome32.png", UriKind.RelativeOrAbsolute));
                }
                return chromeRecorderImage;
            }
        }


        public static BitmapImage FireFoxRecorderImage
        {
            get
            {
                if (ffRecorderImage == null)
                {
                    ffRecorderImage = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Resources/RecordFF32.png", UriKind.RelativeOrAbsolute));
                }
                return ffRecorderImage;
            }
        }

        public static BitmapImage InternetExplorerRecorderImage
        {
            get
            {
                if (ieRecorderImage == null)
                {
                    ieRecorderImage = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Resources/RecordIE32.png", UriKind.RelativeOrAbsolute));
                }
                return ieRecorderImage;
            }
        }


        public static BitmapImage EdgeChromiumRecorderImage
        {
            get
            {
                if (edgeChromiumRecorderImage == null)
                {
                    edgeChromiumRecorderImage = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Resources/RecordEC32.png", UriKind.RelativeOrAbsolute));
                }
                return edgeChromiumRecorderImage;
            }
        }


        /// <summary>
        /// Fallback used by GetRecorderImage for NotSet and for every BrowserType other than the
        /// four it lists.
        /// </summary>
        public static BitmapImage DefaultRecorderImage
        {
            get
            {
                if (defaultRecorderImage == null)
                {
                    defaultRecorderImage = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Resources/Record32.png", UriKind.RelativeOrAbsolute));
                }
                return defaultRecorderImage;
            }
        }

        /// <summary>
        /// Gets the recorder image the mirrors the browser persisted option.
        /// </summary>
        public static BitmapImage GetRecorderImage()
        {
            // Safari and the old Edge have no recorder image and fall through to the default
            // image, as does NotSet ("ask every time").
            switch (GetPersistedOption())
            {
                case BrowserType.InternetExplorer:
                    return InternetExplorerRecorderImage;
                case BrowserType.FireFox:
                    return FireFoxRecorderImage;
                case BrowserType.Chrome:
                    return ChromeRecorderImage;
                case BrowserType.EdgeChromium:
                    return EdgeChromiumRecorderImage;
                default:
                    return DefaultRecorderImage;
            }
        }
        /// <summary>
        /// Fallback used by GetExecutionImage for NotSet and for every BrowserType other than the
        /// four it lists.
        /// </summary>
        public static BitmapImage DefaultExecutionImage
        {
            get
            {
                if (defaultExecutionImage == null)
                {
                    defaultExecutionImage = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Resources/Run32.png", UriKind.RelativeOrAbsolute));
                }
                return defaultExecutionImage;
            }
        }

        public static BitmapImage InternetExplorerExecutionImage
        {
            get
            {
                if (internetExplorerExecutionImage == null)
                {
                    internetExplorerExecutionImage = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Resources/RunIE32.png", UriKind.RelativeOrAbsolute));
                }
                return internetExplorerExecutionImage;
            }
        }

        public static BitmapImage FireFoxExecutionImage
        {
            get
            {
                if (firefoxExecutionImage == null)
                {
                    firefoxExecutionImage = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Resources/RunFF32.png", UriKind.RelativeOrAbsolute));
                }
                return firefoxExecutionImage;
            }
        }


        public static BitmapImage EdgeChromiumExecutionImage
        {
            get
            {
                if (edgeChromiumExecutionImage == null)
                {
                    edgeChromiumExecutionImage = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Resources/RunEC32.png", UriKind.RelativeOrAbsolute));
                }
                return edgeChromiumExecutionImage;
            }
        }


        public static BitmapImage ChromeExecutionImage
        {
            get
            {
                if (chromeExecutionImage == null)
                {
                    chromeExecutionImage = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Resources/RunChrome32.png", UriKind.RelativeOrAbsolute));
                }
                return chromeExecutionImage;
            }
        }


        /// <summary>
        /// GetExecutionImage never returns this image, because its switch sends Safari to the
        /// default case.
        /// </summary>
        public static BitmapImage SafariExecutionImage
        {
            get
            {
                if (safariExecutionImage == null)
                {
                    safariExecutionImage = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Resources/RunSafari32.png", UriKind.RelativeOrAbsolute));
                }
                return safariExecutionImage;
            }
        }

        /// <summary>
        /// Gets the execution image the mirrors the browser persisted option.
        /// </summary>
        public static BitmapImage GetExecutionImage()
        {
            // Same mapping as GetRecorderImage. A persisted UserDefaultBrowser that resolves to
            // Safari or MicrosoftEdge arrives here as NotSet, so it also gets
            // DefaultExecutionImage.
            switch (GetPersistedOption())
            {
                case BrowserType.InternetExplorer:
                    return InternetExplorerExecutionImage;
                case BrowserType.FireFox:
                    return FireFoxExecutionImage;
                case BrowserType.Chrome:
                    return ChromeExecutionImage;
                case BrowserType.EdgeChromium:
                    return EdgeChromiumExecutionImage;
                default:
                    return DefaultExecutionImage;
            }
        }

        /// <summary>
        /// NotSet maps to the general browsers page; InternetExplorer and any value not listed
        /// share the IE setup link.
        /// </summary>
        public static string GetBrowserCalibrationDocumentationLink(BrowserType browserType)
        {
            switch (browserType)
            {
                case BrowserType.NotSet:
                    return BrowsersCalibrationUrl;
                case BrowserType.Chrome:
                    return ConfigureChromeUrl;
                case BrowserType.FireFox:
                    return ConfigureFirefoxUrl;
                case BrowserType.Safari:
                    return ConfigureSafariUrl;
                case BrowserType.MicrosoftEdge:
                    return ConfigureEdgeUrl;
                case BrowserType.EdgeChromium:
                    return ConfigureEdgeChromiumUrl;
                case BrowserType.InternetExplorer:
                default:
                    return ConfigureIeUrl;
            }
        }

        /// <summary>
        /// Derives the execution flag from the mode: it is false only for DialogModes.Recording and
        /// true for every other mode, then the call goes to the full overload.
        /// </summary>
        public static bool GetUserSelectedBrowserType(BrowserSelectionView.DialogModes mode, ref BrowserType browserType, ref string navigateUrl)
        {
            bool isExecution = mode != BrowserSelectionView.DialogModes.Recording;
            return GetUserSelectedBrowserType(mode, isExecution, ref browserType, ref navigateUrl);
        }

        /// <summary>
        /// Returns false only when the user cancels the dialog; otherwise it returns true, and
        /// browserType and navigateUrl hold the browser and URL to use. Both ref values are read as
        /// input and may be replaced. When no dialog is needed, the caller's values, or the
        /// persisted browser, pass through unchanged.
        /// </summary>
        public static bool GetUserSelectedBrowserType(BrowserSelectionView.DialogModes mode, bool isExecutionMode, ref BrowserType browserType, ref string navigateUrl)
        {
            // A caller-supplied browser other than NotSet takes priority over the persisted
            // option.
            if (browserType == BrowserType.NotSet)
            {
                browserType = GetPersistedOption();
            }

            // The dialog appears when recording without a URL, or when there is still no browser.
            // For example, execution with a persisted Chrome skips it, while recording with Chrome
            // but an empty URL still shows it so a URL can be entered.
            if ((mode == BrowserSelectionView.DialogModes.Recording && string.IsNullOrEmpty(navigateUrl)) || browserType == BrowserType.NotSet)
            {
                BrowserSelectionView selectionView = new BrowserSelectionView(mode, isExecutionMode, navigateUrl);
                var result = ModalWindow.Show(selectionView);
                // On cancel, browserType may already hold the persisted value from the step above,
                // even though false is returned.
                if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return false;
                }

                browserType = selectionView.Model.SelectedBrowser.BrowserType;
                navigateUrl = selectionView.Model.NavigateURL;
                if (!String.IsNullOrWhiteSpace(navigateUrl))
                {
                    if (!navigateUrl.StartsWith("http://") && !navigateUrl.StartsWith("https://"))
                        navigateUrl = "http://" + navigateUrl;
                }
                if (selectionView.Model.CalibrateBrowserOption)
                {
                    // Configuration is attempted only for browsers reported as NotConfigured, so
                    // already configured browsers are not touched again.
                    if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(browserType) ==
                            BrowserConfigurationStatus.NotConfigured)
                    {
                        try
                        {
                            string failureMessage;
                            // A false result shows failureMessage to the user and writes it to the
                            // trace.
                            bool successRegister =
                                Orchestrator.Current.Recorder.Manager.ConfigureBrowser(browserType, out failureMessage);
                            if (!successRegister)
                            {
                                MessageBoxes.ShowErrorDialog(failureMessage);
                                TraceInfo.TestStudio.WriteLine(failureMessage);
                            }

                        }
                        catch (BrowserConfigurationException cex)
                        {
                            // Only BrowserConfigurationException is caught here, and it is
                            // reported to the trace without a dialog. Any other exception type
                            // from ConfigureBrowser propagates to the caller.
                            TraceInfo.TestStudio.ReportException(cex, null);
                        }
                    }
                }

                // The choice is written into the project's user settings only when the user asked
                // for it to be saved; otherwise it applies to this call alone.
                if (selectionView.Model.SaveBrowserOption)
                {
                    SetSelectedOption(selectionView.Model.SelectedBrowser);
                }

                // A guidance flow that has reached its final step is reset, and its overlay is
                // hidden once a browser has been picked.
                if (GuidanceHelper.Current.HasActiveFlow && GuidanceHelper.Current.IsFinal)
                {
                    GuidanceHelper.Current.ResetCurrentFlow();
                    (System.Windows.Application.Current.MainWindow as IGuidanceDraw).HideGuidance();
                }

                // Tracking runs only on the dialog path; when no dialog was needed, nothing is
                // recorded.
                Tracking.Utils.TrackBrowserSelection(selectionView.Model);
            }

            // Reached both after a confirmed dialog and when no dialog was needed.
            return true;
        }

        /// <summary>
        /// NotSet means the user must be asked; it is also returned when no project is loaded.
        /// </summary>
        public static BrowserType GetPersistedOption()
        {
            // With no orchestrator or no loaded project there is no saved setting, so the result
            // is the same as "ask every time".
            if (Orchestrator.Current == null || Orchestrator.Current.Project == null) return BrowserType.NotSet;
            var browserOption = Orchestrator.Current.Project.UserSettings.SelectedBrowserOption;

            switch (browserOption)
            {
                case PersistableBrowserOptions.AskEverytime:
                    return BrowserType.NotSet;
                case PersistableBrowserOptions.InternetExplorer:
                    return BrowserType.InternetExplorer;
                case PersistableBrowserOptions.FireFox:
                    return BrowserType.FireFox;
                case PersistableBrowserOptions.Chrome:
                    return BrowserType.Chrome;
                case PersistableBrowserOptions.EdgeChromium:
                    return BrowserType.EdgeChromium;
                // The OS default browser is used only if it is supported here; Safari and the old
                // Edge map to NotSet, which forces the dialog.
                case PersistableBrowserOptions.UserDefaultBrowser:
                    // The OS default browser is read at every call rather than cached, so a change
                    // to the system default takes effect the next time this runs.
                    var defaultBrowser = OSInformation.UserDefaultBrowser;
                    switch (defaultBrowser)
                    {
                        case BrowserType.Safari:
                        case BrowserType.MicrosoftEdge:
                            return BrowserType.NotSet;
                        default:
                            return defaultBrowser;
                    }
                // Any persisted value not listed above, such as Safari or MicrosoftEdge, also
                // yields NotSet.
                default:
                    return BrowserType.NotSet;
            }
        }

        /// <summary>
        /// Converts by enum member name, so the option's BrowserType name must exist in
        /// PersistableBrowserOptions; otherwise Enum.Parse throws ArgumentException. It also
        /// requires a loaded project, since Orchestrator.Current.Project is dereferenced.
        /// </summary>
        private static void SetSelectedOption(BrowserSelectionOption browserSelectionOption)
        {
            Orchestrator.Current.Project.UserSettings.SelectedBrowserOption = (PersistableBrowserOptions)Enum.Parse(typeof(PersistableBrowserOptions), browserSelectionOption.BrowserType.ToString());
        }

        /// <summary>
        /// Shows a warning and returns false for Safari or MicrosoftEdge, whether chosen directly
        /// or reached through the OS default browser. Every other option returns true, including
        /// AskEverytime.
        /// </summary>
        public static bool ValidateSelectedBrowser(PersistableBrowserOptions browserOption)
        {
            if (browserOption == PersistableBrowserOptions.Safari ||
                (browserOption == PersistableBrowserOptions.UserDefaultBrowser && OSInformation.UserDefaultBrowser == BrowserType.Safari))
            {
                MessageBoxes.ShowWarningDialog("Safari is not supported as default browser.");
                return false;
            }

            if (browserOption == PersistableBrowserOptions.MicrosoftEdge ||
                (browserOption == PersistableBrowserOptions.UserDefaultBrowser && OSInformation.UserDefaultBrowser == BrowserType.MicrosoftEdge))
            {
                MessageBoxes.ShowWarningDialog("Microsoft Edge is not supported as default browser.");
                return false;
            }

            return true;
        }

        public static IEnumerable<BrowserSelectionOption> GenerateBrowserSelectionOptions()
        {
            // Order is fixed: "Use my default browser" comes first, then the installed browsers as
            // InternetExplorer, FireFox, Chrome and EdgeChromium, then "Ask me every time". The
            // list therefore has at least two entries even with none installed. Each Tag carries
            // the PersistableBrowserOptions value for that entry.
            var browserSelectionOptions = new List<BrowserSelectionOption>();
            browserSelectionOptions.Add(new BrowserSelectionOption("Use my default browser")
            {
                Tag = PersistableBrowserOptions.UserDefaultBrowser
            });

            if (Design.Execution.InstalledBrowsers.IsIEInstalled)
                browserSelectionOptions.Add(new BrowserSelectionOption(BrowserType.InternetExplorer)
                {
                    Tag = PersistableBrowserOptions.InternetExplorer
                });

            if (Design.Execution.InstalledBrowsers.IsFireFoxInstalled)
                browserSelectionOptions.Add(new BrowserSelectionOption(BrowserType.FireFox)
                {
                    Tag = PersistableBrowserOptions.FireFox
                });

            if (Design.Execution.InstalledBrowsers.IsChromeInstalled)
                browserSelectionOptions.Add(new BrowserSelectionOption(BrowserType.Chrome)
                {
                    Tag = PersistableBrowserOptions.Chrome
                });

            if (Design.Execution.InstalledBrowsers.IsEdgeChromiumInstalled)
                browserSelectionOptions.Add(new BrowserSelectionOption(BrowserType.EdgeChromium)
                {
                    Tag = PersistableBrowserOptions.EdgeChromium
                });

            browserSelectionOptions.Add(new BrowserSelectionOption("Ask me every time")
            {
                Tag = PersistableBrowserOptions.AskEverytime
            });

            return browserSelectionOptions;
        }
    }
}
