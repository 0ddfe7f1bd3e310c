namespace Telerik.Windows.Controls
{
    using System.Windows;

    /// <summary>
    /// A masked input whose value is its text: with a mask, the filled slots and literals as laid
    /// out; without one, the text as typed.
    /// </summary>
    public class RadMaskedTextInput : RadMaskedInputBase
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(string), typeof(RadMaskedTextInput), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public RadMaskedTextInput()
        {
            TelerikLicense.Verify(this);
        }

        public string Value
        {
            get { return (string)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        internal override DependencyProperty BindableValueProperty
        {
            get { return ValueProperty; }
        }

        /// <summary>
        /// With a mask, the value's characters fill the slots in order.
        /// </summary>
        protected override string CoerceTextInternalOverride(ref int selectionStart)
        {
            string value = this.ValueInternal as string ?? string.Empty;
            if (!this.HasMask)
            {
                return value;
            }

            // A value read from this input's own text is laid out already.
            if (value.Length == this.MaskedTextResolved.Length)
            {
                return value;
            }

            System.Text.StringBuilder text = new System.Text.StringBuilder(this.MaskedTextResolved);
            int next = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (!this.IsLiteral(i) && !this.IsEscaped(i))
                {
                    text[i] = next < value.Length ? value[next++] : this.Placeholder;
                }
            }

            return text.ToString();
        }

        protected override bool CoerceValueOverride()
        {
            this.ValueInternal = this.TextInternal;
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

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            OnValueChangedBase(d, args, true);
        }
    }
}
