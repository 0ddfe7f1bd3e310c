using System;
using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI
{
	/// <summary>
	/// The view models' command: the DelegateCommand taken with the action first; without canExecute it is always enabled.
	/// The view models raise no change of their canExecute, so the controls bound to it ask again whenever WPF's command
	/// manager suggests it (e.g. the settings' Move Up/Down follow the selected attribute).
	/// </summary>
	public class CommandHandler : DelegateCommand, ICommand
	{
		public CommandHandler(Action<Object> execute, Func<Object, Boolean> canExecute = null)
			: base(canExecute, execute)
		{
		}

		event EventHandler ICommand.CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}
	}
}
