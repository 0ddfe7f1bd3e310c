/*
 * Contract a host uses to reach into a hosted application through automation peers. It covers
 * reading, writing and invoking members, fetching visual trees as strings, querying rectangles,
 * visibility, text and properties, and scrolling or highlighting elements.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Xaml;

namespace ArtOfTest.WebAii.Silverlight {
    /// <summary>
    /// Interface that ManagedProxy uses to communicate with the hosted application.
    /// </summary>
    public interface ICommunicationProxy {
        void SetProperty(AutomationProperty property, IAutomationPeer peer, object value);

        object GetProperty(AutomationProperty property, IAutomationPeer peer);

        object InvokeMethod(AutomationMethod method, IAutomationPeer peer);        

        
        /// <summary>
        /// The visual tree overloads start either from a string identifier or from a peer, each
        /// optionally with a hash, and return the tree serialized as a string.
        /// </summary>
        string GetVisualTree(string startAt);

        string GetVisualTree(string startAt, string hash);

        string GetVisualTree(IAutomationPeer root);

        string GetVisualTree(IAutomationPeer root, string hash);

        string GetAllVisualTrees();

        /// <summary>
        /// Rectangles come back as object, so callers must cast the result. One overload adds a
        /// limit on UI blocking time and another takes a second peer to measure against.
        /// </summary>
        object GetRectangle(IAutomationPeer peer);

        object GetRectangle(IAutomationPeer peer, int maxUiBlockingTime);

        object GetRectangle(IAutomationPeer peer, IAutomationPeer relativeTo);

        void Highlight(IAutomationPeer peer, bool clear);

        int GetPeerHashCode(IAutomationPeer peer);

        void PublishKnownControlTypes(List<string> knownTypes);

        string GetTextRecursive(AutomationReference reference);

        Visibility GetVisibility(IAutomationPeer peer);

        void   ScrollToVisible(IAutomationPeer peer);

        Dictionary<string, string>  GetProperties(IAutomationPeer peer);

        int GetVirtualizedViewportOffset(IAutomationPeer peer);

        IApplication                        Application { get; }

    }
}
