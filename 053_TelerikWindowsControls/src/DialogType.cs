/*
 * Names the scheduler dialog kinds, numbered one to four.
 */
namespace Telerik.Windows.Controls
{
	public enum DialogType
	{
		AppointmentDialog = 1,
		RecurrenceDialog = 2,
		RecurrenceChoiceDialog = 3,
		ConfirmationDialog = 4,
	}
}
