using System;
using System.Drawing;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Defines a client app that contains UI components
    /// that are mapped to underlying autoamtion objects in code behind
    /// and that contains UI that may be relevant to querying at run-time via
    /// the WebAii framework.
    /// </summary>
    public interface IAutomationHost : ISupportSearchHost
    {
        /// <summary>
        /// This function should check the state of the hosted application
        /// and re-map elemnts to it if necessary. Ensures that the runtime 
        /// representation of the host is consistent with its state as mapped
        /// to the underlying UI technology. This is a non-blocking call.
        /// </summary>
        void EnsureStateIsCurrent();

        /// <summary>
        /// Returns which technology this automation host uses (Html or Silverlight)
        /// </summary>
        TechnologyType TechnologyType { get; }

        /// <summary>
        /// Unique ID is used to mark host elements as belonging to different hosts.
        /// </summary>
        string UniqueId { get; }

        /// <summary>
        /// Gets the State has code of the host
        /// </summary>
        string StateHashCode { get; }

        /// <summary>
        /// This function should return the hosts root element that it has mapped for
        /// communication.
        /// </summary>
        ITargetElement GetHostRoot();

        /// <summary>
        /// Returns any child hosts of this automation host
        /// </summary>
        IAutomationHost[] GetChildHosts();

        /// <summary>
        /// returns a friendly readable identifier for this host. 
        /// This is used with the WebAiiTrace.Log() calls in
        /// verbose tracing mode
        /// </summary>
        String FriendlyName { get; }

        /// <summary>
        /// Called when request to establish links between different automation references
        /// </summary>
        void UpdateInterHostLinks();

        /// <summary>Takes a screenshot of this host</summary>
        /// <returns>Screenshot or null if the host doesn't support it</returns>
        Bitmap Capture();

        /// <summary>
        /// Refuses a mouse location that the host can't take (e.g. outside its content).
        /// </summary>
        void ValidateMouseLocation(Point point);

        /// <summary>
        /// Brings the host's window to the front; true when it got the focus.
        /// </summary>
        bool SetWindowFocus();

        /// <summary>
        /// The host window's rectangle in screen coordinates.
        /// </summary>
        Rectangle GetWindowRectangle();
    }
}
