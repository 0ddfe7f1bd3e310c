/*
 * Delivers mouse clicks, wheel turns and hovers to the last active CDP-managed browser as page
 * commands with comma-separated data, instead of moving the desktop cursor. A click first ensures
 * focus, swaps buttons to match the system setting, waits after a Chromium navigation when needed,
 * and honours the execution delay. Wheel deltas larger than 120 are split into repeated 120-unit
 * steps by calling Click again. The cursor-related queries return empty values.
 */
using System.Drawing;
using System.Windows.Forms;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Win32;

namespace ArtOfTest.WebAii.Headless
{
    /// <summary>
    /// Mouse that sends mouse events to the last active headless browser
    /// instead of the desktop.
    /// </summary>
    internal class HeadlessMouse : Mouse
    {
        internal HeadlessMouse(Desktop desktop) : base(desktop)
        {
        }

        internal override void ClickImpl(MouseClickType clickType, int x, int y, int wheelDelta = 120, bool relativeCoordinates = true)
        {
            if (!_desktop.EnsureBrowserOnFocusIfPossible())
                return;

            // When the user has swapped the mouse buttons, left and right are exchanged here;
            // other click types pass through unchanged.
            if (SystemInformation.MouseButtonsSwapped)
            {
                switch (clickType)
                {
                    case MouseClickType.LeftClick:
                        clickType = MouseClickType.RightClick;
                        break;
                    case MouseClickType.RightClick:
                        clickType = MouseClickType.LeftClick;
                        break;
                }
            }

            // This browser is used only for the post-navigation wait, while the command itself
            // still goes to the last active CDP-managed browser. When that browser is missing or
            // is a frame, the manager's active browser is used instead.
            var lastBrowser = _desktop.LastActiveCDPManagedBrowser;
            if (lastBrowser == null || lastBrowser.IsFrame)
                lastBrowser = (_desktop?.Manager ?? Manager.Current)?.ActiveBrowser;
            if (lastBrowser != null && lastBrowser.ResetWaitAfterChromiumNavigation())
            {
                System.Threading.Thread.Sleep(500);
            }

            _desktop.ValidateMouseLocationIfNeeded(new Point(x, y));

            // Saved so that the wheel split can set the delay to zero for its steps and restore it
            // afterwards.
            var nOriginalExecutionDelay = Manager.Current.Settings.ExecutionDelay;
            string dataValue = null;
            var coordinateType = relativeCoordinates ? "R" : "A";

            // Wheel is special case: large deltas are sent as separate single wheel steps.
            switch (clickType)
            {
                case MouseClickType.Wheel:
                    // For larger wheel movements, the inner calls send steps of 120 each.
                    // ExecutionDelay is set to 0 so each recursive step does not add that delay.
                    // For example, a delta of 300 sends two steps, plus a third for the remaining
                    // 60, which makes 300 in total.
                    if (System.Math.Abs(wheelDelta) > 120)
                    {
                        Manager.Current.Settings.ExecutionDelay = 0;
                        for (int i = 0; i < System.Math.Abs(wheelDelta) / 120; i++)
                        {
                            Click(MouseClickType.Wheel, x, y, wheelDelta > 0 ? 120 : -120);
                            System.Threading.Thread.Sleep(50);
                        }
                        // In C#, % keeps the sign of the dividend, so a delta of -250 sends two
                        // -120 steps and then -10.
                        if (System.Math.Abs(wheelDelta) % 120 > 0)
                        {
                            // Any remainder is sent as a partial delta.
                            Click(MouseClickType.Wheel, x, y, wheelDelta % 120);
                        }
                        // dataValue stays null on this path, so nothing more is sent below, and
                        // the restored delay is applied once after all the steps.
                        Manager.Current.Settings.ExecutionDelay = nOriginalExecutionDelay;
                    }
                    else
                    {
                        dataValue = string.Format("{0},{1},{2},{3},{4}", coordinateType, clickType, x, y, wheelDelta);
                    }
                    break;
                default:
                    // The data is the coordinate type, the click type name, x, y and the wheel
                    // delta, for example "R,LeftClick,10,20,120". The delta is included even for
                    // clicks that are not wheel turns.
                    dataValue = string.Format("{0},{1},{2},{3},{4}", coordinateType, clickType, x, y, wheelDelta);
                    break;
            }

            if (Manager.Current.Settings.ExecutionDelay > 0)
            {
                System.Threading.Thread.Sleep(Manager.Current.Settings.ExecutionDelay);
            }

            if (dataValue != null)
            {
                var requestMessage = new BrowserCommand(BrowserCommandType.Page,
                                                           BrowserInformationType.None,
                                                           BrowserActionType.SendMouse,
                                                           dataValue,
                                                           null
                                           );
                _desktop.LastActiveCDPManagedBrowser?.ExecuteCommand(requestMessage);
                // The DOM refresh follows only a sent command, not the outer call of a split wheel
                // turn.
                _desktop.AutoRefreshDomIfNeeded();
            }
        }

        public override Point DetectHotSpot(
                                            Rectangle rectangle,
                                            System.Windows.Forms.Cursor hotSpotCursor,
                                            int radius)
        {
            // Callers get Point.Empty whatever the rectangle, cursor or radius.
            return Point.Empty;
        }

        public override System.IntPtr GetCursorHandle()
        {
            // Gives IntPtr.Zero rather than a real cursor handle.
            return System.IntPtr.Zero;
        }

        internal override void HoverOver(int x, int y, bool useExecutionDelay = true, bool relativeCoordinates = true)
        {
            if (!_desktop.EnsureBrowserOnFocusIfPossible())
                return;

            _desktop.ValidateMouseLocationIfNeeded(new Point(x, y));
            // Unlike a click, a hover can skip the execution delay, and no DOM refresh follows it.
            if (useExecutionDelay && Manager.Current.Settings.ExecutionDelay > 0)
            {
                System.Threading.Thread.Sleep(Manager.Current.Settings.ExecutionDelay);
            }
            var coordinateType = relativeCoordinates ? "R" : "A";
            // The hover data is the coordinate type, x and y, for example "R,10,20".
            var requestMessage = new BrowserCommand(BrowserCommandType.Page,
                                               BrowserInformationType.None,
                                               BrowserActionType.SendMouseHover,
                                               string.Format("{0},{1},{2}", coordinateType, x, y),
                                               null);
            _desktop.LastActiveCDPManagedBrowser?.ExecuteCommand(requestMessage);
        }

    }
}
