using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
	/// <summary>
	/// Defines the visual representation of the line between two ticks of the TimeRuler.
	/// </summary>
	public class TimeRulerLine : TimeRulerItemBase
	{
		/// <summary>
		/// Identifies the <see cref="Size"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SizeProperty =
		   DependencyProperty.Register("Size", typeof(double), typeof(TimeRulerLine), new FrameworkPropertyMetadata(0.0));
		/// <summary>
		/// Static constructor
		/// </summary>
		static TimeRulerLine()
		{
			// This lets the default template be looked up under TimeRulerLine rather than the base
			// type.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeRulerLine), new FrameworkPropertyMetadata(typeof(TimeRulerLine)));
		}

		/// <summary>
		/// Gets or sets the size in the DayView
		/// </summary>
		public double Size
		{
			get
			{
				return (double)GetValue(SizeProperty);
			}
			set
			{
				SetValue(SizeProperty, value);
			}
		}

		/// <summary>
		/// Raises the Initialized event.
		/// </summary>
		/// <param name="e">An System.EventArgs object that contains the event data.</param>
		protected override void OnInitialized(System.EventArgs e)
		{
			base.OnInitialized(e);
			// The StyleManager default style key is also set after initialization for theme
			// lookup.
			StyleManager.SetDefaultStyleKey(this, typeof(TimeRulerLine));
		}
	}
}
