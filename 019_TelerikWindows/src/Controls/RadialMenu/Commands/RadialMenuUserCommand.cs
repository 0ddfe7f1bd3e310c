/*
 * Lets a user-supplied ICommand replace or extend the default radial menu command with the same
 * id. The Command and EnableDefaultCommand dependency properties are mirrored into plain fields by
 * their change callbacks, and the getters read those fields. Execution runs the default command
 * first when enabled, then the user command.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Telerik.Windows.Input;

namespace Telerik.Windows.Controls.RadialMenu.Commands
{
    public sealed class RadialMenuUserCommand : RadialMenuCommand
    {
        public System.Windows.Input.ICommand Command
        {
            get
            {
                return commandCache;
            }
            set
            {
                this.SetValue(RadialMenuUserCommand.CommandProperty, value);
            }
        }

        public bool EnableDefaultCommand
        {
            get
            {
                return enableDefaultCommandCache;
            }
            set
            {
                this.SetValue(RadialMenuUserCommand.EnableDefaultCommandProperty, value);
            }
        }

        /// <summary>
        /// False without an owning menu. Otherwise a user command decides alone, and only when none
        /// is set is the default command for this id asked.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            if (this.Owner == null)
            {
                return false;
            }
            if (this.commandCache != null)
            {
                return this.commandCache.CanExecute(parameter);
            }
            return this.Owner.CommandService.CanExecuteDefaultCommand((RadialMenu.CommandId)base.CommandId, parameter);
        }

        /// <summary>
        /// With EnableDefaultCommand true, which is the default, both commands run, the default one
        /// first. With it false, only the user command runs, and nothing runs if no user command is
        /// set.
        /// </summary>
        public override void Execute(object parameter)
        {
            if (this.enableDefaultCommandCache)
            {
                this.Owner.CommandService.ExecuteDefaultCommand((RadialMenu.CommandId)base.CommandId, parameter);
            }
            if (this.commandCache != null)
            {
                this.commandCache.Execute(parameter);
            }
        }

        /// <summary>
        /// Keeps the cached command in step with the dependency property; a value that is not an
        /// ICommand clears the cache.
        /// </summary>
        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadialMenuUserCommand userCommand = d as RadialMenuUserCommand;
            userCommand.commandCache = (e.NewValue as System.Windows.Input.ICommand);
        }

        private static void OnEnableDefaultCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadialMenuUserCommand userCommand = d as RadialMenuUserCommand;
            userCommand.enableDefaultCommandCache = (bool)e.NewValue;
        }

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(System.Windows.Input.ICommand), typeof(RadialMenuUserCommand), new PropertyMetadata(null, new PropertyChangedCallback(RadialMenuUserCommand.OnCommandChanged)));

        /// <summary>
        /// Defaults to true, matching the initial value of enableDefaultCommandCache.
        /// </summary>
        public static readonly DependencyProperty EnableDefaultCommandProperty = DependencyProperty.Register("EnableDefaultCommand", typeof(bool), typeof(RadialMenuUserCommand), new PropertyMetadata(true, new PropertyChangedCallback(RadialMenuUserCommand.OnEnableDefaultCommandChanged)));

        private System.Windows.Input.ICommand commandCache;
        private bool enableDefaultCommandCache = true;
    }
}
