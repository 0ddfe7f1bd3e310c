namespace Telerik.Windows.Controls.RibbonView
{
    using System.Windows.Input;

    /// <summary>
    /// The ribbon's own commands: minimize the ribbon, move the quick-access tool bar, close the backstage.
    /// </summary>
    public static class RibbonCommands
    {
        public static readonly RoutedUICommand MinimizeRibbonCommand = new RoutedUICommand("Minimize the Ribbon", "MinimizeRibbon", typeof(RibbonCommands));

        public static readonly RoutedUICommand ToggleQATPositionCommand = new RoutedUICommand("Show Quick Access Toolbar Below the Ribbon", "ToggleQATPosition", typeof(RibbonCommands));

        public static readonly RoutedUICommand CloseBackstage = new RoutedUICommand("Close Backstage", "CloseBackstage", typeof(RibbonCommands));
    }
}
