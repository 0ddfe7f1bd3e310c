/*
 * Exposes the wizard's five navigation commands as shared, lazily created RoutedUICommand
 * instances. Each public property maps to a CommandId and calls EnsureCommand, which builds the
 * command on first request and caches it in an array slot indexed by the enum value. Later
 * requests return that same cached instance. Display text comes from GetUIText, the command name
 * from the enum member's name, and the owner type is RadWizardCommands.
 */
using System.Windows.Input;

namespace Telerik.Windows.Controls.Wizard
{
    /// <summary>
    /// Provides commands applicable to RadWizard control.
    /// </summary>
    public static class RadWizardCommands
    {
        /// <summary>
        /// Members are consecutive from zero, so each value doubles as an index into
        /// InternalCommands.
        /// </summary>
        private enum CommandId
        {
            MoveCurrentToNext,
            MoveCurrentToPrevious,
            Cancel,
            Finish,
            Help
        }

        /// <summary>
        /// Counts the enum's names (five here), so adding a CommandId member grows the cache array
        /// to match.
        /// </summary>
        private static readonly int CommandsCount = System.Enum.GetNames(typeof(CommandId)).Length;
        /// <summary>
        /// Every slot starts null and is filled on the first request for that command.
        /// </summary>
        private static readonly RoutedUICommand[] InternalCommands = new RoutedUICommand[CommandsCount];

        /// <summary>
        /// Gets the MoveCurrentToNext command.
        /// </summary>
        public static ICommand MoveCurrentToNext
        {
            get
            {
                return EnsureCommand(CommandId.MoveCurrentToNext);
            }
        }

        /// <summary>
        /// Gets the MoveCurrentToPrevious command.
        /// </summary>
        public static ICommand MoveCurrentToPrevious
        {
            get
            {
                return EnsureCommand(CommandId.MoveCurrentToPrevious);
            }
        }

        /// <summary>
        /// Gets the Finish command.
        /// </summary>
        public static ICommand Finish
        {
            get
            {
                return EnsureCommand(CommandId.Finish);
            }
        }

        /// <summary>
        /// Gets the Cancel command.
        /// </summary>
        public static ICommand Cancel
        {
            get
            {
                return EnsureCommand(CommandId.Cancel);
            }
        }

        /// <summary>
        /// Gets the Help command.
        /// </summary>
        public static ICommand Help
        {
            get
            {
                return EnsureCommand(CommandId.Help);
            }
        }

        /// <summary>
        /// For example, Cancel is 2, so the first Cancel request creates a command with text
        /// "Cancel" and name "Cancel" in slot 2. The lock keeps two racing first requests from
        /// creating two different instances, so bindings made against one instance keep matching.
        /// </summary>
        private static RoutedUICommand EnsureCommand(CommandId commandId)
        {
            var idx = (int)commandId;

            lock (InternalCommands.SyncRoot)
            {
                if (InternalCommands[idx] == null)
                {
                    var command = new RoutedUICommand(GetUIText(commandId), commandId.ToString(), typeof(RadWizardCommands));
                    InternalCommands[idx] = command;
                }
            }

            // Read outside the lock; once a slot is set, nothing here resets it.
            return InternalCommands[idx];
        }

        /// <summary>
        /// Any value without a case gets an empty string as its text.
        /// </summary>
        private static string GetUIText(CommandId commandId)
        {
            switch (commandId)
            {
                case CommandId.MoveCurrentToNext:
                    return "Move to next";
                case CommandId.MoveCurrentToPrevious:
                    return "Move to previous";
                case CommandId.Finish:
                    return "Finish";
                case CommandId.Cancel:
                    return "Cancel";
                case CommandId.Help:
                    return "Help";
                default:
                    return string.Empty;
            }
        }
    }
}
