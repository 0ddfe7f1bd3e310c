namespace Telerik.Windows.Controls
{
    using System.Windows.Input;

    /// <summary>
    /// Provides static commands for RadComboBox.
    /// </summary>
    public static class RadComboBoxCommands
    {
        private enum CommandId : byte
        {
            SelectAll,
            UnselectAll,
            ToggleSelectAll,
        }

        /// <summary>
        /// Must equal the number of CommandId values, since it sizes the cache and bounds the index
        /// check.
        /// </summary>
        private const int CommandsCount = 3;

        private static readonly RoutedUICommand[] InternalCommands = new RoutedUICommand[CommandsCount];

        /// <summary>
        /// A command that selects all items in the drop down list.
        /// </summary>
        public static RoutedUICommand SelectAll
        {
            get
            {
                return EnsureCommand(CommandId.SelectAll);
            }
        }

        /// <summary>
        /// A command that unselects all items in the drop down list.
        /// </summary>
        public static RoutedUICommand UnselectAll
        {
            get
            {
                return EnsureCommand(CommandId.UnselectAll);
            }
        }

        /// <summary>
        /// A command that toggles the select all checkbox.
        /// </summary>
        public static RoutedUICommand ToggleSelectAll
        {
            get
            {
                return EnsureCommand(CommandId.ToggleSelectAll);
            }
        }

        /// <summary>
        /// Returns the command which is related with the particular command id.
        /// </summary>
        /// <param name="commandId">The command ID which identify the command.</param>
        /// <returns>The related command.</returns>
        private static RoutedUICommand EnsureCommand(CommandId commandId)
        {
            // A byte-backed enum never gives a negative index, so only the upper bound can fail,
            // for a value outside the declared members.
            int index = (byte)commandId;
            if (index < 0 || index >= CommandsCount)
            {
                return null;
            }

            // Commands are built lazily and only once, so every caller gets the same instance even
            // from several threads.
            lock (InternalCommands.SyncRoot)
            {
                if (InternalCommands[index] == null)
                {
                    // The command name is the enum member name, while the text comes from
                    // localization.
                    RoutedUICommand newCommand = new RoutedUICommand(GetUIText(commandId), commandId.ToString(), typeof(RadComboBoxCommands));
                    InternalCommands[index] = newCommand;
                }
            }

            return InternalCommands[index];
        }

        private static string GetUIText(CommandId commandId)
        {
            string stringId = string.Empty;

            switch (commandId)
            {
                case CommandId.SelectAll:
                    // When no localized string is found, the command name is used as its text.
                    stringId = LocalizationManager.GetString("SelectAll") ?? "SelectAll";
                    break;
                case CommandId.UnselectAll:
                    stringId = LocalizationManager.GetString("UnselectAll") ?? "UnselectAll";
                    break;
                case CommandId.ToggleSelectAll:
                    stringId = LocalizationManager.GetString("ToggleSelectAll") ?? "ToggleSelectAll";
                    break;
            }

            // Stays empty only for an id not covered by the switch, so the result is never null.
            if (stringId == null)
            {
                stringId = string.Empty;
            }

            return stringId;
        }
    }
}
