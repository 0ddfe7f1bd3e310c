/*
 * Provides the radial menu's Show and Hide routed UI commands. Each is created lazily in a shared
 * array indexed by the private command id enum.
 */
using System.Windows.Input;
using System.Windows.Controls;
using System;

namespace Telerik.Windows.Controls
{
    public static class RadialMenuCommands
    {
        public static RoutedUICommand Show
        {
            get
            {
                return EnsureCommand(CommandId.Show);
            }
        }

        public static RoutedUICommand Hide
        {
            get
            {
                return EnsureCommand(CommandId.Hide);
            }
        }

        /// <summary>
        /// Ids outside the array return null. Under a lock on the array, the first request creates
        /// a command named after the enum value; later requests reuse it and reset its Text to that
        /// name, so each id always yields the same instance.
        /// </summary>
        private static RoutedUICommand EnsureCommand(CommandId commandId)
        {
            if ((byte)commandId < 0 || (byte)commandId >= CommandsCount)
            {
                return null;
            }

            lock (InternalCommands.SyncRoot)
            {
                if (InternalCommands[(byte)commandId] == null)
                {
                    var command = new RoutedUICommand(commandId.ToString(), commandId.ToString(), typeof(RadialMenuCommands));

                    InternalCommands[(byte)commandId] = command;
                }
                else
                {
                    InternalCommands[(byte)commandId].Text = commandId.ToString();
                }
            }

            return InternalCommands[(byte)commandId];
        }

        private static int CountCommands()
        {
            return Enum.GetNames(typeof(CommandId)).Length;
        }

        private enum CommandId : byte
        {
            Show,
            Hide
        }

        /// <summary>
        /// Sized from the enum's member count, which is two for Show and Hide. InternalCommands
        /// must be declared after it, because static field initializers run in textual order.
        /// </summary>
        private readonly static int CommandsCount = CountCommands();
        private readonly static RoutedUICommand[] InternalCommands = new RoutedUICommand[CommandsCount];
    }
}
