using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The recorder window of a test package: the framework manager of the browsers it records in.
    /// </summary>
    public interface IRecorderWindowManager
    {
        /// <summary>
        /// The browser windows (ArtOfTest.Common.Win32.Window) or applications (ArtOfTest.WebAii.Wpf.ProcessViewModel)
        /// of the recorder's kind that run now, each with whether a recorder is attached to it (the find element
        /// dialog's hosts, the test packages' record menus); filter null lists all.
        /// </summary>
        System.Collections.Generic.Dictionary<object, bool> GetRunningApplicationInstances(object filter);

        Manager Manager { get; }

        /// <summary>
        /// Attaches a recorder to a running browser window (the parameters' handles) or application (their process id);
        /// the parameters' callback receives the connected host, or null and the error.
        /// </summary>
        void AttachRecorder(RecorderParameters parameters);

        /// <summary>
        /// Starts a new browser or application (the arguments: the address or the executable's path) and connects a
        /// recorder to it; the callback receives the connected host, or null and the error.
        /// </summary>
        void LaunchNewRecorder(Action<IAutomationHost, string> callback, FloatingUIMode mode, BrowserType browserType, string arguments);

        /// <summary>
        /// The host the recorder is connected to now (null with none).
        /// </summary>
        IAutomationHost GetActiveRecorderOrNull();

        /// <summary>
        /// Whether the recorder is connected to a browser or application now.
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// The node of the page (PageUri) or application (WpfAppNode) the recorder is on now (null with none): the
        /// element explorer locates and validates only the elements under it.
        /// </summary>
        INodeData ActiveNode { get; }

        /// <summary>
        /// The browser the recorder is connected to now (null with none).
        /// </summary>
        Browser GetActiveBrowserOrNull();

        /// <summary>
        /// Navigates the recorder's browser to the address on its own thread (bringing it to the front if asked) and
        /// then calls the callback (may be null).
        /// </summary>
        void NavigateAsync(string url, bool giveFocus, Action callback);

        /// <summary>
        /// Minimizes the recorder's browser or application window, when it is connected.
        /// </summary>
        void EnsureMinimized();

        /// <summary>
        /// Connects the recorder to its browser or application, starting one (the arguments: the address or the
        /// executable's path) when none is connected, tiled beside the host if asked; the callback receives the
        /// connected host, or null and the error.
        /// </summary>
        void EnsureActiveRecorder(Action<IAutomationHost, string> callback, string arguments, bool tileRecorder = false);
    }
}
