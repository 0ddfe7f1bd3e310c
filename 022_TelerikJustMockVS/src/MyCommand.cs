/*
 * Minimal ICommand that forwards CanExecute and Execute to the delegates passed in; both delegates
 * are invoked without null checks, so both must be supplied.
 */
using System;
using System.Windows.Input;

namespace Telerik.JustMock.VS
{
	public class MyCommand : ICommand
	{
		#region Private Members

		private Func<object, bool> canExecute;
		private Action<object> execute;

		#endregion // Private Members

		#region Constructors

		public MyCommand(Func<object, bool> canExecute, Action<object> execute)
		{
			this.canExecute = canExecute;
			this.execute = execute;
		}

		#endregion

		#region ICommand Members

		public bool CanExecute(object parameter)
		{
			return this.canExecute.Invoke(parameter);
		}

		public event EventHandler CanExecuteChanged;

		public void Execute(object parameter)
		{
			this.execute.Invoke(parameter);
		}

		#endregion // ICommand Members
	}
}
