using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The recorder window of a test package: the framework manager of the browsers it records in.
    /// </summary>
    public interface IRecorderWindowManager
    {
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
        /// The browser windows (ArtOfTest.Common.Win32.Window) or applications (ArtOfTest.WebAii.Wpf.ProcessViewModel)
        /// of the recorder's kind that run now, each with whether a recorder is attached to it (the find element
        /// dialog's hosts, the test packages' record menus); filter null lists all.
        /// </summary>
        Dictionary<object, bool> GetRunningApplicationInstances(object filter);

        /// <summary>
        /// Whether the recorder has a browser (or application) now.
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// On a thread of its own: starts the recorder's browser when it has none, restores its window and navigates it
        /// to the address (giving it the focus when asked), then calls the callback (when given).
        /// </summary>
        void NavigateAsync(string url, bool giveFocus, Action callback);

        /// <summary>
        /// Minimizes the recorder's browser window, when it has one.
        /// </summary>
        void EnsureMinimized();

        /// <summary>
        /// The recorder's browser (null with none).
        /// </summary>
        Browser GetActiveBrowserOrNull();
    }
}
