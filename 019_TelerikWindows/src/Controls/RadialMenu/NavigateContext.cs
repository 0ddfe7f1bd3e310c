/*
 * Carries a navigation request for the radial menu: the item to navigate to and the item it comes
 * from, plus the start angle and back-button flag used internally.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Telerik.Windows.Controls.RadialMenu
{
    public class NavigateContext
    {
        /// <summary>
        /// The source defaults to the target's parent item; with a null target, both stay null.
        /// </summary>
        public NavigateContext(RadRadialMenuItem menuItem)
        {
            this.MenuItemTarget = menuItem;
            if (this.MenuItemTarget != null)
            {
                this.MenuItemSource = this.MenuItemTarget.ParentItem;
            }
        }

        internal NavigateContext()
        {
        }

        public RadRadialMenuItem MenuItemTarget { get; internal set; }

        public RadRadialMenuItem MenuItemSource { get; internal set; }

        internal double StartAngle { get; set; }

        internal bool IsBackButtonPressed { get; set; }
    }
}
