/*
 * Navigates one level up in the radial menu using the stacks of visited items and start angles
 * kept in the menu's view state.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Input;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Controls.RadialMenu.Commands
{
    internal class NavigateBackCommand : RadialMenuCommand
    {
        /// <summary>
        /// Executable only while at least one level has been entered.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            return this.Owner.Model.ViewState.MenuLevels.Count > 0;
        }

        public override void Execute(object parameter)
        {
            base.Execute(parameter);

            Stack<RadRadialMenuItem> menuLevel = this.Owner.Model.ViewState.MenuLevels;

            if (menuLevel.Count > 0)
            {
                // Pops the current level and peeks the new top as the destination, where null
                // means the root. The matching last start angle is dropped, and the previous one,
                // or 0 when none remain, becomes the start angle. At the root, the menu button
                // returns to its normal look.
                RadRadialMenuItem itemToPop = menuLevel.Pop();
                RadRadialMenuItem itemToNavigate = menuLevel.FirstOrDefault();

                List<double> startAngleLevels = this.Owner.Model.ViewState.StartAngleLevels;
                startAngleLevels.RemoveAt(startAngleLevels.Count - 1);
                double startAngle = startAngleLevels.LastOrDefault();

                this.Owner.RaiseNavigateCommand(itemToNavigate, itemToPop, startAngle, true);

                if (itemToNavigate == null)
                {
                    this.Owner.MenuButton.TransformToNormal();
                }
            }
        }


    }
}
