using System.Collections.Generic;
using System.Linq;

namespace ArtOfTest.WebAii.Silverlight
{
    #region ICommunicationProxy Interface

    /// <summary>
    /// An interface used by the agent and the engine to communicate with
    /// UI controls, holding references to them for automation and
    /// this interface is also used by the UI controls to communicate
    /// with the engine for test execution.
    /// </summary>
    public interface ICommunicationProxy
    {
        /// <summary>
        /// Sets a property on the given peer object.
        /// </summary>
        /// <param name="property">The name of the property to set.</param>
        /// <param name="peer">The object on which to set the property.</param>
        /// <param name="value">The actual object value to set.</param>
        void SetProperty(AutomationProperty property, IAutomationPeer peer, object value);

        /// <summary>
        /// Gets the value of the given property from the given peer object.
        /// </summary>
        /// <param name="property">The name of the property to get.</param>
        /// <param name="peer">The object from which to get the property.</param>
        object GetProperty(AutomationProperty property, IAutomationPeer peer);

        /// <summary>
        /// Invokes the given method on the given peer object.
        /// </summary>
        /// <param name="method">The name of the method to invoke.</param>
        /// <param name="peer">The peer on which to invoke the method.</param>
        /// <returns>The return value of the method that was invoked.</returns>
        object InvokeMethod(AutomationMethod method, IAutomationPeer peer);

        /// <summary>
        /// Gets the visual tree starting at the given object.
        /// Don't serialize the data, just send it in string for perf.
        /// </summary>
        /// <param name="startAt">Where you want to start the visual tree at.</param>
        /// <returns>The visual tree.</returns>
        string GetVisualTree(string startAt);

        /// <summary>
        /// Gets the visual tree starting at the given object.
        /// Don't serialize the data, just send it in string for perf.
        /// </summary>
        /// <param name="startAt">Where you want to start the visual tree at.</param>
        /// <param name="hash">
        /// The former hash to compare with when determining if the tree has changed.
        /// </param>
        /// <returns>The visual tree.</returns>
        string GetVisualTree(string startAt, string hash);

        /// <summary>
        /// Gets the visual tree starting at the given object.
        /// Don't serialize the data, just send it in string for perf.
        /// </summary>
        /// <param name="root">Where you want to start the visual tree at.</param>
        /// <returns>The visual tree.</returns>
        string GetVisualTree(IAutomationPeer root);

        /// <summary>
        /// Gets the visual tree starting at the given object.
        /// Don't serialize the data, just send it in string for perf.
        /// Adds a hash support to be able determine whether the tree has
        /// been updated.
        /// </summary>
        /// <param name="root">Where you want to start the visual tree at.</param>
        /// <param name="hash">
        /// The former hash to compare with when determining if the tree has changed.
        /// </param>
        /// <returns>The generated tree.</returns>
        string GetVisualTree(IAutomationPeer root, string hash);

        /// <summary>
        /// Gets the visual tree starting at the given object.
        /// Don't serialize the data, just send it in string for perf.
        /// Scans through all visual trees and retrieves any new ones that may have been added.
        /// </summary>
        /// <returns>The generated tree.</returns>
        string GetAllVisualTrees();

        /// <summary>
        /// Gets the rectangle for the given peer with visibility taken into account.
        /// </summary>
        /// <param name="peer">The peer for which to get the rectangle.</param>
        /// <returns>The resulting rectangle.</returns>
        object GetRectangle(IAutomationPeer peer);

        /// <summary>
        /// Gets the rectangle for the given peer with visibility taken into account.
        /// </summary>
        /// <param name="peer">The peer for which to get the rectangle.</param>
        /// <param name="maxUiBlockingTime">The maximum allowed UI blocking time.</param>
        /// <returns>The resulting rectangle.</returns>
        object GetRectangle(IAutomationPeer peer, int maxUiBlockingTime);

        /// <summary>
        /// Gets the rectangle for the given peer with visibility taken into account.
        /// </summary>
        /// <param name="peer">The peer for which to get the rectangle.</param>
        /// <param name="relativeTo">The element the rectangle is relative to.</param>
        /// <returns>The resulting rectangle.</returns>
        object GetRectangle(IAutomationPeer peer, IAutomationPeer relativeTo);

        /// <summary>
        /// highlights an element
        /// </summary>
        void Highlight(IAutomationPeer peer, bool clear);

        /// <summary>
        /// Gets the hashcode for an automation peer.
        /// This allows you to see if its another version of the same object.
        /// </summary>
        /// <param name="peer">The peer to get the hashcode.</param>
        /// <returns>the hashcode.</returns>
        int GetPeerHashCode(IAutomationPeer peer);

        /// <summary>
        /// Adds a list of known controls in the test application to the Silverlight discovery.
        /// </summary>
        /// <param name="knownTypes">List of types to add.</param>
        void PublishKnownControlTypes(List<string> knownTypes);

        /// <summary>
        /// Gets the text from an automation peer and all its children, using no visibility checks.
        /// </summary>
        /// <param name="reference">Reference to automation peer.</param>
        /// <returns>The text of this and any child peers.</returns>
        string GetTextRecursive(AutomationReference reference);

        /// <summary>
        /// Gets the visibility for a given AutomatinPeer
        /// </summary>
        /// <description>
        /// <para>Sometimes, even if a method exists on a UIElement to get the visibility,
        /// framework elements such as a ListBoxItem change the visibility back to visible
        /// momentarily after we set it to something else. We need to do it synchronously in
        /// the thread.</para>
        /// </description>
        UI.Visibility GetVisibility(IAutomationPeer peer);

        /// <summary>
        /// Scrolls to a given item in virtualizing controls
        /// </summary>
        void ScrollToVisible(IAutomationPeer peer);

        /// <summary>
        /// Returns a list of properties and their values for a given peer
        /// </summary>
        /// <returns>A dictionary that has the list of properties in the keys,
        /// and the values in the values of a dictionary</returns>
        Dictionary<string, string> GetProperties(IAutomationPeer peer);

        /// <summary>
        /// Returns the offset between the first item in the viewport and the first offset in the UI control
        /// </summary>
        int GetVirtualizedViewportOffset(IAutomationPeer peer);
    }
    #endregion ICommunicationProxy Interface
}
