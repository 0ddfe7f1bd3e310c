namespace Telerik.Windows.Controls
{
    using System;
    using System.Globalization;
    using System.Windows;

    /// <summary>
    /// A masked input of a date and time. Mask is the date format the value is written in (the
    /// culture's general format when empty); the text is typed freely and read as a date in the
    /// culture whenever it reads as one.
    /// </summary>
    public class RadMaskedDateTimeInput : RadMaskedInputBase
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(DateTime?), typeof(RadMaskedDateTimeInput), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public RadMaskedDateTimeInput()
        {
            TelerikLicense.Verify(this);
        }

        public DateTime? Value
        {
            get { return (DateTime?)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        internal override DependencyProperty BindableValueProperty
        {
            get { return ValueProperty; }
        }

        /// <summary>The mask is a date format, not a layout of slots.</summary>
        protected override bool HasMask
        {
            get { return false; }
        }

        protected override string ParseMask()
        {
            this.MaskResolved = this.Mask;
            return string.Empty;
        }

        protected override string CoerceTextInternalOverride(ref int selectionStart)
        {
            return this.Format(this.ValueInternal as DateTime?, this.Mask);
        }

        protected override string CoerceDisplayTextOverride()
        {
            DateTime? value = this.ValueInternal as DateTime?;
            return value.HasValue && !string.IsNullOrEmpty(this.FormatString) ? this.Format(value, this.FormatString) : this.TextInternal;
        }

        /// <summary>Empty text gives null; text that doesn't read as a date leaves the value.</summary>
        protected override bool CoerceValueOverride()
        {
            DateTime value;
            if (string.IsNullOrWhiteSpace(this.TextInternal))
            {
                this.ValueInternal = null;
            }
            else if (DateTime.TryParse(this.TextInternal, this.Culture, DateTimeStyles.AllowWhiteSpaces, out value))
            {
                this.ValueInternal = value;
            }
            else
            {
                return false;
            }

            return true;
        }

        protected override void InsertCharNoMask(char character)
        {
            base.InsertCharNoMask(character);
            int position = this.SelectionStart;
            this.TextInternal = this.TextInternal.Insert(position, character.ToString());
            this.CoerceValueOverride();
            this.Select(position + 1, 0);
        }

        protected override bool HandlePasteNoMask(object value, out object returnString)
        {
            DateTime date;
            bool isDate = DateTime.TryParse(value.ToString(), this.Culture, DateTimeStyles.AllowWhiteSpaces, out date);
            returnString = isDate ? (object)date : this.ValueInternal;
            return isDate;
        }

        private string Format(DateTime? value, string format)
        {
            return value.HasValue ? value.Value.ToString(string.IsNullOrEmpty(format) ? "G" : format, this.Culture) : string.Empty;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            OnValueChangedBase(d, args, true);
        }
    }
}
