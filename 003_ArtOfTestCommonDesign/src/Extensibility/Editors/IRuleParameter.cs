/*
 * Contract for one editable rule parameter: its value, allowed values, value type, display text
 * and visual state, with events raised when its value, visibility or color changes.
 */
using System;
using System.Drawing;

namespace ArtOfTest.Common.Design.Extensibility.Editors
{
	public interface IRuleParameter
	{
		event EventHandler ValueChanged;
		event EventHandler VisibilityChanged;
		event EventHandler ShowColorChanged;

		object SelectedValue { get; set; }
		object[] ValueList { get; }
        bool AllowEdit { get; }
        bool Visible { get; set; }
		Type ValueType { get; }
		string DisplayText { get; }
		bool IsSet { get; }
		void Reset();
        bool IsReadOnly { get; set; }
        Color Color { get; set; }
        ICustomParameterEditor CustomEditor { get; set; }
	}
}
