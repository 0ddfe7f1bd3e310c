/*
 * Handles navigation into a radial menu item. Given a NavigateContext, it recomputes the start
 * angle from the target item's segment, asks the menu model to switch views, and then raises the
 * Navigated routed event. Any other parameter makes CanExecute false and Execute a no-op.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Input;

namespace Telerik.Windows.Controls.RadialMenu.Commands
{
    internal class NavigateCommand : RadialMenuCommand
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is NavigateContext;
        }

        public override void Execute(object parameter)
        {
            base.Execute(parameter);
            NavigateContext context = parameter as NavigateContext;
            if (context == null)
            {
                return;
            }
            // The angle is replaced only when the target item has a segment in the content ring;
            // otherwise the context's own start angle is kept.
            context.StartAngle = CalculateStartAngle(context.MenuItemTarget, context.StartAngle);

            this.Owner.Model.NavigateToView(context, context.IsBackButtonPressed);
            this.Owner.RaiseRoutedEvent(RadRadialMenu.NavigatedEvent);
        }

        /// <summary>
        /// Finds the content ring segment whose target is this item and derives the next level's
        /// start angle from that segment's start angle and the item's child count.
        /// </summary>
        private static double CalculateStartAngle(RadRadialMenuItem menuItem, double currentStartAngle)
        {
            if (menuItem != null && menuItem.Menu != null && menuItem.Menu.Model != null && menuItem.Menu.Model.ContentRing != null && menuItem.Menu.Model.ContentRing.Segments != null)
            {
                RadialSegment rs = menuItem.Menu.Model.ContentRing.Segments.FirstOrDefault(p => p.TargetItem == menuItem);
                if (rs != null)
                {
                    double newAngle = RadRadialMenu.GetNextLevelStartAngle(rs.LayoutSlot.StartAngle, menuItem.ChildItems.Count);
                    return newAngle;
                }
            }

            return currentStartAngle;
        }
    }
}
