/*
 * Exposes three routed UI commands for the pan-zoom bar, each created on first request and reused
 * afterwards. Each public property maps to a private enum value that indexes a lazily filled
 * array. Creation happens under a lock on that array, so concurrent first requests store a single
 * instance per slot.
 */
using System;
using System.Windows.Input;
namespace Telerik.Windows.Controls.ChartView
{
	
	public static class PanZoomBarCommands
	{
		private enum CommandId : byte
		{
			ExpandSelection,
			ExpandSelectionToMinimum,
			ExpandSelectionToMaximum
		}
		/// <summary>
		/// Derived from the enum's member count (three here), so adding an enum member grows the
		/// array automatically.
		/// </summary>
		private static readonly int CommandsCount = Enum.GetNames(typeof(PanZoomBarCommands.CommandId)).Length;
		private static readonly RoutedUICommand[] InternalCommands = new RoutedUICommand[PanZoomBarCommands.CommandsCount];
		
		public static RoutedUICommand ExpandSelection
		{
			get
			{
				return PanZoomBarCommands.EnsureCommand(PanZoomBarCommands.CommandId.ExpandSelection);
			}
		}
		
		public static RoutedUICommand ExpandSelectionToMinimum
		{
			get
			{
				return PanZoomBarCommands.EnsureCommand(PanZoomBarCommands.CommandId.ExpandSelectionToMinimum);
			}
		}
		
		public static RoutedUICommand ExpandSelectionToMaximum
		{
			get
			{
				return PanZoomBarCommands.EnsureCommand(PanZoomBarCommands.CommandId.ExpandSelectionToMaximum);
			}
		}
		private static RoutedUICommand EnsureCommand(PanZoomBarCommands.CommandId commandId)
		{
			int index = (int)commandId;
			// Ids cast outside the declared enum range yield null instead of an index exception.
			if (index < 0 || index >= PanZoomBarCommands.CommandsCount)
			{
				return null;
			}
			lock (PanZoomBarCommands.InternalCommands.SyncRoot)
			{
				if (PanZoomBarCommands.InternalCommands[index] == null)
				{
					// The command takes its text from GetUIText, its name from the enum member's
					// name, and this class as its owner type.
					RoutedUICommand routedUICommand = new RoutedUICommand(PanZoomBarCommands.GetUIText(commandId), commandId.ToString(), typeof(PanZoomBarCommands));
					PanZoomBarCommands.InternalCommands[index] = routedUICommand;
				}
			}
			return PanZoomBarCommands.InternalCommands[index];
		}
		private static string GetUIText(PanZoomBarCommands.CommandId commandId)
		{
			// An id with no matching case keeps the empty string.
			string text = string.Empty;
			switch (commandId)
			{
			case PanZoomBarCommands.CommandId.ExpandSelection:
				text = "ExpandSelection";
				break;
			case PanZoomBarCommands.CommandId.ExpandSelectionToMinimum:
				text = "ExpandSelectionToMinimum";
				break;
			case PanZoomBarCommands.CommandId.ExpandSelectionToMaximum:
				text = "ExpandSelectionToMaximum";
				break;
			}
			if (text == null)
			{
				text = string.Empty;
			}
			return text;
		}
	}
}
