/*
 * Returns ReadOnlyStyle for slots marked read-only and DefaultStyle for every other item,
 * including non-Slot items and null.
 */
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
	public class SpecialSlotStyleSelector : ScheduleViewStyleSelector
	{
		public Style DefaultStyle
		{
			get;
			set;
		}

		public Style ReadOnlyStyle
		{
			get;
			set;
		}

		public override Style SelectStyle(object item, DependencyObject container, ViewDefinitionBase activeViewDefinition)
		{
			Slot slot = item as Slot;
			if (slot != null)
			{
				if (slot.IsReadOnly)
				{
					// If ReadOnlyStyle is null, read-only slots get null rather than DefaultStyle.
					return this.ReadOnlyStyle;
				}
			}

			return this.DefaultStyle;
		}
	}
}
