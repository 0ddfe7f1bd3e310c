/*
 * Lists highlight kinds; None comes first, so it is the default value.
 */
namespace Telerik.Windows.Controls
{
	public enum HighlightItemType
	{
		None,
		Special,
		ReadOnly,
		Selection,
		MouseOver,
		DragDrop,
		Resize,
	}
}
