/*
 * Menu command that can always execute and opens the radial menu by setting IsOpen after the base
 * execute runs.
 */
namespace Telerik.Windows.Controls.RadialMenu.Commands
{
    internal class OpenMenuCommand : RadialMenuCommand
    {
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            base.Execute(parameter);
            this.Owner.IsOpen = true;

        }
    }
}
