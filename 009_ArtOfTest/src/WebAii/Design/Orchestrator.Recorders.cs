using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The host's recorders: the recorder window of each kind of test (a test package's CreateRecorderWindowManager
    /// gives its own) and the callbacks of the recorders connected to a browser or application.
    /// </summary>
    public partial class Orchestrator
    {
        /// <summary>
        /// The recorder window of each kind of test the host records (Web: the browsers' recorder, Recorder; Wpf: the
        /// applications' recorder).
        /// </summary>
        public Dictionary<TestType, IRecorderWindowManager> Recorders { get; } = new Dictionary<TestType, IRecorderWindowManager>();

        /// <summary>
        /// The callbacks of the connected recorders, by the unique id of the host (browser or application) each records.
        /// </summary>
        public Dictionary<string, IHtmlRecorderHostEventCallbacks> RecorderCallers { get; } = new Dictionary<string, IHtmlRecorderHostEventCallbacks>();

        /// <summary>
        /// The recorder window that records elements of a technology: the WPF recorder for WPF applications, the web
        /// recorder for everything else (pages and the Silverlight and XAML content they host); null when the host has
        /// no recorder of that kind.
        /// </summary>
        public IRecorderWindowManager GetRecorderWindowManagerFromTechnology(TechnologyType technology)
        {
            IRecorderWindowManager manager;
            Recorders.TryGetValue(technology == TechnologyType.Wpf ? TestType.Wpf : TestType.Web, out manager);
            return manager;
        }

        /// <summary>
        /// Shows the recorder window of the host that the technology's recorder is connected to now, in the given mode;
        /// with no connected host nothing is shown.
        /// </summary>
        public void ShowRecoderWindow(TechnologyType technology, RecorderMode mode)
        {
            IHtmlRecorderHostEventCallbacks caller = GetConnectedCaller(GetRecorderWindowManagerFromTechnology(technology));
            if (caller != null)
                caller.ShowRecorderWindow(mode);
        }

        /// <summary>
        /// Shows the element in the DOM explorer of the recorder connected to a host of the element's technology (the
        /// recorder resolves it in its host and makes its DOM explorer visible); with no connected host nothing is shown.
        /// </summary>
        public void LocateInDom(ElementDescriptor element)
        {
            if (element == null)
                return;
            IHtmlRecorderHostEventCallbacks caller = GetConnectedCaller(GetRecorderWindowManagerFromTechnology(element.TechnologyType));
            if (caller != null)
                caller.LocateInDom(element, true);
        }

        /// <summary>
        /// The callbacks of the recorder connected to the host the recorder window is on now; null with no window, no
        /// connected host, or no recorder registered for it.
        /// </summary>
        internal IHtmlRecorderHostEventCallbacks GetConnectedCaller(IRecorderWindowManager manager)
        {
            IAutomationHost host = manager == null ? null : manager.GetActiveRecorderOrNull();
            IHtmlRecorderHostEventCallbacks caller;
            return host != null && RecorderCallers.TryGetValue(host.UniqueId, out caller) ? caller : null;
        }
    }
}
