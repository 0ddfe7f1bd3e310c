using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Telerik.JustMock.VS
{
	public partial class JustMockPackageImplementation
	{
		/// <summary>
		/// Called by the package once it is sited: restores the user's last enabled state,
		/// registers the menu commands and listens to the shell, the solution and IDE shutdown.
		/// A failure is written to the trace and does not stop the IDE.
		/// </summary>
		public void Initialize(IVsShell shellService, IMenuCommandService menuCommandService)
		{
			try
			{
				productUsedSession.Start();

				this.commandsService.CreateCommands(menuCommandService as OleMenuCommandService);
				this.Enabled = JustMockEnabled;

				InitializeSolutionEventHandling(this.dte);

				this.dteEvents = this.dte.Events.DTEEvents;
				this.dteEvents.OnBeginShutdown += DTEEvents_OnBeginShutdown;

				if (shellService != null)
				{
					uint cookie;
					shellService.AdviseShellPropertyChanges(this, out cookie);
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format(PackageInitializationErrorFormatString, ex));
			}
		}
	}
}
