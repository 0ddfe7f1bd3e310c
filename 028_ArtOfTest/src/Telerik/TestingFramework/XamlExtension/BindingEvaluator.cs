using System.Windows;
using System.Windows.Data;

namespace Telerik.TestingFramework.XamlExtension
{
	public class BindingEvaluator : FrameworkElement
	{
		private static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object),  typeof(BindingEvaluator), null);
		private Binding _binding;

		/// <summary>
		/// The value of the defined binding expression
		/// </summary>
		public object Value
		{
			get
			{
				// Resetting to UnsetValue first clears any earlier binding, so each read
				// re-evaluates the binding against the current state.
				Value = DependencyProperty.UnsetValue;
				// A binding only produces a value once it is attached to a dependency property, so
				// it is set here on every read.
				SetBinding(BindingEvaluator.ValueProperty, _binding);
				return GetValue(BindingEvaluator.ValueProperty);
			}
			private set
			{
				SetValue(BindingEvaluator.ValueProperty, value);
			}
		}

		/// <summary>
		/// This is used to evaluate a defined binding expression in the running application
		/// </summary>
		/// <param name="binding"></param>
		public BindingEvaluator(Binding binding) : base()
		{
			_binding = binding;
		}
	}
}
