/*
 * Runs screenshot capture on its own STA dispatcher thread and switches between a caching
 * strategy, a non-caching one or none. Init must be called first, since every other member
 * dereferences the dispatcher it creates. Each public call, and each window event from a
 * registered manager, re-enters itself on the dispatcher thread, so the manager list, window count
 * and strategy are changed there. TakeScreenshot and TakeDesktopBounds wait for their result; the
 * others are queued and return at once. Capture is active only while enabled and at least one
 * browser, WPF window or desktop application window is counted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Core.DesktopScaling;
using ArtOfTest.WebAii.DesktopAutomation;
using ArtOfTest.WebAii.Wpf;

namespace ArtOfTest.WebAii.Screenshot
{
    internal class ScreenshotTaker : IDisposable
    {
        private State state;
        private DesktopBounds desktopBounds;
        private Dispatcher dispatcher;
        private Thread thread;
        /// <summary>
        /// Net count of browsers, WPF windows and desktop application windows added minus removed
        /// across all managers, held in a byte (0 to 255).
        /// </summary>
        private byte activeRecorders;
        private bool enabled;
        private bool useSceenshotCache;
        private IScreenshotStrategy strategy;
        /// <summary>
        /// Managers whose window events are counted; CacheStrategy copies this list when it is
        /// created.
        /// </summary>
        private List<Manager> managers = new List<Manager>();

        public ScreenshotTaker()
        {
        }

        /// <summary>
        /// Starts the dispatcher thread and blocks until it is pumping. The queued action runs only
        /// once Dispatcher.Run starts, so the event is set when the loop is live and the dispatcher
        /// field is assigned. The thread gets a 256 KB stack and is an STA background thread, so it
        /// does not keep the process alive.
        /// </summary>
        public void Init()
        {
            AutoResetEvent dispatcherStartedEvent = new AutoResetEvent(false);
            thread = new Thread(() =>
            {
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        dispatcher = Dispatcher.CurrentDispatcher;
                    }
                    catch (Exception)
                    {
                    }
                    dispatcherStartedEvent.Set();
                }));
                Dispatcher.Run();
            }, 262144);
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            dispatcherStartedEvent.WaitOne();
        }

        /// <summary>
        /// Off the dispatcher thread, the call is queued and returns before the manager is added,
        /// so events raised in between are not counted.
        /// </summary>
        public void RegisterManager(Manager manager)
        {
            if (dispatcher.CheckAccess())
            {
                managers.Add(manager);
                manager.BrowserAdded += Manager_BrowserAdded;
                manager.BrowserRemoved += Manager_BrowserRemoved;
                manager.WpfWindowConnected += Manager_WpfWindowConnected;
                manager.WpfWindowDisconnected += Manager_WpfWindowDisconnected;
                manager.DesktopApplicationWindowAdded += Manager_DesktopApplicationWindowAdded;
                manager.DesktopApplicationWindowRemoved += Manager_DesktopApplicationWindowRemoved;
                return;
            }
            dispatcher.BeginInvoke(new Action<Manager>(RegisterManager), manager);
        }

        /// <summary>
        /// Removing a manager does not lower the count of windows it added earlier.
        /// </summary>
        public void DeregisterManager(Manager manager)
        {
            if (dispatcher.CheckAccess())
            {
                managers.Remove(manager);
                manager.BrowserAdded -= Manager_BrowserAdded;
                manager.BrowserRemoved -= Manager_BrowserRemoved;
                manager.WpfWindowConnected -= Manager_WpfWindowConnected;
                manager.WpfWindowDisconnected -= Manager_WpfWindowDisconnected;
                manager.DesktopApplicationWindowAdded -= Manager_DesktopApplicationWindowAdded;
                manager.DesktopApplicationWindowRemoved -= Manager_DesktopApplicationWindowRemoved;
                return;
            }
            dispatcher.BeginInvoke(new Action<Manager>(DeregisterManager), manager);
        }

        /// <summary>
        /// Runs the strategy synchronously on the dispatcher thread and wraps its image, which is
        /// null when disabled or nothing is found, together with the current bounds. The caller
        /// owns the returned ScreenshotData and should dispose it.
        /// </summary>
        public ScreenshotData TakeScreenshot(Window window, Rectangle area, DateTime time)
        {
            if (dispatcher.CheckAccess())
            {
                return new ScreenshotData(strategy?.GetScreenshot(window, area, time), desktopBounds);
            }
            return (ScreenshotData)dispatcher.Invoke(
                new Func<Window, Rectangle, DateTime, ScreenshotData>(TakeScreenshot), window, area, time);
        }

        public DesktopBounds TakeDesktopBounds()
        {
            if (dispatcher.CheckAccess())
            {
                return desktopBounds;
            }
            return dispatcher.Invoke<DesktopBounds>(new Func<DesktopBounds>(TakeDesktopBounds));
        }

        public void Pin(Rectangle area, DateTime timestamp)
        {
            if (dispatcher.CheckAccess())
            {
                strategy?.PinArea(area, timestamp);
                return;
            }
            dispatcher.BeginInvoke(new Action<Rectangle, DateTime>(Pin), area, timestamp);
        }

        public void InvalidatePinnedScreenshot()
        {
            if (dispatcher.CheckAccess())
            {
                strategy?.InvalidatePinnedArea();
                return;
            }
            dispatcher.BeginInvoke(new Action(InvalidatePinnedScreenshot));
        }

        /// <summary>
        /// A change of the cache flag while capture is active swaps the strategy.
        /// </summary>
        public void UpdateSettings(bool enable, bool cacheScreenshots)
        {
            if (dispatcher.CheckAccess())
            {
                enabled = enable;
                useSceenshotCache = cacheScreenshots;
                CheckAndUpdateState();
                return;
            }
            dispatcher.BeginInvoke(new Action<bool, bool>(UpdateSettings), enable, cacheScreenshots);
        }

        /// <summary>
        /// Queues the dispatcher shutdown, then deactivates the strategy directly on the calling
        /// thread.
        /// </summary>
        public void Dispose()
        {
            dispatcher?.BeginInvokeShutdown(DispatcherPriority.Normal);
            strategy?.Deactivate();
            strategy = null;
            state = State.Disabled;
        }

        /// <summary>
        /// Example: enabled with caching on and one browser open gives UseCacheStrategy. Nothing is
        /// rebuilt when the state is unchanged.
        /// </summary>
        private void CheckAndUpdateState()
        {
            State newState = State.Disabled;
            if (enabled && activeRecorders > 0)
            {
                newState = useSceenshotCache ? State.UseCacheStrategy : State.UseNoCacheStrategy;
            }
            if (newState != state)
            {
                UpdateState(newState);
            }
        }

        /// <summary>
        /// The old strategy is always deactivated before the new one is made, which stops the cache
        /// timer and releases its images. Bounds are refreshed for each new strategy; a
        /// non-positive width or height is logged, and the strategy stays assigned but not
        /// activated.
        /// </summary>
        private void UpdateState(State newState)
        {
            state = newState;
            strategy?.Deactivate();
            switch (state)
            {
                case State.Disabled:
                    strategy = null;
                    break;
                case State.UseNoCacheStrategy:
                    strategy = new NoCacheStrategy();
                    break;
                case State.UseCacheStrategy:
                    strategy = new CacheStrategy(dispatcher, managers);
                    break;
            }
            if (strategy == null)
            {
                return;
            }

            desktopBounds = MonitorUtils.GetDesktopBounds();
            int width = desktopBounds.VirtualDesktopRectangle.Width;
            int height = desktopBounds.VirtualDesktopRectangle.Height;
            if (width <= 0 || height <= 0)
            {
                TraceInfo.Framework.WriteLine(string.Format("Error: StartScreenCapturing width: '{0}', height '{1}; ", width, height));
                return;
            }
            strategy.Activate(desktopBounds);
        }

        /// <summary>
        /// Each window event from any registered manager moves the counter by one. These handlers
        /// may run on other threads, which is why the counter methods marshal themselves.
        /// </summary>
        private void Manager_WpfWindowConnected(object sender, GenericEventArgs<WpfWindow> e)
        {
            IncreaseRecorders();
        }

        private void Manager_WpfWindowDisconnected(object sender, GenericEventArgs<WpfWindow> e)
        {
            DecreaseRecorders();
        }

        private void Manager_BrowserAdded(object sender, GenericEventArgs<Browser> e)
        {
            IncreaseRecorders();
        }

        private void Manager_BrowserRemoved(object sender, GenericEventArgs<Browser> e)
        {
            DecreaseRecorders();
        }

        private void Manager_DesktopApplicationWindowAdded(DesktopApplicationWindow desktopAppWindow)
        {
            IncreaseRecorders();
        }

        private void Manager_DesktopApplicationWindowRemoved(DesktopApplicationWindow desktopAppWindow)
        {
            DecreaseRecorders();
        }

        /// <summary>
        /// After each change the state is re-checked, so the first counted window starts capture
        /// and the last one removed stops it.
        /// </summary>
        private void IncreaseRecorders()
        {
            if (dispatcher.CheckAccess())
            {
                activeRecorders++;
                CheckAndUpdateState();
                return;
            }
            dispatcher.BeginInvoke(new Action(IncreaseRecorders));
        }

        private void DecreaseRecorders()
        {
            if (dispatcher.CheckAccess())
            {
                activeRecorders--;
                CheckAndUpdateState();
                return;
            }
            dispatcher.BeginInvoke(new Action(DecreaseRecorders));
        }

        private enum State
        {
            Disabled = 0,
            UseNoCacheStrategy = 1,
            UseCacheStrategy = 2,
        }
    }
}
