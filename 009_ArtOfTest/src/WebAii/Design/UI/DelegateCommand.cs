/*
 * Adapts two delegates to ICommand: a null canExecute makes the command always executable, and a
 * null execute makes Execute do nothing.
 */
using System;

using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI
{
	public class DelegateCommand : ICommand
	{
		public event EventHandler CanExecuteChanged = delegate { };

		/// <summary>
		/// Either delegate may be null.
		/// </summary>
		public DelegateCommand(Func<Object, Boolean> canExecute, Action<Object> execute)
		{
			_canExecute = canExecute;
			_execute = execute;
		}

		public Boolean CanExecute(Object parameter)
		{
			if (_canExecute == null)
			{
				return true;
			}

			return _canExecute(parameter);
		}

		public void Execute(Object parameter)
		{
			if (_execute == null)
			{
				return;
			}

			_execute(parameter);
		}

		private Func<Object, Boolean> _canExecute;
		private Action<Object> _execute;
	}
}
