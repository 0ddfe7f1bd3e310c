using System;

namespace ArtOfTest.WebAii.Design.UI
{
	/// <summary>
	/// The view models' command: the DelegateCommand taken with the action first; without canExecute it is always enabled.
	/// </summary>
	public class CommandHandler : DelegateCommand
	{
		public CommandHandler(Action<Object> execute, Func<Object, Boolean> canExecute = null)
			: base(canExecute, execute)
		{
		}
	}
}
