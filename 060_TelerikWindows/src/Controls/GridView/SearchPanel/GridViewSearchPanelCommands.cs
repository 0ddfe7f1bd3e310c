/*
 * Exposes the search panel's routed commands as RoutedUICommand instances that are created on
 * first request and cached per CommandId. The backing array is sized from the number of CommandId
 * names, so each enum member has exactly one slot and one cached command.
 */
using System;
using System.Windows.Input;

namespace Telerik.Windows.Controls.GridView.SearchPanel
{
    /// <summary>
    /// Represents the set of available commands for GridViewSearchPanel.
    /// </summary>
    public static class GridViewSearchPanelCommands
    {
        private static readonly int CommandsCount = Enum.GetNames(typeof(CommandId)).Length;
        private static readonly RoutedUICommand[] InternalCommands = new RoutedUICommand[CommandsCount];

        private enum CommandId
        {
            ClearSearchValue,
        }

        public static ICommand ClearSearchValue
        {
            get
            {
                return EnsureCommand(CommandId.ClearSearchValue);
            }
        }

        private static RoutedUICommand EnsureCommand(CommandId commandId)
        {
            int commandIndex = (int)commandId;

            // The lock makes concurrent first requests create only one instance per command. Every
            // caller therefore gets the same object that the class command bindings match.
            lock (InternalCommands.SyncRoot)
            {
                if (InternalCommands[commandIndex] == null)
                {
                    InternalCommands[commandIndex] = new RoutedUICommand(GetUIText(commandId), commandId.ToString(), typeof(GridViewSearchPanelCommands));
                }
            }

            return InternalCommands[commandIndex];
        }

        private static string GetUIText(CommandId commandId)
        {
            switch (commandId)
            {
                case CommandId.ClearSearchValue:
                    return "Clear search value";
            }

            // Any member without a case gets empty UI text.
            return string.Empty;
        }
    }
}
