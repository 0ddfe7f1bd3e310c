/*
 * Starts a headless Edge Chromium browser for a test manager. It registers the manager with the
 * shared execution mediator, takes the start URL from that mediator and finds the Edge executable,
 * then passes both to the shared Chromium launch routine.
 */
using System.IO;
using ArtOfTest.Common;
using ArtOfTest.WebAii.BrowserSpecialized.Chromium;
using ArtOfTest.WebAii.BrowserSpecialized.EdgeChromium;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using Process = ArtOfTest.WebAii.Messaging.Process;


namespace ArtOfTest.WebAii.BrowserSpecialized.MicrosoftEdgeChromium
{
    internal class EdgeChromiumHeadlessActions : HeadlessActions
    {
        public EdgeChromiumHeadlessActions(Core.Browser associatedBrowser) : base(associatedBrowser)
        {   
        }

        internal static object LaunchNewBrowserInstance(Manager manager)
        {
            Process::ExecutionMediator.Instance.RegisterManager(manager, BrowserType.EdgeChromiumHeadless);

            var startUrl = Process::ExecutionMediator.Instance.StartUrl;
            var executablePath = EdgeChromiumInstallation.GetExePath();

            // A null or empty path means no Edge install was found, so the method throws before
            // any browser launch is attempted.
            if (string.IsNullOrEmpty(executablePath))
            {
                throw new FileNotFoundException("Edge Chromium browser is not installed on this machine", executablePath);
            }
            ChromiumActions.LaunchCDPManagedBrowser(startUrl, BrowserType.EdgeChromiumHeadless, RegistryConstants.ShouldStartEdgeHeadlessInWindowMode(), executablePath);
            
            // The method always returns null, so callers get no browser handle from it.
            return null;
        }
    }
}
