namespace ArtOfTest.Common.Design
{
	#region Namespaces.

	using System.Windows.Forms;

	#endregion

	/// <summary>
	/// Defines a method to control the user interface of this LogEntry.
	/// </summary>
	internal interface ICustomLogEntryView
	{
		#region Methods.

		/// <summary>
		/// Returns the Windows Forms control used to display this log entry.
		/// </summary>
		Control GetView();

		#endregion
	}
}
