namespace Telerik.Windows.Controls
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    /// <summary>
    /// What a <see cref="RadDateTimePicker"/> picks: a date, a time of day, or both.
    /// </summary>
    public enum InputMode
    {
        DatePicker,
        TimePicker,
        DateTimePicker
    }

    /// <summary>
    /// Data of <see cref="RadDateTimePicker.ParseDateTimeValue"/>: the typed text and the value
    /// parsed from it, which a handler may replace.
    /// </summary>
    public class ParseDateTimeEventArgs : EventArgs
    {
        public ParseDateTimeEventArgs(string textToParse, DateTime? result, bool isParsingSuccessful)
        {
            this.TextToParse = textToParse;
            this.Result = result;
            this.IsParsingSuccessful = isParsingSuccessful;
        }

        public string TextToParse { get; private set; }

        public DateTime? Result { get; set; }

        public bool IsParsingSuccessful { get; set; }
    }

    /// <summary>
    /// Picks a date and/or time: text typed in its input box (template part PART_DateTimeInput)
    /// is parsed in <see cref="Culture"/> when committed (Enter or leaving the box) and becomes
    /// <see cref="SelectedValue"/>, unless a <see cref="ParseDateTimeValue"/> handler refuses it.
    /// </summary>
    [TemplatePart(Name = InputBoxName, Type = typeof(TextBox))]
    public class RadDateTimePicker : Control
    {
        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register("SelectedValue", typeof(DateTime?), typeof(RadDateTimePicker), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedValueChanged));

        public static readonly DependencyProperty SelectedDateProperty =
            DependencyProperty.Register("SelectedDate", typeof(DateTime?), typeof(RadDateTimePicker), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedDateChanged));

        public static readonly DependencyProperty IsDropDownOpenProperty =
            DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(RadDateTimePicker), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty InputModeProperty =
            DependencyProperty.Register("InputMode", typeof(InputMode), typeof(RadDateTimePicker), new PropertyMetadata(InputMode.DateTimePicker, OnFormatChanged));

        public static readonly DependencyProperty CultureProperty =
            DependencyProperty.Register("Culture", typeof(CultureInfo), typeof(RadDateTimePicker), new PropertyMetadata(null, OnFormatChanged));

        private const string InputBoxName = "PART_DateTimeInput";

        private TextBox inputBox;

        public RadDateTimePicker()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(RadDateTimePicker));
        }

        public delegate void ParseDateTimeEventHandler(object sender, ParseDateTimeEventArgs args);

        public event ParseDateTimeEventHandler ParseDateTimeValue;

        /// <summary>
        /// Raised when <see cref="SelectedValue"/> changes, with the old value removed and the new one added.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged;

        /// <summary>
        /// Whether the picker's drop-down (its calendar and clock) is open.
        /// </summary>
        public bool IsDropDownOpen
        {
            get { return (bool)this.GetValue(IsDropDownOpenProperty); }
            set { this.SetValue(IsDropDownOpenProperty, value); }
        }

        /// <summary>
        /// The time of day of <see cref="SelectedValue"/>.
        /// </summary>
        public TimeSpan? SelectedTime
        {
            get { return this.SelectedValue.HasValue ? this.SelectedValue.Value.TimeOfDay : (TimeSpan?)null; }
        }

        public DateTime? SelectedValue
        {
            get { return (DateTime?)this.GetValue(SelectedValueProperty); }
            set { this.SetValue(SelectedValueProperty, value); }
        }

        public DateTime? SelectedDate
        {
            get { return (DateTime?)this.GetValue(SelectedDateProperty); }
            set { this.SetValue(SelectedDateProperty, value); }
        }

        public InputMode InputMode
        {
            get { return (InputMode)this.GetValue(InputModeProperty); }
            set { this.SetValue(InputModeProperty, value); }
        }

        public CultureInfo Culture
        {
            get { return (CultureInfo)this.GetValue(CultureProperty); }
            set { this.SetValue(CultureProperty, value); }
        }

        private CultureInfo CultureResolved
        {
            get { return this.Culture ?? CultureInfo.CurrentCulture; }
        }

        public override void OnApplyTemplate()
        {
            if (this.inputBox != null)
            {
                this.inputBox.LostFocus -= this.OnInputBoxLostFocus;
                this.inputBox.KeyDown -= this.OnInputBoxKeyDown;
            }

            base.OnApplyTemplate();
            this.inputBox = this.GetTemplateChild(InputBoxName) as TextBox;
            if (this.inputBox != null)
            {
                this.inputBox.LostFocus += this.OnInputBoxLostFocus;
                this.inputBox.KeyDown += this.OnInputBoxKeyDown;
                this.UpdateText();
            }
        }

        /// <summary>
        /// Parses typed text as the picker's value: the date, the time of day on the selected date,
        /// or both, by <see cref="InputMode"/>.
        /// </summary>
        internal void CommitText(string text)
        {
            DateTime parsed;
            bool success = DateTime.TryParse(text, this.CultureResolved, DateTimeStyles.AllowWhiteSpaces, out parsed);
            DateTime? result = null;
            if (success)
            {
                switch (this.InputMode)
                {
                    case InputMode.DatePicker:
                        result = parsed.Date + (this.SelectedValue.HasValue ? this.SelectedValue.Value.TimeOfDay : TimeSpan.Zero);
                        break;
                    case InputMode.TimePicker:
                        result = (this.SelectedValue.HasValue ? this.SelectedValue.Value.Date : DateTime.Today) + parsed.TimeOfDay;
                        break;
                    default:
                        result = parsed;
                        break;
                }
            }

            ParseDateTimeEventArgs args = new ParseDateTimeEventArgs(text, result, success || string.IsNullOrEmpty(text));
            ParseDateTimeEventHandler handler = this.ParseDateTimeValue;
            if (handler != null)
            {
                handler(this, args);
            }

            if (args.IsParsingSuccessful)
            {
                this.SelectedValue = args.Result;
            }

            this.UpdateText();
        }

        private void OnInputBoxLostFocus(object sender, RoutedEventArgs e)
        {
            this.CommitText(this.inputBox.Text);
        }

        private void OnInputBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                this.CommitText(this.inputBox.Text);
                e.Handled = true;
            }
        }

        private void UpdateText()
        {
            if (this.inputBox == null)
            {
                return;
            }

            string format = this.InputMode == InputMode.DatePicker ? "d" : this.InputMode == InputMode.TimePicker ? "t" : "g";
            this.inputBox.Text = this.SelectedValue.HasValue ? this.SelectedValue.Value.ToString(format, this.CultureResolved) : string.Empty;
        }

        private static void OnSelectedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadDateTimePicker picker = (RadDateTimePicker)d;
            DateTime? value = (DateTime?)e.NewValue;
            picker.SelectedDate = value.HasValue ? value.Value.Date : (DateTime?)null;
            picker.UpdateText();
            SelectionChangedEventHandler handler = picker.SelectionChanged;
            if (handler != null)
            {
                handler(picker, new SelectionChangedEventArgs(Selector.SelectionChangedEvent, e.OldValue == null ? new object[0] : new[] { e.OldValue }, e.NewValue == null ? new object[0] : new[] { e.NewValue }));
            }
        }

        private static void OnSelectedDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadDateTimePicker picker = (RadDateTimePicker)d;
            DateTime? date = (DateTime?)e.NewValue;
            DateTime? value = picker.SelectedValue;
            if (!date.HasValue)
            {
                picker.SelectedValue = null;
            }
            else if (!value.HasValue || value.Value.Date != date.Value.Date)
            {
                picker.SelectedValue = date.Value.Date + (value.HasValue ? value.Value.TimeOfDay : TimeSpan.Zero);
            }
        }

        private static void OnFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadDateTimePicker)d).UpdateText();
        }
    }

    /// <summary>
    /// A <see cref="RadDateTimePicker"/> that picks a date.
    /// </summary>
    public class RadDatePicker : RadDateTimePicker
    {
        public RadDatePicker()
        {
            this.InputMode = InputMode.DatePicker;
        }
    }
}
