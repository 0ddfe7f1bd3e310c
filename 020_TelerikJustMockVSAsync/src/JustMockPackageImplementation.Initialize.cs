using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Windows.Threading;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.JustMock.VS.Async.Commands;

namespace Telerik.JustMock.VS.Async
{
	public partial class JustMockPackageImplementation
	{
		/// <summary>
		/// Called by the package on the UI thread: remembers that thread's dispatcher, registers
		/// the menu commands, restores the user's last enabled state, listens to the solution, to
		/// IDE shutdown and to the debugger, schedules the start-up notices and, when the debug
		/// window is on, starts its service host. A failure is written to the trace and does not
		/// stop the IDE.
		/// </summary>
		public void Initialize(IVsShell shellService, IMenuCommandService menuCommandService)
		{
			try
			{
				uiThreadDispatcher = Dispatcher.CurrentDispatcher;

				commandsService.CreateCommands(menuCommandService as OleMenuCommandService);
				Enabled = JustMockEnabled;

				InitializeSolutionEventHandling(applicationObject);

				dteEvents = applicationObject.Events.DTEEvents;
				dteEvents.OnBeginShutdown += DTEEvents_OnBeginShutdown;

				SubscribeToDebuggerEvents();

				ShellInitialize();

				if (debugWindowEnabled)
				{
					StartDebugWindowServiceHost();
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format(PackageInitializationErrorFormatString, ex));
			}
		}

		private void SubscribeToDebuggerEvents()
		{
			debuggerEvents = applicationObject.Events.DebuggerEvents;
			debuggerEvents.OnEnterRunMode += DebuggerEvents_OnEnterRunMode;
			debuggerEvents.OnEnterDesignMode += DebuggerEvents_OnEnterDesignMode;
		}

		private void UnsubscribeFromDebuggerEvents()
		{
			if (debuggerEvents != null)
			{
				debuggerEvents.OnEnterRunMode -= DebuggerEvents_OnEnterRunMode;
				debuggerEvents.OnEnterDesignMode -= DebuggerEvents_OnEnterDesignMode;
				debuggerEvents = null;
			}
		}
	}
}
