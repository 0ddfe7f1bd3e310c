using System;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents the set of available commands for RadGridView.
    /// </summary>
    public static class RadGridViewCommands
    {
        private static readonly int CommandsCount = Enum.GetNames(typeof(CommandId)).Length;
        private static readonly RoutedUICommand[] InternalCommands = new RoutedUICommand[CommandsCount];

        private enum CommandId
        {
            ActivateRow,
            BeginEdit,
            BeginInsert,
            CancelCellEdit,
            CancelRowEdit,
            CloseSearchPanel,
            CollapseHierarchyItem,
            CommitCellEdit,
            CommitEdit,
            Copy,
            Delete,
            ExpandHierarchyItem,
            ExtendSelectionToCurrentUnit,
            MoveBottom,
            MoveDown,
            MoveEnd,
            MoveFirst,
            MoveHome,
            MoveLast,
            MoveLeft,
            MoveNext,
            MovePageDown,
            MovePageUp,
            MovePrevious,
            MoveRight,
            MoveTop,
            MoveUp,
            Paste,
            Search,
            SearchByText,
            SelectCurrentItem,
            SelectCurrentUnit,
            TogglePinnedRowState
        }

        public static ICommand ActivateRow
        {
            get
            {
                return EnsureCommand(CommandId.ActivateRow);
            }
        }

        public static ICommand BeginEdit
        {
            get
            {
                return EnsureCommand(CommandId.BeginEdit);
            }
        }

        public static ICommand BeginInsert
        {
            get
            {
                return EnsureCommand(CommandId.BeginInsert);
            }
        }

        public static ICommand CancelCellEdit
        {
            get
            {
                return EnsureCommand(CommandId.CancelCellEdit);
            }
        }

        public static ICommand CancelRowEdit
        {
            get
            {
                return EnsureCommand(CommandId.CancelRowEdit);
            }
        }

        public static ICommand CloseSearchPanel
        {
            get
            {
                return EnsureCommand(CommandId.CloseSearchPanel);
            }
        }

        public static ICommand CollapseHierarchyItem
        {
            get
            {
                return EnsureCommand(CommandId.CollapseHierarchyItem);
            }
        }

        public static ICommand CommitCellEdit
        {
            get
            {
                return EnsureCommand(CommandId.CommitCellEdit);
            }
        }

        public static ICommand CommitEdit
        {
            get
            {
                return EnsureCommand(CommandId.CommitEdit);
            }
        }

        public static ICommand Copy
        {
            get
            {
                return EnsureCommand(CommandId.Copy);
            }
        }

        public static ICommand Delete
        {
            get
            {
                return EnsureCommand(CommandId.Delete);
            }
        }

        public static ICommand ExpandHierarchyItem
        {
            get
            {
                return EnsureCommand(CommandId.ExpandHierarchyItem);
            }
        }

        public static ICommand ExtendSelectionToCurrentUnit
        {
            get
            {
                return EnsureCommand(CommandId.ExtendSelectionToCurrentUnit);
            }
        }

        public static ICommand MoveBottom
        {
            get
            {
                return EnsureCommand(CommandId.MoveBottom);
            }
        }

        public static ICommand MoveDown
        {
            get
            {
                return EnsureCommand(CommandId.MoveDown);
            }
        }

        public static ICommand MoveEnd
        {
            get
            {
                return EnsureCommand(CommandId.MoveEnd);
            }
        }

        public static ICommand MoveFirst
        {
            get
            {
                return EnsureCommand(CommandId.MoveFirst);
            }
        }

        public static ICommand MoveHome
        {
            get
            {
                return EnsureCommand(CommandId.MoveHome);
            }
        }

        public static ICommand MoveLast
        {
            get
            {
                return EnsureCommand(CommandId.MoveLast);
            }
        }

        public static ICommand MoveLeft
        {
            get
            {
                return EnsureCommand(CommandId.MoveLeft);
            }
        }

        public static ICommand MoveNext
        {
            get
            {
                return EnsureCommand(CommandId.MoveNext);
            }
        }

        public static ICommand MovePageDown
        {
            get
            {
                return EnsureCommand(CommandId.MovePageDown);
            }
        }

        public static ICommand MovePageUp
        {
            get
            {
                return EnsureCommand(CommandId.MovePageUp);
            }
        }

        public static ICommand MovePrevious
        {
            get
            {
                return EnsureCommand(CommandId.MovePrevious);
            }
        }

        public static ICommand MoveRight
        {
            get
            {
                return EnsureCommand(CommandId.MoveRight);
            }
        }

        public static ICommand MoveTop
        {
            get
            {
                return EnsureCommand(CommandId.MoveTop);
            }
        }

        public static ICommand MoveUp
        {
            get
            {
                return EnsureCommand(CommandId.MoveUp);
            }
        }

        public static ICommand Paste
        {
            get
            {
                return EnsureCommand(CommandId.Paste);
            }
        }

        public static ICommand Search
        {
            get
            {
                return EnsureCommand(CommandId.Search);
            }
        }

        public static ICommand SearchByText
        {
            get
            {
                return EnsureCommand(CommandId.SearchByText);
            }
        }

        public static ICommand SelectCurrentItem
        {
            get
            {
                return EnsureCommand(CommandId.SelectCurrentItem);
            }
        }

        public static ICommand SelectCurrentUnit
        {
            get
            {
                return EnsureCommand(CommandId.SelectCurrentUnit);
            }
        }

        public static ICommand TogglePinnedRowState
        {
            get
            {
                return EnsureCommand(CommandId.TogglePinnedRowState);
            }
        }

        /// <summary>
        /// Commands are made on first use under a lock, so every caller gets the same instance.
        /// </summary>
        private static RoutedUICommand EnsureCommand(CommandId commandId)
        {
            int commandIndex = (int)commandId;

            lock (InternalCommands.SyncRoot)
            {
                if (InternalCommands[commandIndex] == null)
                {
                    InternalCommands[commandIndex] = new RoutedUICommand(GetUIText(commandId), commandId.ToString(), typeof(RadGridViewCommands));
                }
            }

            return InternalCommands[commandIndex];
        }

        /// <summary>
        /// The command's name in words, e.g. "Move page down" for MovePageDown.
        /// </summary>
        private static string GetUIText(CommandId commandId)
        {
            string name = commandId.ToString();
            var text = new System.Text.StringBuilder(name.Length + 8);
            foreach (char c in name)
            {
                if (char.IsUpper(c) && text.Length > 0)
                {
                    text.Append(' ').Append(char.ToLowerInvariant(c));
                }
                else
                {
                    text.Append(c);
                }
            }

            return text.ToString();
        }
    }
}
