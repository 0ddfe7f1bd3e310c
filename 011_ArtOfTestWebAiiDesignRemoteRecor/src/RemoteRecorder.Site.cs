// The other half of the partial RemoteRecorder is declared in no file of the first commit: written from its callers
// (ConnectInternal hands it the IE window of the document it attaches to and the host's id; ie_DocumentComplete and
// _ie_OnQuit then use the browser, the host client and the host's id it sets) and from WpfRemoteRecorder.Start, which
// opens the same host connection for the WPF recorder.
using System;
using ArtOfTest.Common;
using ArtOfTest.ShDocVw;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.RemoteRecorder
{
    public partial class RemoteRecorder
    {
        /// <summary>
        /// Takes the browser from the site (the IE window, whose IServiceProvider hands out its IWebBrowserApp),
        /// follows its quit, and connects to the host with the given id over the recorder's pipe: a first connection
        /// only fetches the host's serializable types, the second is kept. Failures go back to the caller.
        /// </summary>
        internal void SetSite(object site, int hostId)
        {
            TraceInfo.Recording.StartFunctionScope();

            Guid guid = ExplorerGUIDs.IID_IWebBrowserApp;
            Guid riid = ExplorerGUIDs.IID_IUnknown;
            object browser;
            ((_IServiceProvider)site).QueryService(ref guid, ref riid, out browser);
            _ie = (WebBrowserClass)browser;
            _ie.OnQuit += _ie_OnQuit;

            TraceInfo.Recording.WriteLine("Loading Translator Groups");
            ArtOfTest.Common.Design.Loader.LoadTranslatorGroups(false);
            SilverlightApp.InitializeCustomTypes(ArtOfTest.Common.Design.Loader.CustomSilverlightTypesProviders);

            _hostId = hostId;
            System.ServiceModel.EndpointAddress addr = new System.ServiceModel.EndpointAddress(
                string.Format("{0}/{1}", Constants.RecorderPipeAddress, hostId.ToString()));

            TraceInfo.Recording.WriteLine("Opening preliminary connection");
            _host = new RecorderHostClient(this, _binding, addr);
            _host.Open();
            ArtOfTest.Common.Design.Loader.ParseHostLoadedTypes(_host.GetSerializableTypes());
            _host.Close();

            TraceInfo.Recording.WriteLine("Opening primary connection");
            _host = new RecorderHostClient(this, _binding, addr);
            _host.Open();

            TraceInfo.Recording.WriteLine("Enabling Host-Side Logging");
            Core.Utils.SetHost(_host);

            TraceInfo.Recording.EndFunctionScope();
        }
    }
}
