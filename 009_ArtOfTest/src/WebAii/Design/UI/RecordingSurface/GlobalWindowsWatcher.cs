// Declared nowhere in the first commit; written from the IE designer browser, which listens to it for the dialogs
// and windows the recorded page opens and closes.
using ArtOfTest.Common.Win32;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    internal delegate void GlobalWindowEventHandler(Window window);

    /// <summary>
    /// Watches the windows created and destroyed on the thread of the browser's window (002's CBT hook watcher) and
    /// passes each one on to the designer browsers listening to it.
    /// </summary>
    internal class GlobalWindowsWatcher
    {
        private WindowWatcher _watcher;

        public event GlobalWindowEventHandler WindowCreated;
        public event GlobalWindowEventHandler WindowDestroyed;

        public GlobalWindowsWatcher(Window browserWindow)
        {
            _watcher = new WindowWatcher(browserWindow);
            _watcher.WindowCreated += (s, e) => { if (WindowCreated != null) WindowCreated(e.Window); };
            _watcher.WindowDestroyed += (s, e) => { if (WindowDestroyed != null) WindowDestroyed(e.Window); };
        }
    }
}
