/*
 * Menu command that can always execute and closes the radial menu by clearing IsOpen after the
 * base execute runs.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Input;

namespace Telerik.Windows.Controls.RadialMenu.Commands
{
    internal class CloseMenuCommand : RadialMenuCommand
    {
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            base.Execute(parameter);
            this.Owner.IsOpen = false;
        }
    }
}
