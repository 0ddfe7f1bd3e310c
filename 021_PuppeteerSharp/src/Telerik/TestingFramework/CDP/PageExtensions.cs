using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PuppeteerSharp;
using PuppeteerSharp.Input;

namespace Telerik.TestingFramework.CDP
{
    /// <summary>
    /// Raw DevTools protocol calls that PuppeteerSharp does not expose directly, plus the request
    /// and response shapes they serialize.
    /// </summary>
    internal static class PageExtensions
    {
        public static async Task<CookieParam[]> GetAllCookiesAsync(this IPage page)
        {
            var response = await page.Client.SendAsync<NetworkGetCookiesResponse>(
                "Network.getAllCookies",
                null).ConfigureAwait(false);
            return response.Cookies;
        }

        public static async Task<object> ClearBrowserCookiesAsync(this IPage page)
        {
            return await page.Client.SendAsync<object>("Network.clearBrowserCookies", null).ConfigureAwait(false);
        }

        public static async Task<object> StorageClearAllDataAsync(this IPage page)
        {
            // Origin "*" with type "all" is sent to clear every storage type without naming a
            // site.
            var request = new StorageClearDataForOriginRequest
            {
                Origin = "*",
                StorageTypes = "all",
            };

            return await page.Client.SendAsync<object>("Storage.clearDataForOrigin", request).ConfigureAwait(false);
        }

        public static async Task<object> StorageClearLocalStorageAsync(this IPage page)
        {
            var request = new StorageClearDataForOriginRequest
            {
                Origin = "*",
                StorageTypes = "local_storage",
            };

            return await page.Client.SendAsync<object>("Storage.clearDataForOrigin", request).ConfigureAwait(false);
        }

        public static async Task<object> ResetNavigationHistoryAsync(this IPage page)
        {
            return await page.Client.SendAsync<object>("Page.resetNavigationHistory", null).ConfigureAwait(false);
        }

        public static async Task<Bounds> GetWindowBoundsAsync(this IBrowser browser, string targetId)
        {
            var window = await GetWindowForTargetAsync(browser, targetId).ConfigureAwait(false);
            return window.Bounds;
        }

        public static async Task<int> GetWindowIdAsync(this IBrowser browser, string targetId)
        {
            var window = await GetWindowForTargetAsync(browser, targetId).ConfigureAwait(false);
            return window.WindowId;
        }

        /// <summary>
        /// The target is first resolved to its window id, since window bounds are set per window,
        /// not per tab.
        /// </summary>
        public static async Task<object> SetWindowBoundsAsync(this IBrowser browser, string targetId, int left, int top, int width, int height)
        {
            var window = await GetWindowForTargetAsync(browser, targetId).ConfigureAwait(false);
            var arguments = new BrowserSetWindowBoundsRequest
            {
                WindowId = window.WindowId,
                Bounds = new BoundsRect()
                {
                    Left = left,
                    Top = top,
                    Width = width,
                    Height = height
                }
            };

            return await (await browser.CreateCDPSessionAsync().ConfigureAwait(false)).SendAsync<object>(
                "Browser.setWindowBounds",
                arguments).ConfigureAwait(false);
        }

        /// <summary>
        /// Uses the same setWindowBounds command as resizing; only the window state is sent,
        /// because the protocol does not accept a size in the same call as a state change.
        /// </summary>
        public static async Task<object> SetWindowStateAsync(this IBrowser browser, string targetId, string windowState)
        {
            var window = await GetWindowForTargetAsync(browser, targetId).ConfigureAwait(false);
            var arguments = new BrowserSetWindowStateRequest
            {
                WindowId = window.WindowId,
                Bounds = new BoundsState()
                {
                    WindowState = windowState
                }
            };

            return await (await browser.CreateCDPSessionAsync().ConfigureAwait(false)).SendAsync<object>(
                "Browser.setWindowBounds",
                arguments).ConfigureAwait(false);
        }

        private static async Task<BrowserGetWindowForTargetResponse> GetWindowForTargetAsync(IBrowser browser, string targetId)
        {
            var arguments = new BrowserGetWindowForTargetRequest()
            {
                TargetId = targetId
            };

            return await (await browser.CreateCDPSessionAsync().ConfigureAwait(false)).SendAsync<BrowserGetWindowForTargetResponse>(
                "Browser.getWindowForTarget",
                arguments).ConfigureAwait(false);
        }

        public static async Task<object> SetDownloadBehaviourAsync(this IBrowser browser, string behavior, string downloadPath)
        {
            var arguments = new BrowserSetDownloadBehaviorRequest
            {
                Behavior = behavior,
                DownloadPath = downloadPath,
            };

            return await (await browser.CreateCDPSessionAsync().ConfigureAwait(false)).SendAsync<object>(
                "Browser.setDownloadBehavior",
                arguments).ConfigureAwait(false);
        }

        /// <summary>
        /// Applies download behaviour only to the given browser context, unlike the browser-wide
        /// overload above.
        /// </summary>
        public static async Task<object> SetDownloadBehaviourAsync(this BrowserContext browserContext,
            string browserContextId, string behavior, string downloadPath)
        {
            var arguments = new BrowserSetDownloadBehaviorRequest
            {
                Behavior = behavior,
                BrowserContextId = browserContextId,
                DownloadPath = downloadPath,
            };

            return await (await browserContext.Browser.CreateCDPSessionAsync().ConfigureAwait(false)).SendAsync<object>(
                "Browser.setDownloadBehavior",
                arguments).ConfigureAwait(false);
        }

        public static async Task<PageGetLayoutMetricsResponse> GetLayoutMetricsAsync(this IPage page)
        {
            return await page.Client.SendAsync<PageGetLayoutMetricsResponse>(
                "Page.getLayoutMetrics",
                null).ConfigureAwait(false);
        }

        /// <summary>
        /// Key and Text both carry the character so the page receives it as typed text; Code is
        /// left empty since no physical key is known.
        /// </summary>
        public static async Task DispatchUnicodeKeyEventAsync(this IPage page, string key, string keyEventType)
        {
            // Note, failed to find an alternative how to send an unicode key event using Puppeteer.
            await page.Client.SendAsync<object>(
                "Input.dispatchKeyEvent",
                new InputDispatchKeyEventRequest
                {
                    Type = keyEventType,
                    Key = key,
                    Text = key,
                    UnmodifiedText = string.Empty,
                    Code = string.Empty,
                }).ConfigureAwait(false);
        }

        public static async Task SetInterceptFileChooserDialog(this IPage page, bool enabled)
        {
            await page.Client.SendAsync<object>(
                "Page.setInterceptFileChooserDialog",
                new PageSetInterceptFileChooserDialogRequest
                {
                    Enabled = enabled
                }).ConfigureAwait(false);
        }

        public static Task GoBackWithoutNavigationWaitAsync(this IPage page)
        {
            return page.GoToHistoryWithoutNavigationWait(-1);
        }

        public static Task GoForwardWithoutNavigationWaitAsync(this IPage page)
        {
            return page.GoToHistoryWithoutNavigationWait(1);
        }

        /// <summary>
        /// Moves delta entries through history and returns without waiting for navigation; a step
        /// past either end does nothing.
        /// </summary>
        private static async Task GoToHistoryWithoutNavigationWait(this IPage page, int delta)
        {
            var navigationHistory = await page.Client.SendAsync<PageGetNavigationHistoryResponse>(
                "Page.getNavigationHistory",
                null).ConfigureAwait(false);

            // e.g. with 3 entries at index 2, delta +1 gives 3, which is out of range, so nothing
            // happens.
            if (navigationHistory.Entries.Count <= navigationHistory.CurrentIndex + delta ||
                navigationHistory.CurrentIndex + delta < 0)
            {
                return;
            }

            var entry = navigationHistory.Entries[navigationHistory.CurrentIndex + delta];
            // The final false tells the client not to wait for a reply, so this returns before the
            // history navigation finishes.
            await page.Client.SendAsync(
                "Page.navigateToHistoryEntry",
                new PageNavigateToHistoryEntryRequest
                {
                    EntryId = entry.Id
                },
                false).ConfigureAwait(false);
        }

        internal class PageGetNavigationHistoryResponse
        {
            public int CurrentIndex { get; set; }

            public List<NavigationEntry> Entries { get; set; }
        }

        internal class NavigationEntry
        {
            public int Id { get; set; }

            public string Url { get; set; }
        }

        internal class PageNavigateToHistoryEntryRequest
        {
            public int EntryId { get; set; }
        }

        internal class PageGetLayoutMetricsResponse
        {
            public LayoutViewport LayoutViewport { get; set; }

            public VisualViewport VisualViewport { get; set; }

            public LayoutContentSize ContentSize { get; set; }
        }

        internal class LayoutContentSize
        {
            public decimal X { get; set; }

            public decimal Y { get; set; }

            public decimal Width { get; set; }

            public decimal Height { get; set; }
        }

        internal class LayoutViewport
        {
            public int PageX { get; set; }

            public int PageY { get; set; }

            public int ClientWidth { get; set; }

            public int ClientHeight { get; set; }
        }

        internal class VisualViewport
        {
            public int OffsetX { get; set; }

            public int OffsetY { get; set; }

            public int PageX { get; set; }

            public int PageY { get; set; }

            public int ClientWidth { get; set; }

            public int ClientHeight { get; set; }

            public int Scale { get; set; }

            public int Zoom { get; set; }
        }

        internal class Bounds
        {
            public int Left { get; set; }

            public int Top { get; set; }

            public int Width { get; set; }

            public int Height { get; set; }

            public string WindowState { get; set; }
        }

        internal class BoundsRect
        {
            public int Left { get; set; }

            public int Top { get; set; }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        /// <summary>
        /// Carries only a state, so a state change sends no size or position.
        /// </summary>
        internal class BoundsState
        {
            public string WindowState { get; set; }
        }

        internal class BrowserSetWindowBoundsRequest
        {
            public BoundsRect Bounds { get; set; }

            public int WindowId { get; set; }
        }

        internal class BrowserSetWindowStateRequest
        {
            public BoundsState Bounds { get; set; }

            public int WindowId { get; set; }
        }

        internal class BrowserGetWindowForTargetRequest
        {
            public string TargetId { get; set; }
        }

        internal class BrowserGetWindowForTargetResponse
        {
            public int WindowId { get; set; }

            public Bounds Bounds { get; set; }
        }

        internal class BrowserSetDownloadBehaviorRequest
        {
            /// <summary>
            /// Default, deny, allow and allowAndName
            /// </summary>
            /// <value>The behavior.</value>
            public string Behavior { get; set; }

            public string BrowserContextId { get; set; }

            public string DownloadPath { get; set; }
        }

        internal class NetworkGetCookiesResponse
        {
            public CookieParam[] Cookies { get; set; }
        }

        internal class InputDispatchKeyEventRequest
        {
            /// <summary>
            /// Type of the key event.
            /// Allowed values: keyDown, keyUp, rawKeyDown, char.
            /// </summary>
            public string Type { get; set; }

            /// <summary>
            /// Bit field representing pressed modifier keys. Alt=1, Control=2, Meta/Command=4, Shift=8 (default: 0).
            /// </summary>
            /// <value>The modifiers.</value>
            public int Modifiers { get; set; }

            /// <summary>
            /// Windows virtual key code (default: 0).
            /// </summary>
            public int WindowsVirtualKeyCode { get; set; }

            /// <summary>
            /// Unique DOM defined string value for each physical key (e.g., 'KeyA') (default: '').
            /// </summary>
            public string Code { get; set; }

            /// <summary>
            /// Unique DOM defined string value describing the meaning of the key in the context of active modifiers, keyboard layout, etc (e.g., 'AltGr') (default: '').
            /// </summary>
            public string Key { get; set; }

            /// <summary>
            /// Text as generated by processing a virtual key code with a keyboard layout. Not needed for for keyUp and rawKeyDown events (default: "").
            /// </summary>
            public string Text { get; set; }

            public string UnmodifiedText { get; set; }

            /// <summary>
            /// Whether the event was generated from auto repeat (default: false).
            /// </summary>
            public bool AutoRepeat { get; set; }

            public int Location { get; set; }

            /// <summary>
            /// Whether the event was a keypad event (default: false).
            /// </summary>
            public bool IsKeypad { get; set; }
        }

        internal class FrameRequestedNavigationResponse
        {
            public string FrameId { get; set; }

            public string Reason { get; set; }

            public string Url { get; set; }

            public string Disposition { get; set; }
        }

        internal class PageDownloadWillBeginResponse
        {
            /// <summary>
            /// Id of the frame that caused download to begin.
            /// </summary>
            public string FrameId { get; set; }

            /// <summary>
            /// Global unique identifier of the download.
            /// </summary>
            public string Guid { get; set; }

            /// <summary>
            /// URL of the resource being downloaded.
            /// </summary>
            public string Url { get; set; }

            /// <summary>
            /// Suggested file name of the resource (the actual name of the file saved on disk may differ).
            /// </summary>
            public string SuggestedFilename { get; set; }
        }

        internal class PageDownloadInProgressResponse
        {
            /// <summary>
            /// Global unique identifier of the download.
            /// </summary>
            public string Guid { get; set; }

            /// <summary>
            /// Total expected bytes to download.
            /// </summary>
            public int TotalBytes { get; set; }

            /// <summary>
            /// Total bytes received.
            /// </summary>
            public int ReceivedBytes { get; set; }

            /// <summary>
            /// Global download state.
            /// </summary>
            /// <value>The state.</value>
            public string State { get; set; }
        }

        internal class PageFileChooserOpenedResponse
        {
            public string FrameId { get; set; }

            /// <summary>
            /// Id of the backend node for the file input element.
            /// </summary>
            public int BackendNodeId { get; set; }

            /// <summary>
            /// Input mode. Allowed values: selectSingle, selectMultiple.
            /// </summary>
            /// <value>The mode.</value>
            public string Mode { get; set; }
        }

        internal class PageJavaScriptDialogClosedResponse
        {
            /// <summary>
            /// Whether dialog was confirmed.
            /// </summary>
            public bool Result { get; set; }

            /// <summary>
            /// User input in case of prompt.
            /// </summary>
            public string UserInput { get; set; }
        }

        internal class PageSetInterceptFileChooserDialogRequest
        {
            /// <summary>
            /// If true, intercepts file chooser dialog instead of showing it to the user.
            /// </summary>
            public bool Enabled { get; set; }
        }

        internal class DomSetFileInputRequest
        {
            /// <summary>
            /// Array of file paths to set
            /// </summary>
            /// <value>The files.</value>
            public string[] Files { get; set; }

            /// <summary>
            /// Identifier of the backend node.
            /// </summary>
            /// <value>The backend node identifier.</value>
            public int BackendNodeId { get; set; }
        }

        internal class StorageClearDataForOriginRequest
        {
            /// <summary>
            /// security origin
            /// </summary>
            public string Origin { get; set; }

            /// <summary>
            /// Comma separated origin names
            /// </summary>
            /// <value>The storage types.</value>
            public string StorageTypes { get; set; }
        }
    }
}
