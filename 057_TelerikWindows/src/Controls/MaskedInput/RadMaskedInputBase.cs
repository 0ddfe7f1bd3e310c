namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using Telerik.Windows.Automation.Peers;
    using Telerik.Windows.Controls.MaskedInput;
    using Telerik.Windows.Controls.MaskedInput.Tokens;

    /// <summary>
    /// Whether a typed character overwrites the slot at the caret or pushes the others along.
    /// </summary>
    public enum InputBehavior
    {
        Replace,
        Insert
    }

    /// <summary>
    /// Whether the up and down keys change the digit at the caret (wrapping around) or add to the
    /// value one unit of that digit's rank.
    /// </summary>
    public enum SpinMode
    {
        Position,
        PositionAndValue
    }

    /// <summary>
    /// When the typed text reaches Value: at every change or when the input loses focus (or on
    /// Enter).
    /// </summary>
    public enum UpdateValueEvent
    {
        PropertyChanged,
        LostFocus
    }

    /// <summary>
    /// Whether the text is read with the mask's literals and placeholders or without them.
    /// </summary>
    public enum TextMode
    {
        MaskedText,
        PlainText
    }

    /// <summary>
    /// How the arrow keys move between the sections of a mask.
    /// </summary>
    public enum SectionsNavigationMode
    {
        Once,
        Cycle
    }

    /// <summary>
    /// The text box of the masked inputs. The text is laid out from Mask: token slots (see
    /// <see cref="TokenLocator"/>) show Placeholder until filled, the rest are literals and
    /// separators. Typing, deleting, spinning and pasting go through the hooks the inputs override;
    /// each edit reads the text back into ValueInternal (CoerceValueOverride), lays the text out
    /// again from it, and passes it on to the typed Value. Without focus the text shows the display
    /// text (CoerceDisplayTextOverride, e.g. with FormatString applied).
    /// </summary>
    public abstract class RadMaskedInputBase : TextBox
    {
        public static readonly DependencyProperty MaskProperty =
            DependencyProperty.Register("Mask", typeof(string), typeof(RadMaskedInputBase), new PropertyMetadata(null, OnLayoutChanged));

        public static readonly DependencyProperty PlaceholderProperty =
            DependencyProperty.Register("Placeholder", typeof(char), typeof(RadMaskedInputBase), new PropertyMetadata('_', OnLayoutChanged));

        public static readonly DependencyProperty FormatStringProperty =
            DependencyProperty.Register("FormatString", typeof(string), typeof(RadMaskedInputBase), new PropertyMetadata(null, OnLayoutChanged));

        public static readonly DependencyProperty CultureProperty =
            DependencyProperty.Register("Culture", typeof(CultureInfo), typeof(RadMaskedInputBase), new PropertyMetadata(CultureInfo.CurrentCulture, OnCulturePropertyChanged));

        public static readonly DependencyProperty InputBehaviorProperty =
            DependencyProperty.Register("InputBehavior", typeof(InputBehavior), typeof(RadMaskedInputBase), new PropertyMetadata(InputBehavior.Replace));

        public static readonly DependencyProperty SpinModeProperty =
            DependencyProperty.Register("SpinMode", typeof(SpinMode), typeof(RadMaskedInputBase), new PropertyMetadata(SpinMode.PositionAndValue));

        public static readonly DependencyProperty UpdateValueEventProperty =
            DependencyProperty.Register("UpdateValueEvent", typeof(UpdateValueEvent), typeof(RadMaskedInputBase), new PropertyMetadata(UpdateValueEvent.PropertyChanged));

        public static readonly DependencyProperty SelectionOnFocusProperty =
            DependencyProperty.Register("SelectionOnFocus", typeof(SelectionOnFocus), typeof(RadMaskedInputBase), new PropertyMetadata(SelectionOnFocus.Unchanged));

        public static readonly DependencyProperty TextModeProperty =
            DependencyProperty.Register("TextMode", typeof(TextMode), typeof(RadMaskedInputBase), new PropertyMetadata(TextMode.MaskedText));

        public static readonly DependencyProperty SectionsNavigationModeProperty =
            DependencyProperty.Register("SectionsNavigationMode", typeof(SectionsNavigationMode), typeof(RadMaskedInputBase), new PropertyMetadata(SectionsNavigationMode.Once));

        public static readonly DependencyProperty EmptyContentProperty =
            DependencyProperty.Register("EmptyContent", typeof(object), typeof(RadMaskedInputBase), new PropertyMetadata(null));

        /// <summary>
        /// Raised before a value the text gave reaches the typed Value; a handled change is
        /// dropped and the text goes back to the current Value.
        /// </summary>
        public static readonly RoutedEvent ValueChangingEvent =
            EventManager.RegisterRoutedEvent("ValueChanging", RoutingStrategy.Bubble, typeof(EventHandler<RadMaskedInputValueChangingEventArgs>), typeof(RadMaskedInputBase));

        /// <summary>
        /// The value as the text reads it, before it reaches the typed Value.
        /// </summary>
        protected static readonly DependencyProperty ValueInternalProperty =
            DependencyProperty.Register("ValueInternal", typeof(object), typeof(RadMaskedInputBase), new PropertyMetadata(null, OnValueInternalChanged));

        private readonly List<int> literalPositions = new List<int>();
        private readonly List<int> escapedPositions = new List<int>();
        private List<Separator> separators = new List<Separator>();
        private string textInternal = string.Empty;
        private string displayText = string.Empty;
        private bool isShowingText;
        private bool isProcessingValue;
        private bool isUpdatingValue;

        public event EventHandler<RadMaskedInputValueChangingEventArgs> ValueChanging
        {
            add { this.AddHandler(ValueChangingEvent, value); }
            remove { this.RemoveHandler(ValueChangingEvent, value); }
        }

        public string Mask
        {
            get { return (string)this.GetValue(MaskProperty); }
            set { this.SetValue(MaskProperty, value); }
        }

        public char Placeholder
        {
            get { return (char)this.GetValue(PlaceholderProperty); }
            set { this.SetValue(PlaceholderProperty, value); }
        }

        public string FormatString
        {
            get { return (string)this.GetValue(FormatStringProperty); }
            set { this.SetValue(FormatStringProperty, value); }
        }

        public CultureInfo Culture
        {
            get { return (CultureInfo)this.GetValue(CultureProperty); }
            set { this.SetValue(CultureProperty, value); }
        }

        public InputBehavior InputBehavior
        {
            get { return (InputBehavior)this.GetValue(InputBehaviorProperty); }
            set { this.SetValue(InputBehaviorProperty, value); }
        }

        public SpinMode SpinMode
        {
            get { return (SpinMode)this.GetValue(SpinModeProperty); }
            set { this.SetValue(SpinModeProperty, value); }
        }

        public UpdateValueEvent UpdateValueEvent
        {
            get { return (UpdateValueEvent)this.GetValue(UpdateValueEventProperty); }
            set { this.SetValue(UpdateValueEventProperty, value); }
        }

        public SelectionOnFocus SelectionOnFocus
        {
            get { return (SelectionOnFocus)this.GetValue(SelectionOnFocusProperty); }
            set { this.SetValue(SelectionOnFocusProperty, value); }
        }

        /// <summary>Reported to UI automation.</summary>
        public TextMode TextMode
        {
            get { return (TextMode)this.GetValue(TextModeProperty); }
            set { this.SetValue(TextModeProperty, value); }
        }

        /// <summary>Reported to UI automation.</summary>
        public SectionsNavigationMode SectionsNavigationMode
        {
            get { return (SectionsNavigationMode)this.GetValue(SectionsNavigationModeProperty); }
            set { this.SetValue(SectionsNavigationModeProperty, value); }
        }

        /// <summary>Reported to UI automation.</summary>
        public object EmptyContent
        {
            get { return this.GetValue(EmptyContentProperty); }
            set { this.SetValue(EmptyContentProperty, value); }
        }

        /// <summary>
        /// The typed Value property of the input, which ValueInternal is passed on to.
        /// </summary>
        internal abstract DependencyProperty BindableValueProperty { get; }

        /// <summary>The numeric token characters, for the numeric mask patterns.</summary>
        protected static string AllowedNumericTokens
        {
            get { return TokenLocator.NumericTokens; }
        }

        /// <summary>
        /// The editing text: the mask layout with the typed characters and placeholders. Setting
        /// it finds the editable slots again.
        /// </summary>
        protected internal string TextInternal
        {
            get
            {
                return this.textInternal;
            }

            set
            {
                this.textInternal = value ?? string.Empty;
                this.UpdateEditableTextEndPositions();
                if (this.IsKeyboardFocusWithin)
                {
                    this.ShowText(this.textInternal);
                }
            }
        }

        protected internal object ValueInternal
        {
            get { return this.GetValue(ValueInternalProperty); }
            set { this.SetValue(ValueInternalProperty, value); }
        }

        /// <summary>Set while ValueInternal is copied from Value, so it is not passed back.</summary>
        protected bool IsValueInternalSync { get; set; }

        protected StringBuilder Builder { get; set; }

        protected StateSnapshot Snapshot { get; set; }

        /// <summary>The mask after the input has expanded it (digit counts, group separators).</summary>
        protected string MaskResolved { get; set; }

        /// <summary>The laid-out mask: token characters where TextInternal has slots.</summary>
        protected string MaskedText { get; set; }

        protected string MaskedTextResolved
        {
            get { return this.MaskedText ?? string.Empty; }
        }

        protected virtual bool HasMask
        {
            get { return !string.IsNullOrEmpty(this.Mask); }
        }

        protected List<int> LiteralPositions
        {
            get { return this.literalPositions; }
        }

        protected List<int> EscapedPositions
        {
            get { return this.escapedPositions; }
        }

        protected List<Separator> Separators
        {
            get { return this.separators; }
        }

        /// <summary>The first slot of the text that is not a literal.</summary>
        protected int EditableTextStart { get; private set; }

        /// <summary>The last slot of the text that is not a literal.</summary>
        protected int EditableTextEnd { get; private set; }

        protected int EditableTextLength
        {
            get { return Math.Max(0, this.EditableTextEnd - this.EditableTextStart + 1); }
        }

        protected virtual InputBehavior InputBehaviorResolved
        {
            get { return this.InputBehavior; }
        }

        /// <summary>Whether the typed Value is bound one way, so it is set without replacing the binding.</summary>
        protected bool IsUsingOneWayBinding
        {
            get
            {
                BindingExpression expression = BindingOperations.GetBindingExpression(this, this.BindableValueProperty);
                return expression != null && expression.ParentBinding.Mode == BindingMode.OneWay;
            }
        }

        protected static bool IsValidToken(char character, TokenTypes type)
        {
            return TokenLocator.GetTokenRule(character, type) != null;
        }

        protected static string TrimTextStart(string text, char[] trimChars)
        {
            return text.TrimStart(trimChars);
        }

        /// <summary>
        /// Passes a change of the typed Value on to the text, unless the change came from the text.
        /// </summary>
        protected static void OnValueChangedBase(DependencyObject d, DependencyPropertyChangedEventArgs args, bool processValue)
        {
            RadMaskedInputBase input = (RadMaskedInputBase)d;
            if (processValue && !input.isUpdatingValue)
            {
                input.ProcessValueChanged();
            }
            else
            {
                input.CoerceDisplayText();
            }
        }

        /// <summary>
        /// Lays the text out again from the typed Value: Value to ValueInternal, the mask, the
        /// editing text and the display text.
        /// </summary>
        protected internal void ProcessValueChanged()
        {
            if (!this.IsInitialized || this.isProcessingValue)
            {
                return;
            }

            this.isProcessingValue = true;
            try
            {
                if (this.Snapshot == null)
                {
                    this.Snapshot = new StateSnapshot(this);
                }

                this.CoerceInternalValueFromStronglyTypeValueOverride();
                this.ParseMaskInternalBase();
                int selectionStart = this.SelectionStart;
                this.TextInternal = this.CoerceTextInternalOverride(ref selectionStart);
                this.CoerceDisplayText();
                this.SetSelectionStart(selectionStart);
                this.Snapshot.TakeSnapshot();
            }
            finally
            {
                this.isProcessingValue = false;
            }
        }

        protected void SetSeparators(params Separator[] separators)
        {
            this.separators = new List<Separator>(separators);
        }

        protected bool IsLiteral(int position)
        {
            return this.literalPositions.Contains(position);
        }

        protected bool IsEscaped(int position)
        {
            return this.escapedPositions.Contains(position);
        }

        protected bool IsPlaceholder(char character)
        {
            return character == this.Placeholder;
        }

        protected virtual bool IsSeparator(char character)
        {
            string token = character.ToString();
            return this.separators.Any(s => s.Token == token);
        }

        /// <summary>
        /// Finds the first and last slots that are not literals, separators or escaped characters.
        /// </summary>
        protected void UpdateEditableTextEndPositions()
        {
            if (!this.HasMask)
            {
                this.EditableTextStart = 0;
                this.EditableTextEnd = this.TextInternal.Length - 1;
                return;
            }

            string text = this.MaskedTextResolved;
            int start = 0;
            while (start < text.Length && !this.IsEditable(start))
            {
                start++;
            }

            int end = text.Length - 1;
            while (end > start && !this.IsEditable(end))
            {
                end--;
            }

            this.EditableTextStart = start;
            this.EditableTextEnd = end;
        }

        /// <summary>
        /// The nearest editable slot at or after (forward) or at or before the position; without
        /// a mask the position itself, kept within the text.
        /// </summary>
        protected int FindNextAvailablePosition(bool forward, int position)
        {
            if (!this.HasMask)
            {
                return Math.Max(0, Math.Min(position, this.TextInternal.Length));
            }

            int step = forward ? 1 : -1;
            for (int i = position; i >= 0 && i < this.MaskedTextResolved.Length; i += step)
            {
                if (this.IsEditable(i))
                {
                    return i;
                }
            }

            return Math.Max(0, Math.Min(position, this.MaskedTextResolved.Length - 1));
        }

        protected int FindPreviousAvailablePositionNoMask()
        {
            return Math.Max(0, this.Snapshot.CaretIndex - 1);
        }

        /// <summary>
        /// The slot just after the nearest separator before the position, or 0.
        /// </summary>
        protected int FindPreviousSeparatorPosition(int position)
        {
            for (int i = Math.Min(position, this.TextInternal.Length) - 1; i >= 0; i--)
            {
                if (this.IsSeparatorNoMask(this.TextInternal[i]))
                {
                    return i + 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Removes characters of the text and puts the caret where they were; with coerceValue the
        /// value is read back from the rest.
        /// </summary>
        protected void Remove(int position, int length, bool coerceValue)
        {
            position = Math.Max(0, Math.Min(position, this.TextInternal.Length));
            length = Math.Max(0, Math.Min(length, this.TextInternal.Length - position));
            this.TextInternal = this.TextInternal.Remove(position, length);
            this.SetSelectionStart(position);
            if (coerceValue && this.CoerceValueOverride())
            {
                this.CoerceTextInternal();
            }
        }

        protected void CoerceDisplayText()
        {
            this.displayText = this.CoerceDisplayTextOverride() ?? string.Empty;
            if (!this.IsKeyboardFocusWithin)
            {
                this.ShowText(this.displayText);
            }
        }

        // Hooks of the inputs.

        /// <summary>Reads TextInternal back into ValueInternal; false if it does not read.</summary>
        protected virtual bool CoerceValueOverride()
        {
            this.ValueInternal = this.TextInternal;
            return true;
        }

        /// <summary>The text the typed Value lays out to.</summary>
        protected virtual string CoerceTextOverride(ref int selectionStart)
        {
            object value = this.GetValue(this.BindableValueProperty);
            return value != null ? value.ToString() : string.Empty;
        }

        /// <summary>The text ValueInternal lays out to.</summary>
        protected virtual string CoerceTextInternalOverride(ref int selectionStart)
        {
            return this.ValueInternal != null ? this.ValueInternal.ToString() : string.Empty;
        }

        protected virtual void CoerceStronglyTypeValueFromInternalValueOverride()
        {
            this.SetValue(this.BindableValueProperty, this.ValueInternal);
        }

        protected virtual void CoerceInternalValueFromStronglyTypeValueOverride()
        {
            this.IsValueInternalSync = true;
            this.ValueInternal = this.GetValue(this.BindableValueProperty);
            this.IsValueInternalSync = false;
        }

        /// <summary>The text shown without focus.</summary>
        protected virtual string CoerceDisplayTextOverride()
        {
            return this.TextInternal;
        }

        /// <summary>
        /// The character to put at the position (which may move to the next slot) and whether the
        /// slot's token accepts it.
        /// </summary>
        protected virtual string GetValidCharOverride(char character, ref int position, bool? forwardSpin, out bool isValid)
        {
            isValid = false;
            if (!this.HasMask)
            {
                isValid = this.IsCharValid(character);
                return character.ToString();
            }

            position = this.FindNextAvailablePosition(true, position);
            if (position < this.MaskedTextResolved.Length && this.IsEditable(position))
            {
                ITokenValidationRule rule = TokenLocator.GetTokenRule(this.MaskedTextResolved[position], TokenTypes.AlphaNumeric);
                isValid = rule != null && rule.IsValid(character);
            }

            return character.ToString();
        }

        protected virtual bool HandleDivideKey()
        {
            return false;
        }

        /// <summary>Enter passes the text on to Value; true marks the key handled.</summary>
        protected virtual bool HandleEnterKey()
        {
            return false;
        }

        protected virtual void HandleLeftKey()
        {
            this.SetSelectionStart(this.HasMask ? this.FindNextAvailablePosition(false, this.SelectionStart - 1) : this.SelectionStart - 1);
        }

        protected virtual bool HandleMultiplyKey()
        {
            return false;
        }

        protected virtual bool HandleSubstractKey()
        {
            this.Snapshot.SaveInUndoHistory(false);
            return false;
        }

        /// <summary>Any other key, by its virtual key code; true marks it handled.</summary>
        protected virtual bool HandleUnknownKeyOverride(int keyCode)
        {
            return false;
        }

        /// <summary>
        /// Reads pasted text into a new ValueInternal (returnString); false if it does not read.
        /// With a mask the characters are typed one by one.
        /// </summary>
        protected virtual bool HandlePasteOverride(object value, out object returnString)
        {
            if (!this.HasMask)
            {
                return this.HandlePasteNoMask(value, out returnString);
            }

            foreach (char character in value.ToString())
            {
                this.TypeChar(character);
            }

            returnString = this.ValueInternal;
            return true;
        }

        protected virtual bool HandlePasteNoMask(object value, out object returnString)
        {
            string text = this.TextInternal.Remove(this.Snapshot.CaretIndex, Math.Min(this.Snapshot.SelectionLength, this.TextInternal.Length - this.Snapshot.CaretIndex));
            string pasted = value.ToString();
            returnString = text.Insert(this.Snapshot.CaretIndex, pasted);
            this.Snapshot.CaretIndex += pasted.Length;
            this.Snapshot.SelectionLength = 0;
            return true;
        }

        /// <summary>Spins the slot at the position up (forward) or down.</summary>
        protected virtual void HandleSpin(int position, bool? forwardSpin)
        {
            if (position < 0 || position >= this.MaskedTextResolved.Length || !this.IsEditable(position))
            {
                return;
            }

            ITokenValidationRule rule = TokenLocator.GetTokenRule(this.MaskedTextResolved[position], TokenTypes.AlphaNumeric);
            if (rule == null)
            {
                return;
            }

            int index = rule.ValidChars.IndexOf(this.TextInternal[position]);
            int count = rule.ValidChars.Length;
            index = index == -1 ? (forwardSpin.Value ? 0 : count - 1) : (index + (forwardSpin.Value ? 1 : count - 1)) % count;
            StringBuilder text = new StringBuilder(this.TextInternal);
            text[position] = rule.ValidChars[index];
            this.TextInternal = text.ToString();
            this.SetSelectionStart(position);
            this.CoerceValueOverride();
        }

        protected virtual void HandleSpinNoMask(bool isUp)
        {
        }

        /// <summary>Clears the value: null, which the inputs turn into their empty value.</summary>
        protected virtual void HandleClearOverride()
        {
            this.Snapshot.SaveInUndoHistory(false);
            this.ValueInternal = null;
            this.CoerceTextInternal();
            this.CoerceDisplayText();
            this.SetSelectionStart(this.EditableTextStart);
        }

        /// <summary>
        /// Puts the character at the position in insert mode: forward pushes the following slots
        /// one to the right (the last one drops out), otherwise the preceding slots move one to
        /// the left into the nearest placeholder and the character goes just before the position.
        /// </summary>
        protected virtual void MoveCharactersInInsertBehaviorOverride(ref int position, char character, bool forward)
        {
            List<int> slots = Enumerable.Range(0, this.TextInternal.Length).Where(this.IsEditable).ToList();
            StringBuilder text = new StringBuilder(this.TextInternal);
            if (forward)
            {
                int at = position;
                int first = slots.FindIndex(i => i >= at);
                if (first == -1)
                {
                    return;
                }

                for (int i = slots.Count - 1; i > first; i--)
                {
                    text[slots[i]] = text[slots[i - 1]];
                }

                text[slots[first]] = character;
                position = first + 1 < slots.Count ? slots[first + 1] : slots[first] + 1;
            }
            else
            {
                int at = position;
                int last = slots.FindLastIndex(i => i < at);
                int free = slots.FindLastIndex(i => i < at && this.IsPlaceholder(text[i]));
                if (last == -1 || free == -1)
                {
                    return;
                }

                for (int i = free; i < last; i++)
                {
                    text[slots[i]] = text[slots[i + 1]];
                }

                text[slots[last]] = character;
            }

            this.TextInternal = text.ToString();
        }

        /// <summary>Called after Culture changed; the inputs rebuild what depends on it.</summary>
        protected virtual void OnCultureChanged()
        {
        }

        /// <summary>The caret position for the SelectionOnFocus setting.</summary>
        protected virtual int OnSelectionOnFocus(SelectionOnFocus selectionOnFocus)
        {
            switch (selectionOnFocus)
            {
                case SelectionOnFocus.CaretToBeginning:
                case SelectionOnFocus.SelectAll:
                    return 0;
                case SelectionOnFocus.CaretToEnd:
                    return this.TextInternal.Length;
                case SelectionOnFocus.Unchanged:
                    return this.SelectionStart;
                default:
                    int placeholder = this.TextInternal.IndexOf(this.Placeholder);
                    return placeholder >= this.EditableTextStart ? placeholder : this.EditableTextStart;
            }
        }

        /// <summary>
        /// Lays out MaskedText and TextInternal from Mask and returns the expanded mask: each
        /// token slot gets the placeholder, every other character is a literal.
        /// </summary>
        protected virtual string ParseMask()
        {
            this.MaskResolved = this.Mask;
            this.LiteralPositions.Clear();
            this.EscapedPositions.Clear();
            if (string.IsNullOrEmpty(this.MaskResolved))
            {
                return string.Empty;
            }

            StringBuilder mask = new StringBuilder(this.MaskResolved);
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i] == '\\' && i + 1 < mask.Length)
                {
                    mask.Remove(i, 1);
                    this.EscapedPositions.Add(i);
                    this.LiteralPositions.Add(i);
                }
                else if (!IsValidToken(mask[i], TokenTypes.AlphaNumeric))
                {
                    this.LiteralPositions.Add(i);
                }
            }

            this.MaskedText = mask.ToString();
            for (int i = 0; i < mask.Length; i++)
            {
                if (!this.IsLiteral(i))
                {
                    mask[i] = this.Placeholder;
                }
            }

            this.TextInternal = mask.ToString();
            return this.MaskedText;
        }

        /// <summary>
        /// Whether the change of ValueInternal to args' NewValue is no change (handled).
        /// </summary>
        protected virtual bool ValueChangingOverride(RoutedEventArgs args)
        {
            RadMaskedInputValueChangingEventArgs arg = (RadMaskedInputValueChangingEventArgs)args;
            object oldValue = this.GetValue(this.BindableValueProperty);
            arg.Handled = object.Equals(arg.NewValue, oldValue);
            arg.ReverseValue = oldValue;
            return arg.Handled;
        }

        /// <summary>The caret's distance from the right end of the text.</summary>
        protected virtual int GetRightOffset()
        {
            return this.TextInternal.Length - this.SelectionStart;
        }

        protected virtual void SetFromRightOffset(int offset)
        {
            this.SetSelectionStart(this.TextInternal.Length - offset);
        }

        /// <summary>Whether a character may be overwritten in place.</summary>
        protected virtual bool CanModifyChar(char character)
        {
            return true;
        }

        /// <summary>Whether a selected character may be cleared.</summary>
        protected virtual bool CanReplaceChar(char character)
        {
            return !this.IsSeparatorNoMask(character);
        }

        /// <summary>Whether a character may be typed without a mask.</summary>
        protected virtual bool IsCharValid(char character)
        {
            return !char.IsControl(character);
        }

        protected virtual bool IsSeparatorNoMask(char character)
        {
            return this.IsSeparator(character);
        }

        /// <summary>Without a mask: the selection is cleared before a character is typed.</summary>
        protected virtual void InsertCharNoMask(char character)
        {
            this.ClearSelectionNoMask();
        }

        protected virtual void HandleBackKeyNoMask()
        {
            if (this.Snapshot.SelectionLength == 0 && this.Snapshot.CaretIndex == 0)
            {
                return;
            }

            int position = this.Snapshot.SelectionLength == 0 ? this.FindPreviousAvailablePositionNoMask() : this.Snapshot.CaretIndex;
            this.Remove(position, Math.Max(1, this.Snapshot.SelectionLength), true);
        }

        /// <summary>Clears the slot at the position and moves past it.</summary>
        protected virtual void ReplaceChar(StringBuilder text, ref int position)
        {
            if (this.IsEditable(position) && this.CanReplaceChar(text[position]))
            {
                text[position] = this.HasMask ? this.Placeholder : text[position];
            }

            position++;
        }

        /// <summary>Removes the selected characters that may be removed.</summary>
        protected virtual void ClearSelectionNoMask()
        {
            if (this.SelectionLength == 0)
            {
                return;
            }

            int start = this.SelectionStart;
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < this.TextInternal.Length; i++)
            {
                bool selected = i >= start && i < start + this.SelectionLength;
                if (!selected || !this.CanReplaceChar(this.TextInternal[i]))
                {
                    text.Append(this.TextInternal[i]);
                }
            }

            this.TextInternal = text.ToString();
            this.Select(start, 0);
        }

        internal void Restore(StateSnapshot snapshot)
        {
            this.TextInternal = snapshot.Text;
            this.ValueInternal = snapshot.ValueInternal;
            this.CoerceDisplayText();
            this.Select(Math.Min(snapshot.CaretIndex, this.Text.Length), snapshot.SelectionLength);
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.ProcessValueChanged();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadMaskedInputBaseAutomationPeer(this);
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            this.ShowText(this.TextInternal);
            if (this.SelectionOnFocus == SelectionOnFocus.SelectAll)
            {
                this.SelectAll();
            }
            else
            {
                this.SetSelectionStart(this.OnSelectionOnFocus(this.SelectionOnFocus));
            }
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            if (this.UpdateValueEvent == UpdateValueEvent.LostFocus)
            {
                this.PassValueOn();
            }

            this.CoerceDisplayText();
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = true;
            if (this.IsReadOnly || string.IsNullOrEmpty(e.Text) || this.Snapshot == null)
            {
                return;
            }

            this.Snapshot.SaveInUndoHistory(false);
            foreach (char character in e.Text)
            {
                this.TypeChar(character);
            }

            this.CoerceDisplayText();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Handled || this.Snapshot == null)
            {
                return;
            }

            Key key = e.Key == Key.System ? e.SystemKey : e.Key;
            bool control = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
            this.Snapshot.TakeSnapshot();
            switch (key)
            {
                case Key.Tab:
                case Key.Home:
                case Key.End:
                case Key.LeftShift:
                case Key.RightShift:
                case Key.LeftCtrl:
                case Key.RightCtrl:
                case Key.LeftAlt:
                case Key.RightAlt:
                    return;
                case Key.Left:
                    if (!control && (Keyboard.Modifiers & ModifierKeys.Shift) == 0)
                    {
                        this.HandleLeftKey();
                        e.Handled = true;
                    }

                    return;
                case Key.Right:
                    if (!control && (Keyboard.Modifiers & ModifierKeys.Shift) == 0)
                    {
                        this.SetSelectionStart(this.HasMask ? this.FindNextAvailablePosition(true, this.SelectionStart + 1) : this.SelectionStart + 1);
                        e.Handled = true;
                    }

                    return;
                case Key.Enter:
                    this.PassValueOn();
                    e.Handled = this.HandleEnterKey();
                    return;
            }

            if (this.IsReadOnly)
            {
                return;
            }

            e.Handled = true;
            switch (key)
            {
                case Key.Back:
                    this.HandleDelete(true);
                    break;
                case Key.Delete:
                    this.HandleDelete(false);
                    break;
                case Key.Up:
                case Key.Down:
                    this.Snapshot.SaveInUndoHistory(false);
                    if (this.HasMask)
                    {
                        this.HandleSpin(this.SelectionStart, key == Key.Up);
                    }
                    else
                    {
                        this.HandleSpinNoMask(key == Key.Up);
                    }

                    break;
                case Key.Subtract:
                case Key.OemMinus:
                    e.Handled = this.HandleSubstractKey();
                    break;
                case Key.Multiply:
                    e.Handled = this.HandleMultiplyKey();
                    break;
                case Key.Divide:
                    e.Handled = this.HandleDivideKey();
                    break;
                case Key.V:
                case Key.X:
                case Key.Z:
                case Key.A:
                case Key.C:
                    e.Handled = control ? this.HandleControlKey(key) : this.HandleUnknownKeyOverride(KeyInterop.VirtualKeyFromKey(key));
                    break;
                default:
                    e.Handled = this.HandleUnknownKeyOverride(KeyInterop.VirtualKeyFromKey(key));
                    break;
            }

            this.CoerceDisplayText();
        }

        /// <summary>Lays TextInternal out again from ValueInternal, keeping the caret where the input puts it.</summary>
        protected void CoerceTextInternal()
        {
            int selectionStart = this.SelectionStart;
            this.TextInternal = this.CoerceTextInternalOverride(ref selectionStart);
            this.SetSelectionStart(selectionStart);
        }

        private static void OnLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadMaskedInputBase)d).ProcessValueChanged();
        }

        private static void OnCulturePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadMaskedInputBase)d).OnCultureChanged();
        }

        /// <summary>
        /// A ValueInternal that the text gave (not one copied from Value) goes on to Value at once
        /// when UpdateValueEvent is PropertyChanged.
        /// </summary>
        private static void OnValueInternalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadMaskedInputBase input = (RadMaskedInputBase)d;
            if (!input.IsValueInternalSync && !input.isProcessingValue && input.UpdateValueEvent == UpdateValueEvent.PropertyChanged)
            {
                input.PassValueOn();
            }
        }

        private bool IsEditable(int position)
        {
            return position >= 0 && position < this.MaskedTextResolved.Length && !this.IsLiteral(position) && !this.IsEscaped(position) && !this.IsSeparator(this.MaskedTextResolved[position]);
        }

        private void PassValueOn()
        {
            if (this.isUpdatingValue)
            {
                return;
            }

            RadMaskedInputValueChangingEventArgs args = new RadMaskedInputValueChangingEventArgs(this.ValueInternal, this.TextInternal, ValueChangingEvent, this);
            if (this.ValueChangingOverride(args))
            {
                return;
            }

            this.RaiseEvent(args);
            if (args.Handled)
            {
                this.CoerceInternalValueFromStronglyTypeValueOverride();
                this.CoerceTextInternal();
                this.CoerceDisplayText();
                return;
            }

            this.isUpdatingValue = true;
            try
            {
                this.CoerceStronglyTypeValueFromInternalValueOverride();
            }
            finally
            {
                this.isUpdatingValue = false;
            }
        }

        /// <summary>
        /// Types one character at the caret: without a mask through InsertCharNoMask, with a mask
        /// into the slot at or after the caret (replacing it, or pushing the others in insert
        /// mode), after which the text is read back into the value and laid out again.
        /// </summary>
        private void TypeChar(char character)
        {
            this.Snapshot.TakeSnapshot();
            if (!this.HasMask)
            {
                this.InsertCharNoMask(character);
                return;
            }

            if (this.SelectionLength > 0)
            {
                this.ClearSelection();
            }

            int position = this.SelectionStart;
            bool isValid;
            string valid = this.GetValidCharOverride(character, ref position, null, out isValid);
            if (!isValid || position < this.EditableTextStart || position > this.EditableTextEnd || position >= this.TextInternal.Length)
            {
                return;
            }

            int caret;
            if (this.InputBehaviorResolved == InputBehavior.Insert && !this.IsPlaceholder(this.TextInternal[position]))
            {
                int at = position;
                bool hasRoomBefore = Enumerable.Range(this.EditableTextStart, Math.Max(0, at - this.EditableTextStart)).Any(i => this.IsEditable(i) && this.IsPlaceholder(this.TextInternal[i]));
                if (hasRoomBefore)
                {
                    this.MoveCharactersInInsertBehaviorOverride(ref at, valid[0], false);
                    caret = position;
                }
                else
                {
                    this.MoveCharactersInInsertBehaviorOverride(ref at, valid[0], true);
                    caret = at;
                }
            }
            else
            {
                StringBuilder text = new StringBuilder(this.TextInternal);
                text[position] = valid[0];
                this.TextInternal = text.ToString();
                caret = this.FindNextAvailablePosition(true, position + 1);
                caret = caret <= position ? position + 1 : caret;
            }

            int rightOffset = this.TextInternal.Length - caret;
            if (this.CoerceValueOverride())
            {
                this.CoerceTextInternal();
                this.SetSelectionStart(this.TextInternal.Length - rightOffset);
            }
            else
            {
                this.Snapshot.RestoreSnapshot();
            }
        }

        private void ClearSelection()
        {
            StringBuilder text = new StringBuilder(this.TextInternal);
            int start = this.SelectionStart;
            int end = Math.Min(text.Length, start + this.SelectionLength);
            for (int position = start; position < end;)
            {
                this.ReplaceChar(text, ref position);
            }

            this.TextInternal = text.ToString();
            this.Select(start, 0);
        }

        private void HandleDelete(bool back)
        {
            this.Snapshot.SaveInUndoHistory(false);
            if (!this.HasMask)
            {
                if (back)
                {
                    this.HandleBackKeyNoMask();
                }
                else if (this.SelectionLength > 0 || this.SelectionStart < this.TextInternal.Length)
                {
                    this.Remove(this.SelectionStart, Math.Max(1, this.SelectionLength), true);
                }

                return;
            }

            if (this.SelectionLength > 0)
            {
                this.ClearSelection();
            }
            else
            {
                int position = back ? this.FindNextAvailablePosition(false, this.SelectionStart - 1) : this.FindNextAvailablePosition(true, this.SelectionStart);
                if (!this.IsEditable(position) || (back && position >= this.SelectionStart))
                {
                    return;
                }

                StringBuilder text = new StringBuilder(this.TextInternal);
                int next = position;
                this.ReplaceChar(text, ref next);
                this.TextInternal = text.ToString();
                this.SetSelectionStart(back ? position : next);
            }

            int rightOffset = this.TextInternal.Length - this.SelectionStart;
            if (this.CoerceValueOverride())
            {
                this.CoerceTextInternal();
                this.SetSelectionStart(this.TextInternal.Length - rightOffset);
            }
            else
            {
                this.Snapshot.RestoreSnapshot();
            }
        }

        private bool HandleControlKey(Key key)
        {
            switch (key)
            {
                case Key.A:
                    this.SelectAll();
                    return true;
                case Key.C:
                    return false;
                case Key.Z:
                    this.Snapshot.Undo();
                    return true;
                case Key.X:
                    if (this.SelectionLength > 0)
                    {
                        Clipboard.SetText(this.SelectedText);
                        this.HandleDelete(false);
                    }

                    return true;
                default:
                    this.PasteText(Clipboard.GetText());
                    return true;
            }
        }

        /// <summary>
        /// Pastes the text over the selection: the input reads it into a new value (through
        /// HandlePasteOverride) and the text is laid out again.
        /// </summary>
        internal void PasteText(string pasted)
        {
            object value;
            this.Snapshot.SaveInUndoHistory(false);
            this.Snapshot.TakeSnapshot();
            if (!string.IsNullOrEmpty(pasted) && this.HandlePasteOverride(pasted, out value))
            {
                int caret = this.Snapshot.CaretIndex;
                this.ValueInternal = value;
                this.CoerceTextInternal();
                this.CoerceDisplayText();
                this.SetSelectionStart(caret);
            }
        }

        private void ParseMaskInternalBase()
        {
            this.ParseMask();
            this.UpdateEditableTextEndPositions();
        }

        private void ShowText(string text)
        {
            if (this.isShowingText || this.Text == text)
            {
                return;
            }

            int selectionStart = this.SelectionStart;
            this.isShowingText = true;
            this.Text = text;
            this.isShowingText = false;
            this.SetSelectionStart(selectionStart);
        }

        private void SetSelectionStart(int position)
        {
            this.Select(Math.Max(0, Math.Min(position, this.Text.Length)), 0);
        }
    }
}
