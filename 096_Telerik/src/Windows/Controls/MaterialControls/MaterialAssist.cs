using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Telerik.Windows.Controls.MaterialControls
{
	/// <summary>
	/// Attached properties that templates read for state brushes, corner radius and shadow settings
	/// on any element. Except IsShadowDisabled, none has a change callback, so they take effect
	/// only where templates bind to them.
	/// </summary>
	public static class MaterialAssist
	{
		/// <summary>
		/// Identifies the MouseOverBrush attached property.
		/// </summary>
		public static readonly DependencyProperty MouseOverBrushProperty =
			DependencyProperty.RegisterAttached("MouseOverBrush", typeof(Brush), typeof(MaterialAssist), new FrameworkPropertyMetadata((Brush)null));

		/// <summary>
		/// Sets the MouseOverBrush value for the given <see cref="P:element"/>.
		/// </summary>
		/// <param name="element">The element to set the value for.</param>
		/// <param name="value">The value to set.</param>
		public static void SetMouseOverBrush(DependencyObject element, Brush value)
		{
			element.SetValue(MouseOverBrushProperty, value);
		}

		/// <summary>
		/// Gets the MouseOverBrush value for the given <see cref="P:element"/>.
		/// </summary>
		/// <param name="element">The element to get the value for.</param>
		public static Brush GetMouseOverBrush(DependencyObject element)
		{
			return (Brush)element.GetValue(MouseOverBrushProperty);
		}

		/// <summary>
		/// Identifies the PressedBrush attached property.
		/// </summary>
		public static readonly DependencyProperty PressedBrushProperty =
			DependencyProperty.RegisterAttached("PressedBrush", typeof(Brush), typeof(MaterialAssist), new FrameworkPropertyMetadata((Brush)null));

		/// <summary>
		/// Sets the PressedBrush value for the given <see cref="P:element"/>.
		/// </summary>
		/// <param name="element">The element to set the value for.</param>
		/// <param name="value">The value to set.</param>
		public static void SetPressedBrush(DependencyObject element, Brush value)
		{
			element.SetValue(PressedBrushProperty, value);
		}

		/// <summary>
		/// Gets the PressedBrush value for the given <see cref="P:element"/>.
		/// </summary>
		/// <param name="element">The element to get the value for.</param>
		public static Brush GetPressedBrush(DependencyObject element)
		{
			return (Brush)element.GetValue(PressedBrushProperty);
		}

		/// <summary>
		/// Identifies the FocusBrush attached property.
		/// </summary>
		public static readonly DependencyProperty FocusBrushProperty =
			DependencyProperty.RegisterAttached("FocusBrush", typeof(Brush), typeof(MaterialAssist), new FrameworkPropertyMetadata((Brush)null));

		/// <summary>
		/// Sets the FocusBrush value for the given <see cref="P:element"/>.
		/// </summary>
		/// <param name="element">The element to set the value for.</param>
		/// <param name="value">The value to set.</param>
		public static void SetFocusBrush(DependencyObject element, Brush value)
		{
			element.SetValue(FocusBrushProperty, value);
		}

		/// <summary>
		/// Gets the FocusBrush value for the given <see cref="P:element"/>.
		/// </summary>
		/// <param name="element">The element to get the value for.</param>
		public static Brush GetFocusBrush(DependencyObject element)
		{
			return (Brush)element.GetValue(FocusBrushProperty);
		}

		/// <summary>
		/// Identifies the CheckedBrush attached property.
		/// </summary>
		public static readonly DependencyProperty CheckedBrushProperty =
			DependencyProperty.RegisterAttached("CheckedBrush", typeof(Brush), typeof(MaterialAssist), new FrameworkPropertyMetadata((Brush)null));

		/// <summary>
		/// Sets the CheckedBrush value for the given <see cref="P:element"/>.
		/// </summary>
		/// <param name="element">The element to set the value for.</param>
		/// <param name="value">The value to set.</param>
		public static void SetCheckedBrush(DependencyObject element, Brush value)
		{
			element.SetValue(CheckedBrushProperty, value);
		}

		/// <summary>
		/// Gets the CheckedBrush value for the given <see cref="P:element"/>.
		/// </summary>
		/// <param name="element">The element to get the value for.</param>
		public static Brush GetCheckedBrush(DependencyObject element)
		{
			return (Brush)element.GetValue(CheckedBrushProperty);
		}

		/// <summary>
		/// Identifies the ShadowDepth attached property.
		/// </summary>
		public static readonly DependencyProperty ShadowDepthProperty =
			DependencyProperty.RegisterAttached("ShadowDepth", typeof(MaterialShadowDepth), typeof(MaterialAssist), new FrameworkPropertyMetadata(MaterialShadowDepth.Depth0, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Sets the ShadowDepth value for the given <see cref="P:element"/>.
		/// </summary>
		/// <param name="element">The element to set the value for.</param>
		/// <param name="value">The value to set.</param>
		public static void SetShadowDepth(DependencyObject element, MaterialShadowDepth value)
		{
			element.SetValue(ShadowDepthProperty, value);
		}

		/// <summary>
		/// Gets the ShadowDepth value for the given <see cref="P:element"/>.
		/// </summary>
		/// <param name="element">The element to get the value for.</param>
		public static MaterialShadowDepth GetShadowDepth(DependencyObject element)
		{
			return (MaterialShadowDepth)element.GetValue(ShadowDepthProperty);
		}

		/// <summary>
		/// Identifies the CornerRadius attached property.
		/// </summary>
		public static readonly DependencyProperty CornerRadiusProperty =
			DependencyProperty.RegisterAttached("CornerRadius", typeof(CornerRadius), typeof(MaterialAssist), new FrameworkPropertyMetadata(new CornerRadius()));

		/// <summary>
		/// Sets the CornerRadius value for the given <see cref="P:element"/>.
		/// </summary>
		/// <param name="element">The element to set the value for.</param>
		/// <param name="value">The value to set.</param>
		public static void SetCornerRadius(DependencyObject element, CornerRadius value)
		{
			element.SetValue(CornerRadiusProperty, value);
		}

		/// <summary>
		/// Gets the CornerRadius value for the given <see cref="P:element"/>.
		/// </summary>
		/// <param name="element">The element to get the value for.</param>
		public static CornerRadius GetCornerRadius(DependencyObject element)
		{
			return (CornerRadius)element.GetValue(CornerRadiusProperty);
		}

		/// <summary>
		/// Identifies the <see cref="IsShadowDisabledProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsShadowDisabledProperty =
			DependencyProperty.RegisterAttached(
			"IsShadowDisabled", 
			typeof(bool), 
			typeof(MaterialAssist), 
			new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits, IsShadowDisabledChanged));

		/// <summary>
		/// Gets the value of the <see cref="IsShadowDisabledProperty"/> dependency property for a specified element.
		/// </summary>
		/// <param name="obj">The DependencyObject from which the property value is read.</param>
		/// <returns>The IsShadowDisabled property value for the element.</returns>
		public static bool GetIsShadowDisabled(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsShadowDisabledProperty);
		}

		/// <summary>
		/// Sets the value of the <see cref="IsShadowDisabledProperty"/> dependency property for a specified element.
		/// </summary>
		/// <param name="obj">The DependencyObject to set the value for.</param>
		/// <param name="value">IsShadowDisabled property value.</param>
		public static void SetIsShadowDisabled(DependencyObject obj, bool value)
		{
			obj.SetValue(IsShadowDisabledProperty, value);
		}

		private static void IsShadowDisabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var shadow = d as Shadow;
			if (shadow != null)
			{
				// Turning the flag off rebuilds the shadow effect. Turning it on removes the local
				// Effect value entirely, rather than setting an empty effect.
				if ((bool)e.NewValue == false)
				{
					shadow.SetShadowEffect();
				}
				else if ((bool)e.NewValue == true)
				{
					shadow.ClearValue(Shadow.EffectProperty);
				}
			}
		}
	}
}
