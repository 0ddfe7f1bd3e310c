/*
 * A two-way choice between a condition holding (Is) or not (IsNot).
 */
namespace Telerik.TestStudio.Translators.KendoUI.Common
{
	public enum SimpleBooleanLogic
	{
		Is,

		IsNot
	}
}
