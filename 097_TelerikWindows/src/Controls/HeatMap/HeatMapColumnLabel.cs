using System;
using System.Windows;

namespace Telerik.Windows.Controls.HeatMap
{
	using System.Windows.Media;

	/// <summary>
	/// This class represents the HeatMapColumnLabel. The appearance can be changed by replacing
	/// its template.
	/// </summary>
	public sealed class HeatMapColumnLabel : HeatMapLabel
	{
		private const string LayoutTransformControlPartName = "PART_LayoutTransformControl";
		private const string RotateTransformPartName = "PART_RotateTransform";

		/// <summary>
		/// Identifies the LabelRotationAngle dependency property. This field is read-only.
		/// </summary>
		public static readonly DependencyProperty LabelRotationAngleProperty = DependencyProperty.Register(
			"LabelRotationAngle",
			typeof(double),
			typeof(HeatMapColumnLabel),
			new PropertyMetadata(0d, RotationAnglePropertyChanged));

		/// <summary>
		/// Initializes static members of the HeatMapColumnLabel class.
		/// </summary>
		static HeatMapColumnLabel()
		{
			// This OverrideMetadata call tells the system that this element wants to provide
			// a style that is different than its base class.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(HeatMapColumnLabel), new FrameworkPropertyMetadata(typeof(HeatMapColumnLabel)));
		}

		/// <summary>
		/// Gets or sets the angle of the label.
		/// </summary>
		public double LabelRotationAngle
		{
			get { return (double)this.GetValue(LabelRotationAngleProperty); }
			set { this.SetValue(LabelRotationAngleProperty, value); }
		}

		private RotateTransform LabelTransform
		{
			get
			{
				// The part is looked up on every access, so it is null before the template is
				// applied or when the template has no such part.
				return this.GetTemplateChild(RotateTransformPartName) as RotateTransform;
			}
		}

		/// <summary>
		/// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Reapplies an angle that was set before the template existed and so could not reach
			// the transform.
			this.UpdateRotationAngle();
		}

		/// <summary>
		/// Raises the Initialized event. This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to true internally.
		/// </summary>
		/// <param name="e">The RoutedEventArgs that contains the event data.</param>
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			// The default style key is set again through StyleManager after initialization,
			// pointing at this type.
			StyleManager.SetDefaultStyleKey(this, typeof(HeatMapColumnLabel));
		}

		private static void RotationAnglePropertyChanged(object target, DependencyPropertyChangedEventArgs eventArgs)
		{
			(target as HeatMapColumnLabel).UpdateRotationAngle();
		}

		private void UpdateRotationAngle()
		{
			if (this.LabelTransform != null)
			{
				// Angle in degrees, written straight to the template's RotateTransform.
				this.LabelTransform.Angle = this.LabelRotationAngle;
			}
		}
	}
}
