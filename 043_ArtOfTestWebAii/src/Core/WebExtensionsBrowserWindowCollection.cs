/*
 * Tracks browser windows and the tab ids open in each, looked up either by integer window id or by
 * native window handle. Two dictionaries share the same window objects. Adding a tab creates its
 * window on demand. Removing a window by id or by handle clears every handle mapped to it, and
 * removing a window's last tab removes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Holds one window's id, the handle it was created with, and the set of its tab ids.
    /// </summary>
    internal class WebExtensionsBrowserWindow
    {
        public WebExtensionsBrowserWindow(int windowId, IntPtr windowHandle)
        {
            WindowId = windowId;
            WindowHandle = windowHandle;
            TabIds = new HashSet<int>();
        }


        public int WindowId { get; private set; }
        public IntPtr WindowHandle { get; private set; }
        public HashSet<int> TabIds { get; private set; }
    }

    internal class WebExtensionsBrowserWindowCollection
    {
        /// <summary>
        /// Both maps point at the same instances, and several handles can map to one window.
        /// </summary>
        Dictionary<int, WebExtensionsBrowserWindow> browserWindowsById;
        Dictionary<IntPtr, WebExtensionsBrowserWindow> browserWindowsByHandle;
        public WebExtensionsBrowserWindowCollection()
        {
            browserWindowsById = new Dictionary<int, WebExtensionsBrowserWindow>();
            browserWindowsByHandle = new Dictionary<IntPtr, WebExtensionsBrowserWindow>();
        }


        public void AddWindow(int windowId, IntPtr windowHandle)
        {
            WebExtensionsBrowserWindow window = null;
            if (!browserWindowsById.ContainsKey(windowId))
            {
                window = new WebExtensionsBrowserWindow(windowId, windowHandle);
                browserWindowsById.Add(windowId, window);
            }
            // When the id was already known, the new handle maps to the existing window, which
            // keeps its first handle; e.g. AddWindow(7, h1) then AddWindow(7, h2) leaves h1 and h2
            // both mapping to window 7.
            if (!browserWindowsByHandle.ContainsKey(windowHandle))
            {
                if (window != null)
                    browserWindowsByHandle.Add(windowHandle, window);
                else
                    browserWindowsByHandle.Add(windowHandle, browserWindowsById[windowId]);
            }
        }

        /// <summary>
        /// Removes both lookup entries, including every handle mapped to the window, so the handle
        /// map does not keep a stale entry.
        /// </summary>
        public void RemoveWindow(int windowId)
        {
            if (browserWindowsById.ContainsKey(windowId))
            {
                WebExtensionsBrowserWindow window = browserWindowsById[windowId];
                // ToList copies the matching keys first, because the dictionary cannot be changed
                // while it is being enumerated.
                foreach (IntPtr handle in browserWindowsByHandle.Where(p => p.Value == window).Select(p => p.Key).ToList())
                    browserWindowsByHandle.Remove(handle);
                browserWindowsById.Remove(windowId);
            }
        }

        public void RemoveWindow(IntPtr windowHandle)
        {
            if (browserWindowsByHandle.ContainsKey(windowHandle))
            {
                // Removing by id also drops every handle of that window, including this one.
                RemoveWindow(browserWindowsByHandle[windowHandle].WindowId);
                browserWindowsByHandle.Remove(windowHandle);
            }
        }

        public void AddTab(int tabId, int windowId, IntPtr windowHandle)
        {
            // Ensures the window entry exists, so the id lookup below cannot miss.
            AddWindow(windowId, windowHandle);
            if (!browserWindowsById[windowId].TabIds.Contains(tabId))
                browserWindowsById[windowId].TabIds.Add(tabId);
        }

        public void RemoveTab(int tabId, int windowId)
        {
            if (browserWindowsById.ContainsKey(windowId)
                && browserWindowsById[windowId].TabIds.Contains(tabId))
            {
                browserWindowsById[windowId].TabIds.Remove(tabId);
                if (browserWindowsById[windowId].TabIds.Count == 0)
                    RemoveWindow(windowId);
            }
        }

        public bool Contains(int windowId)
        {
            return browserWindowsById.ContainsKey(windowId);
        }

        public bool Contains(IntPtr handle)
        {
            return browserWindowsByHandle.ContainsKey(handle);
        }

        /// <summary>
        /// Both indexers throw KeyNotFoundException for unknown keys, so callers check Contains
        /// first.
        /// </summary>
        public WebExtensionsBrowserWindow this[int key] { get { return browserWindowsById[key]; } }
        public WebExtensionsBrowserWindow this[IntPtr key] { get { return browserWindowsByHandle[key]; } }
    }
}
