namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    /// <summary>
    /// A number between <see cref="RangeBase.Minimum"/> and <see cref="RangeBase.Maximum"/> that
    /// the Up and Down keys and the mouse wheel change by <see cref="RangeBase.SmallChange"/>
    /// (Page Up and Page Down by <see cref="RangeBase.LargeChange"/>); with
    /// <see cref="IsInteger"/> it holds whole numbers only.
    /// </summary>
    [TelerikToolboxCategory("Input")]
    public class RadNumericUpDown : RangeBase
    {
        public static readonly DependencyProperty IsIntegerProperty =
            DependencyProperty.Register("IsInteger", typeof(bool), typeof(RadNumericUpDown), new PropertyMetadata(false, OnIsIntegerChanged));

        public static readonly DependencyProperty NumberFormatInfoProperty =
            DependencyProperty.Register("NumberFormatInfo", typeof(System.Globalization.NumberFormatInfo), typeof(RadNumericUpDown), new PropertyMetadata(null));

        static RadNumericUpDown()
        {
            ValueProperty.OverrideMetadata(typeof(RadNumericUpDown), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null, CoerceValue));
            MaximumProperty.OverrideMetadata(typeof(RadNumericUpDown), new FrameworkPropertyMetadata(double.MaxValue));
            MinimumProperty.OverrideMetadata(typeof(RadNumericUpDown), new FrameworkPropertyMetadata(double.MinValue));
            SmallChangeProperty.OverrideMetadata(typeof(RadNumericUpDown), new FrameworkPropertyMetadata(1.0));
            LargeChangeProperty.OverrideMetadata(typeof(RadNumericUpDown), new FrameworkPropertyMetadata(10.0));
        }

        public RadNumericUpDown()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(RadNumericUpDown));
            this.Focusable = true;
        }

        public bool IsInteger
        {
            get { return (bool)this.GetValue(IsIntegerProperty); }
            set { this.SetValue(IsIntegerProperty, value); }
        }

        /// <summary>
        /// The format the number is shown in (group and decimal separators); the current culture's when null.
        /// </summary>
        public System.Globalization.NumberFormatInfo NumberFormatInfo
        {
            get { return (System.Globalization.NumberFormatInfo)this.GetValue(NumberFormatInfoProperty); }
            set { this.SetValue(NumberFormatInfoProperty, value); }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            double step = e.Key == Key.Up ? this.SmallChange : e.Key == Key.Down ? -this.SmallChange : e.Key == Key.PageUp ? this.LargeChange : e.Key == Key.PageDown ? -this.LargeChange : 0;
            if (step != 0)
            {
                this.Value += step;
                e.Handled = true;
            }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            if (this.IsKeyboardFocusWithin)
            {
                this.Value += Math.Sign(e.Delta) * this.SmallChange;
                e.Handled = true;
            }
        }

        private static object CoerceValue(DependencyObject d, object value)
        {
            RadNumericUpDown upDown = (RadNumericUpDown)d;
            // Replaces the range's own coercion, so the value is kept within the range here.
            double number = Math.Max(upDown.Minimum, Math.Min(upDown.Maximum, (double)value));
            return upDown.IsInteger ? Math.Round(number, MidpointRounding.AwayFromZero) : number;
        }

        private static void OnIsIntegerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(ValueProperty);
        }
    }
}
