/*
 * Typed form of IRuleParameter whose value list and selected value use TParam, hiding the
 * object-typed members, and which adds a typed value-changed event.
 */
using System;


using ArtOfTest.WebAii.Design.Extensibility.Editors;

namespace ArtOfTest.Common.Design.Extensibility.Editors
{
	public interface IRuleParameterEditor<TParam> : IRuleParameter
	{
		event EventHandler<RuleParameterValueChangedEventArgs<TParam>> RuleParameterValueChanged;

		new TParam[] ValueList { get; }
		new TParam SelectedValue { get; set; }
	}
	
}
