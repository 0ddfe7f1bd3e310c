using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.BrowserSpecialized.Chrome;
using ArtOfTest.WebAii.BrowserSpecialized.EdgeChromium;
using ArtOfTest.WebAii.Core;
using PuppeteerSharp;
using PuppeteerSharp.Helpers;
using Telerik.TestingFramework.Hosts.Common;

namespace Telerik.TestingFramework.CDP
{
    /// <summary>
    /// Owns one launched browser process plus the temporary profile and downloads folders created
    /// with it; both folders are disposed when the process closes or the launch fails, and new
    /// ones are made for a later launch.
    /// </summary>
    internal class NativeBrowser
    {
        /// <summary>
        /// Shared by every instance, so only one browser launch across the whole process runs at a
        /// time.
        /// </summary>
        private static readonly SemaphoreSlim LaunchSemaphore = new SemaphoreSlim(1, 1);
        private static readonly string LocalAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        /// <summary>
        /// Holds 1 while a launch has been claimed and 0 otherwise; it is changed only through
        /// Interlocked so concurrent callers agree on who launches.
        /// </summary>
        private int started;
        private string userAgent;
        private string browserVersion;

        private IBrowser nativeInstance;
        private TempDirectory tempUserDataDir;
        private TempDirectory tempDownloadsDir;

        public NativeBrowser()
        {
            this.tempDownloadsDir = new TempDirectory();
            this.tempUserDataDir = new TempDirectory();
        }

        public IBrowser NativeInstance
        {
            get
            {
                return this.nativeInstance;
            }
        }

        public async Task<BrowserSessionSettings> LaunchAsync(ILauncherOptions options)
        {
            // The first caller moves started from 0 to 1. Every caller goes through the launch,
            // which re-checks the instance under the semaphore: a later caller waits for a launch
            // under way, retries one that failed, or reuses the existing instance.
            Interlocked.CompareExchange(ref this.started, 1, 0);

            // Launch the browser process
            await CreateNativeInstanceAsync(options).ConfigureAwait(false);

            // A failed launch has already thrown above, so nativeInstance is set here.
            return new BrowserSessionSettings(options, this, this.userAgent, this.browserVersion, this.tempDownloadsDir.Path, this.nativeInstance.Process.Id);
        }

        /// <summary>
        /// Closes the process only when a single browser context remains and started flips from 1
        /// back to 0, so a second call or a browser with extra contexts leaves it running.
        /// </summary>
        internal async Task CloseNativeInstanceAsync()
        {
            if (this.nativeInstance != null && this.nativeInstance.BrowserContexts().Length == 1
                                            && Interlocked.CompareExchange(ref this.started, 0, 1) == 1)
            {
                await this.nativeInstance.CloseAsync().ConfigureAwait(false);
                this.nativeInstance = null;
            }
        }

        /// <summary>
        /// Creates the browser process, profile and download settings; on any failure both
        /// temporary folders are disposed and replaced, and the exception is rethrown.
        /// </summary>
        private async Task CreateNativeInstanceAsync(ILauncherOptions options)
        {
            // Synchronize this block since two threads may try to create the browser process at the same time.
            await LaunchSemaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                string error = string.Empty;
                string error2 = string.Empty;

                // Re-checked under the semaphore so a caller that waited does not start a second
                // process.
                if (this.nativeInstance == null)
                {
                    var pathToExecutable = options.ExecutablePath;
                    var browserType = (BrowserType)options.BrowserType;

                    // A null or empty path means no executable was found for this browser type, so
                    // the launch stops here.
                    if (string.IsNullOrEmpty(pathToExecutable))
                    {
                        throw new FileNotFoundException(
                            string.Format("{0} browser is not installed on this machine", browserType),
                            pathToExecutable);
                    }

                    // Try and make a unique user data directory, and possibly calibrate it for previous Chrome and Edge (Chromium) versions.
                    string userDataDirectoryName = Path.Combine(LocalAppDataPath, @"ArtOfTest", string.Format(@"TS{0}UserData", browserType));
                    // The fixed per-browser profile folder is used when it already exists or
                    // LocalAppData is writable; otherwise the temporary profile folder is used and
                    // discarded with this object.
                    if (!Directory.Exists(userDataDirectoryName) && !this.CheckWriteAccessToDirectory(LocalAppDataPath))
                    {
                        TraceInfo.Error.WriteLine("Could not write to " + LocalAppDataPath + ". A temporary user data folder will be used.");
                        userDataDirectoryName = this.tempUserDataDir.Path;
                    }

                    // Removing these default switches keeps scrollbars and leaves translation out
                    // of the browser's own enabled set; the extra switches turn off site isolation
                    // and web security, and open no startup window.
                    LaunchOptions launchOptions = new LaunchOptions()
                    {
                        IgnoredDefaultArgs = new string[] { "--hide-scrollbars", "--disable-features=Translate" },
                        Args = new string[]{
                            "--disable-site-isolation-trials",
                            "--disable-features=IsolateOrigins,site-per-process,Translate",
                            "--no-startup-window",
                            "--disable-web-security"}
                            // The browser's additional arguments setting (ChromeArguments, EdgeChromiumArguments).
                            .Concat((browserType == BrowserType.EdgeChromium || browserType == BrowserType.EdgeChromiumHeadless
                                ? EdgeChromiumInstallation.GetAditonalParamaters() : ChromeInstallation.GetAditonalParamaters())
                                .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToArray(),
                        UserDataDir = userDataDirectoryName,
                        AcceptInsecureCerts = true,
                        Headless = options.Headless,
                        DumpIO = false,
                        ExecutablePath = pathToExecutable,
                        LogProcess = false,
                        Timeout = options.ClientReadyTimeout,
                        DefaultViewport = new ViewPortOptions(),
                        // With --no-startup-window there is no first page to wait for: the session opens it.
                        WaitForInitialPage = false,
                    };

                    // Headless runs skip profile calibration and launch with the profile as is.
                    if (!options.Headless)
                    {
                        // Calibrate the user preferences file for Chrome or Edge (Chromium)
                        var preferencesFileName = Path.Combine(userDataDirectoryName, "Default", "Preferences");
                        // A new profile has no Preferences file yet, so the browser is started
                        // once and closed only to make it write one that can then be edited.
                        if (!File.Exists(preferencesFileName))
                        {
                            await (await Puppeteer.LaunchAsync(launchOptions).ConfigureAwait(false))
                                .CloseAsync().ConfigureAwait(false);
                        }

                        // Other browser types get no calibration, but the Preferences file may
                        // still have been created above.
                        if (browserType == BrowserType.Chrome)
                        {
                            if (!ChromeConfiguration.ConfigureBrowser(preferencesFileName, false, out error2))
                            {
                                throw new InvalidOperationException(
                                    "Could not calibrate Chrome profile: " + preferencesFileName + ". Error: " + error2);
                            }
                        }
                        else if (browserType == BrowserType.EdgeChromium)
                        {
                            if (!EdgeChromiumConfiguration.ConfigureBrowser(preferencesFileName, false, out error))
                            {
                                throw new InvalidOperationException(
                                    "Could not calibrate EdgeChromium profile: " + preferencesFileName + ". Error: " + error);
                            }
                        }

                        preferencesFileName = null;
                    }

                    // Launch browser process
                    this.nativeInstance = await Puppeteer.LaunchAsync(launchOptions).ConfigureAwait(false);
                    this.nativeInstance.Closed += this.NativeInstance_Closed;

                    // Enable file downloading support
                    // this is done globally at launch, rather
                    // than per new page (as it is done in Puppeteer) as this seems to affect only the active tab.
                    await this.nativeInstance.SetDownloadBehaviourAsync("allowAndName", this.tempDownloadsDir.Path).ConfigureAwait(false);

                    this.userAgent = await this.nativeInstance.GetUserAgentAsync().ConfigureAwait(false);
                    var browserVersion = await this.nativeInstance.GetVersionAsync().ConfigureAwait(false);
                    // The version string is expected as "Product/Version"; e.g.
                    // "HeadlessChrome/90.0.1" becomes "90.0.1". Without a slash browserVersion
                    // stays null.
                    var indexOfSlash = browserVersion.IndexOf('/');
                    if (indexOfSlash != -1)
                    {
                        this.browserVersion = browserVersion.Substring(indexOfSlash + 1);
                    }
                }
            }
            catch (AggregateException ex)
            {
                this.RenewTempDirectories();
                TraceInfo.Error.WriteLine("Exception during Browser launch:");
                foreach (Exception innerException in ex.InnerExceptions)
                {
                    TraceInfo.Error.WriteLine(string.Format("{0}", innerException));
                }

                throw;
            }
            catch (Exception ex)
            {
                this.RenewTempDirectories();

                TraceInfo.Error.WriteLine(string.Format("Exception during Browser launch: {0}", ex));
                throw;
            }
            finally
            {
                LaunchSemaphore.Release();
            }
        }

        /// <summary>
        /// Checks write access by creating and deleting a probe folder; any exception counts as no
        /// access.
        /// </summary>
        private bool CheckWriteAccessToDirectory(string localAppDataPath)
        {
            try
            {
                string directoryName = Path.Combine(localAppDataPath, "TSTempFolder");

                // Attempt to create root folder
                Directory.CreateDirectory(directoryName);

                // Attempt to delete root folder
                Directory.Delete(directoryName);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unsubscribes first so repeated Closed events cannot dispose the folders again through
        /// this handler.
        /// </summary>
        private void NativeInstance_Closed(object sender, EventArgs e)
        {
            this.nativeInstance.Closed -= this.NativeInstance_Closed;
            this.RenewTempDirectories();
        }

        /// <summary>
        /// Disposes both temporary folders and makes new ones, so a later launch has folders that
        /// exist.
        /// </summary>
        private void RenewTempDirectories()
        {
            this.tempUserDataDir.Dispose();
            this.tempDownloadsDir.Dispose();
            this.tempUserDataDir = new TempDirectory();
            this.tempDownloadsDir = new TempDirectory();
        }
    }
}
