/*
 * Extension methods on the mouse that focus a desktop element and then click it at the center of
 * its screen rectangle, optionally shifted by an offset, and block for a delay afterwards. The
 * control overloads forward the control's element to the element overloads.
 */
using ArtOfTest.WebAii.DesktopAutomation.Controls;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.DesktopAutomation
{
    public static class MouseExtensions
    {
        public static void Click(this ArtOfTest.WebAii.Win32.Mouse mouse, DesktopElement element, ArtOfTest.WebAii.Core.MouseClickType clickType = ArtOfTest.WebAii.Core.MouseClickType.LeftClick, int delay = 500)
        {
            element.SetFocus();

            var elementRect = element.GetScreenRectangle();
            // Integer division rounds the center down, so X 100 and width 51 give 125.
            int clickX = elementRect.X + (elementRect.Width / 2);
            int clickY = elementRect.Y + (elementRect.Height / 2);
            mouse.Click(clickType, clickX, clickY);

            // The caller regains control only after delay milliseconds have passed since the
            // click.
            System.Threading.Thread.Sleep(delay);
        }

        public static void Click(this ArtOfTest.WebAii.Win32.Mouse mouse, DesktopElement element, ArtOfTest.WebAii.Core.MouseClickType clickType, int xOffset, int yOffset, int delay = 500)
        {
            element.SetFocus();

            var elementRect = element.GetScreenRectangle();
            // Offsets are measured from the center, not the corner: a rectangle at X 100 with
            // width 50 and xOffset -10 is clicked at 115.
            int clickX = elementRect.X + (elementRect.Width / 2) + xOffset;
            int clickY = elementRect.Y + (elementRect.Height / 2) + yOffset;
            mouse.Click(clickType, clickX, clickY);

            System.Threading.Thread.Sleep(delay);
        }

        public static void Click(this ArtOfTest.WebAii.Win32.Mouse mouse, DesktopControl control, ArtOfTest.WebAii.Core.MouseClickType clickType = ArtOfTest.WebAii.Core.MouseClickType.LeftClick, int delay = 500)
        {
            mouse.Click(control.Element, clickType, delay);
        }

        public static void Click(this ArtOfTest.WebAii.Win32.Mouse mouse, DesktopControl control, ArtOfTest.WebAii.Core.MouseClickType clickType, int xOffset, int yOffset, int delay = 500)
        {
            mouse.Click(control.Element, clickType, xOffset, yOffset, delay);
        }

    }
}
