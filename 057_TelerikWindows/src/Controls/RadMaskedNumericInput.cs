/*
 * A numeric masked input control that turns a numeric mask into a text template of placeholders,
 * group separators and the culture's sign and percent patterns. It then keeps three things in
 * step: the nullable double Value, an internal value, and the text shown to the user. ParseMask,
 * ParseDigitMask, ParseLiteralMask and InsertSeparators build MaskedText, TextInternal, Precision
 * and the percentage flag. CoerceText renders a number into that template, and CoerceValueOverride
 * parses the template back into ValueInternal, which is then copied to Value. IsNegativeValue
 * holds the sign, and changing it re-signs ValueInternal; toggling it also re-parses the mask so
 * the negative pattern wraps the template. A parallel set of NoMask methods covers the case
 * without a mask, working on plain formatted text with caret offsets measured from the decimal
 * separator.
 */
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Input;
    using Telerik.Licensing;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Controls.MaskedInput;
    using Telerik.Windows.Controls.MaskedInput.Extensions;
    using Telerik.Windows.Controls.MaskedInput.Tokens;
    using Telerik.Windows.Controls.MaskedInput.Tokens.Numeric;

    /// <summary>
    /// Represents a RadMaskedInput control that filters the user input and allows only number values.
    /// </summary>
    [Themable]
    [TelerikToolboxCategory("Input")]
    [GridViewEditorProvider(typeof(MaskedNumericInputGridViewEditor))]
    [LicenseProvider(typeof(TelerikLicenseProvider))]
    public class RadMaskedNumericInput : RadMaskedInputBase
    {
        /// <summary>
        /// Identifies the AllowSkipPlaceholders dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowSkipPlaceholdersProperty =
           DependencyProperty.Register("AllowSkipPlaceholders", typeof(bool), typeof(RadMaskedNumericInput),
           new PropertyMetadata(true));

        /// <summary>
        /// Identifies the AutoFillZeros dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoFillZerosProperty =
            DependencyProperty.Register("AutoFillZeros", typeof(bool), typeof(RadMaskedNumericInput),
            new PropertyMetadata(true));

        /// <summary>
        /// Identifies the AutoFillNumberGroupSeparators dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoFillNumberGroupSeparatorsProperty =
            DependencyProperty.Register("AutoFillNumberGroupSeparators", typeof(bool), typeof(RadMaskedNumericInput),
            new PropertyMetadata(true, OnAutoFillNumberGroupSeparatorsChanged));

        /// <summary>
        /// Identifies the Value dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double?), typeof(RadMaskedNumericInput),
            new FrameworkPropertyMetadata((double?)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        /// <summary>
        /// Compared against the decimal separator token in HandleUnknownKeyOverride to decide
        /// whether a pressed key stands for the culture's decimal separator.
        /// </summary>
        internal const string CommaCharacter = ",";
        internal const string PointCharacter = ".";
        /// <summary>
        /// Checked in HandleUnknownKeyOverride; either key clears a negative sign instead of being
        /// typed.
        /// </summary>
        private const int PositiveKeyCode = 187;
        private const int AddKeyCode = 107;

        /// <summary>
        /// Backing field for Precision. ParseDigitMask and ParseLiteralMask overwrite it from the
        /// mask, and CoerceText reads it as the count of decimals in the "F" format.
        /// </summary>
        private int precision;
        /// <summary>
        /// Backing field for IsNegativeValue. HandleClearOverride and ClearSelectionNoMask write it
        /// directly, which skips OnIsNegativeValueChanged, so ValueInternal is not re-signed on
        /// those paths.
        /// </summary>
        private bool isNegativeValue;

        /// <summary>
        /// Initializes static members of the <see cref="RadMaskedNumericInput"/> class.
        /// </summary>
        static RadMaskedNumericInput()
        {
            // Points the default style key at this type, so the theme template for this control is
            // looked up instead of the base class's template.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(RadMaskedNumericInput), new FrameworkPropertyMetadata(typeof(RadMaskedNumericInput)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadMaskedNumericInput"/> class.
        /// </summary>
        public RadMaskedNumericInput()
        {
            // Runs the license check before any separator or culture state is built.
            TelerikLicense.Verify(this);

            // Builds the separator tokens from the current Culture. OnCultureChanged repeats these
            // same four assignments whenever the culture changes.
            DecimalSeparator = new Separator(Culture.NumberFormat.NumberDecimalSeparator, false, true);
            NumberSeparator = new Separator(Culture.NumberFormat.NumberGroupSeparator, true, false);
            NegativeSign = new Separator(Culture.NumberFormat.NegativeSign, false, true);
            PercentageSign = new Separator(Culture.NumberFormat.PercentSymbol, false, true);

            // Registers the tokens with the base class. The negative sign is passed in both of the
            // last two slots. CoerceText later splits formatted numbers on the registered
            // Separators list.
            this.SetSeparators(this.NumberSeparator, this.DecimalSeparator, this.NegativeSign, this.NegativeSign);
        }

        #region Properties

        /// <summary>
        /// Indicates whether placeholder characters could skip when input caret lands on them.
        /// </summary>
        public bool AllowSkipPlaceholders
        {
            // Defaults to true. When false, GetValidCharOverride moves the caret through
            // CalculateNewPosition before validating a typed character, and HandleLeftKey keeps
            // the caret from moving left past the last placeholder.
            get
            {
                return (bool)this.GetValue(AllowSkipPlaceholdersProperty);
            }

            set
            {
                this.SetValue(AllowSkipPlaceholdersProperty, value);
            }
        }

        /// <summary>
        /// Indicates whether input zeros will be added automatically.
        /// </summary>
        public bool AutoFillZeros
        {
            // Defaults to true. When true, CoerceValueOverride turns every placeholder left in the
            // editable text into '0' before parsing, so blank slots count as zeros rather than
            // being dropped.
            get
            {
                return (bool)this.GetValue(AutoFillZerosProperty);
            }

            set
            {
                this.SetValue(AutoFillZerosProperty, value);
            }
        }

        /// <summary>
        /// Indicates whether number group separators would be added automatically.
        /// </summary>
        public bool AutoFillNumberGroupSeparators
        {
            // Defaults to true. Controls whether the mask parsers insert culture group separators
            // into the expanded mask. Changing it calls ProcessValueChanged so the template is
            // rebuilt.
            get
            {
                return (bool)this.GetValue(AutoFillNumberGroupSeparatorsProperty);
            }

            set
            {
                this.SetValue(AutoFillNumberGroupSeparatorsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the control.
        /// </summary>
        public double? Value
        {
            // Nullable double that defaults to 0 and binds two-way by default. Its change callback
            // goes through OnValueChangedBase; the internal value is copied from it in
            // CoerceInternalValueFromStronglyTypeValueOverride.
            get
            {
                return (double?)this.GetValue(ValueProperty);
            }

            set
            {
                this.SetValue(ValueProperty, value);
            }
        }

        internal override DependencyProperty BindableValueProperty
        {
            get
            {
                // Tells the base class that Value is the property to bind and synchronize with
                // ValueInternal.
                return ValueProperty;
            }
        }

        /// <summary>
        /// Gets or sets the decimal separator token used to seperate the integer part from the decimal part.
        /// </summary>
        protected Separator DecimalSeparator
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number separator token.
        /// </summary>
        protected Separator NumberSeparator
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the negative sign token used to indicate negative numbers.
        /// </summary>
        protected Separator NegativeSign
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the percentage sign token used to indicate percents.
        /// </summary>
        protected Separator PercentageSign
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the precision of the value.
        /// </summary>
        protected int Precision
        {
            // Number of decimal digits in the template. It is set as a side effect of mask
            // parsing, so it is only meaningful after ParseMask or ParseMaskInternal has run.
            get
            {
                return this.precision;
            }

            set
            {
                this.precision = value;
            }
        }

        /// <summary>
        /// Gets the input behavior that is currently used.
        /// </summary>
        protected override InputBehavior InputBehaviorResolved
        {
            get
            {
                // Chooses between the configured behavior, Insert and Replace, based on the text.
                // If a placeholder lies in the editable area, the configured behavior holds unless
                // the caret sits past the decimal separator, which gives Replace; a null value
                // restores the configured behavior again. With no placeholder and a leading '0',
                // or with the caret on the separator of a zero value, Insert is used so typed
                // digits push the zero along. In every other case Replace is used.
                InputBehavior inputBehavior = this.InputBehavior;
                int placeholderIndex = this.TextInternal.IndexOf(this.Placeholder);
                int decimalSeparatorIndex = this.GetDecimalSeparatorIndex(this.TextInternal);

                if (placeholderIndex >= this.EditableTextStart)
                {
                    // The decimal index is -1 when the text has no separator inside the editable
                    // bounds, so that case is excluded explicitly before comparing against the
                    // snapshot caret.
                    if (this.SelectionStart > decimalSeparatorIndex && decimalSeparatorIndex != -1 && decimalSeparatorIndex < this.Snapshot.CaretIndex)
                    {
                        inputBehavior = InputBehavior.Replace;
                    }

                    // With an empty value the fraction has nothing to overwrite, so the user's
                    // configured behavior wins over the Replace chosen just above.
                    if (this.ValueInternal == null)
                    {
                        inputBehavior = this.InputBehavior;
                    }
                }
                else if (placeholderIndex == -1 && this.TextInternal.Length > this.EditableTextStart && this.TextInternal[this.EditableTextStart] == '0')
                {
                    // A filled template whose first editable character is '0' is a zero being
                    // typed over; inserting lets new digits push it rather than overwrite it one
                    // by one.
                    inputBehavior = InputBehavior.Insert;
                }
                else if (decimalSeparatorIndex == this.SelectionStart && this.ValueInternal != null && (double)this.ValueInternal == 0)
                {
                    // Caret exactly on the decimal separator of a zero value, for example at index
                    // 1 of "0.00": Insert places digits before the separator.
                    inputBehavior = InputBehavior.Insert;
                }
                else
                {
                    // This branch is also reached when a placeholder exists but lies before
                    // EditableTextStart.
                    inputBehavior = InputBehavior.Replace;
                }

                return inputBehavior;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the current value is negative.
        /// </summary>
        protected virtual bool IsNegativeValue
        {
            get
            {
                // The setter fires OnIsNegativeValueChanged only on an actual change, so setting
                // the same sign twice does not re-sign ValueInternal or move the caret.
                return this.isNegativeValue;
            }

            set
            {
                if (this.isNegativeValue != value)
                {
                    this.isNegativeValue = value;
                    this.OnIsNegativeValueChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the current value is a percentage value.
        /// </summary>
        protected bool IsPercentageValue
        {
            // Set by the mask parsers when the numeric part starts with 'p' or the mask is exactly
            // "p", and by CoerceTextNoMask from the formatted output. When true, parsed text is
            // divided by 100 and rendered values are multiplied by 100.
            get;
            set;
        }

        private static string DigitMask
        {
            get
            {
                // Regex for compact numeric masks: at most one allowed token character, then a
                // digit count, an optional ',' or '.', and an optional precision. For a token x,
                // the mask "x5.2" matches with groups x, 5 and 2.
                return "([" + AllowedNumericTokens + "]?)([0-9]+)[,.]?([0-9]*)";
            }
        }

        private static string LiteralMask
        {
            get
            {
                // Regex for spelled-out masks: a run of token characters, any ',' or '.'
                // characters, then more token characters. For a token #, "###.##" matches whole.
                // ParseMask only tries this regex when DigitMask finds nothing.
                return "([" + AllowedNumericTokens + "]+)[,.]*([" + AllowedNumericTokens + "]*)";
            }
        }
        #endregion

        /// <summary>
        /// Inserts group separators into the integer part of an expanded mask, counting leftward
        /// from the first ',' or '.' (or from the end). The first two group sizes are placed
        /// explicitly and the third repeats. For example, "#########" with sizes {3} becomes
        /// "###,###,###". With sizes {3,2}, the third size falls back to the last entry, so the
        /// result is "##,##,##,###". A single size of 0 returns the mask unchanged.
        /// </summary>
        internal static string InsertSeparators(string mask, int[] groupSizes, string groupSeparator)
        {
            StringBuilder builder = new StringBuilder(mask);

            if (groupSizes.Count() == 1 && groupSizes[0] == 0)
            {
                return builder.ToString();
            }

            int first = 0, second = 0;
            int third = 0;

            // An empty size array throws, but only after the single-zero check above has let {0}
            // through unchanged.
            if (groupSizes.Length == 0)
            {
                throw new ArgumentException("Invalid number NumberGroupSizes.");
            }

            // first group size
            first = groupSizes[0];

            // second group size
            second = groupSizes.Length > 1 ? groupSizes[1] : groupSizes[0];

            // third group size
            third = groupSizes.Length > 2 ? groupSizes[2] : groupSizes[groupSizes.Length - 1];

            // The first size must pass the 1 to 9 range check. The second is checked only when
            // exactly three sizes are given, so for {3,0} the second group is 0 wide.
            if (!MathUtilities.IsInRange(first, 1, 9) || (!MathUtilities.IsInRange(second, 1, 9) && groupSizes.Length == 3))
            {
                throw new ArgumentException("Invalid size of NumberGroupSizes.");
            }

            // A trailing size of 0 means "no further grouping". int.MaxValue makes the modulo test
            // in the loop below never fire for a nonzero count.
            if (third == 0)
            {
                third = int.MaxValue;
            }

            // The mask's decimal point is found as a literal ',' or '.', whatever the culture.
            // Groups are counted leftward from this end index.
            int separatorIndex = builder.ToString().IndexOfAny(new char[] { ',', '.' });
            int count = 0;
            int end = separatorIndex == -1 ? builder.Length : separatorIndex;

            // check if we can insert the 1st separator
            if (first >= end || end - first < 0)
            {
                return builder.ToString();
            }

            // insert the 1st group size
            builder.Insert(end - first, groupSeparator);

            //// check if we can insert the 2nd separator
            if (end - second - first < 0 || (second + first) >= end)
            {
                return builder.ToString();
            }

            // insert the 2nd group size
            builder.Insert(end - second - first, groupSeparator);

            // subtract first and second group size
            end = end - (second + first);

            // insert the 3rd group size and the rest of the separators
            for (int i = end; i >= 0; i--)
            {
                // The count starts at the digit just left of the second group and steps left. A
                // separator is inserted after every full third-size group. The count == end test
                // skips the far-left boundary so no separator leads the mask. The inserts land at
                // or before end, so positions still to be visited do not shift.
                if (count != end && count != 0 && count % third == 0)
                {
                    builder.Insert(i, groupSeparator);
                }

                count++;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Handles spelled-out masks such as "###.##". Precision becomes the length of the part
        /// after the first ',' or '.' (here 2), and a leading 'p' marks a percentage. Group
        /// separators use NumberGroupSizes even for percentages, so "######.##" becomes
        /// "###,###.##" under three-digit grouping.
        /// </summary>
        internal string ParseLiteralMask(string mask)
        {
            bool hasPrecision = false;
            string[] numberParts = mask.Split(new char[] { ',', '.' }, StringSplitOptions.RemoveEmptyEntries);

            // Without a fraction part, Precision keeps whatever value it had from an earlier
            // parse.
            hasPrecision = numberParts.Length > 1;
            if (hasPrecision)
            {
                this.Precision = numberParts[1].Length;
            }

            this.IsPercentageValue = numberParts[0].Length > 0 ? numberParts[0][0] == 'p' : false;

            string priceResult = mask;

            if (this.AutoFillNumberGroupSeparators)
            {
                priceResult = InsertSeparatorsOverride(mask, this.Culture.NumberFormat.NumberGroupSizes, this.Culture.NumberFormat.NumberGroupSeparator);
            }

            return priceResult;
        }

        /// <summary>
        /// Expands a compact mask such as "x5.2" into a spelled-out one. It builds the decimal
        /// token plus precision copies of x, then prefixes 5 copies of x, giving "xxxxx.xx". With
        /// three-digit grouping this becomes "xx,xxx.xx". A lone token "x" yields a single x, and a
        /// size of 0 is raised to 1.
        /// </summary>
        internal string ParseDigitMask(string mask)
        {
            var result = new StringBuilder();
            bool hasPrecision = false;
            string[] numberParts = mask.Split(new char[] { ',', '.' }, StringSplitOptions.RemoveEmptyEntries);

            bool isDigitMask = numberParts[0].Length > 0;
            INumericTokenValidationRule rule = isDigitMask ?
              TokenLocator.GetTokenRule(numberParts[0][0], TokenTypes.AlphaNumeric) as INumericTokenValidationRule : null;

            // A first character with no numeric token rule leaves the mask text as it is, and
            // Precision and the percentage flag are not touched.
            if (rule == null)
            {
                return mask;
            }

            // Rules that disallow precision force 0 decimals. Otherwise the digits after the
            // separator are parsed, and a missing or non-numeric part gives 0.
            int precision = this.Precision;
            if (rule != null && !rule.AllowsPrecision)
            {
                precision = 0;
                hasPrecision = false;
            }
            else
            {
                if (numberParts.Length <= 1 || !int.TryParse(numberParts[1].ToString(), out precision))
                {
                    precision = 0;
                }
            }

            this.Precision = precision;
            hasPrecision = this.Precision > 0;

            if (hasPrecision)
            {
                // The culture's decimal token goes in first; the integer token run is inserted in
                // front of it later, so the fraction follows the separator.
                result.Append(this.DecimalSeparator.Token);
            }

            this.IsPercentageValue = numberParts[0].Length > 0 ? numberParts[0][0] == 'p' : false;

            if (numberParts[0].Length > 0)
            {
                result.Append(new string(numberParts[0][0], this.Precision));
            }

            // One character means one integer slot. Otherwise the digits after the token give the
            // slot count, as in "x5" giving five slots.
            if (numberParts[0].Length == 1)
            {
                result.Insert(0, numberParts[0][0].ToString());
            }
            else if (numberParts[0].Length > 1)
            {
                int numberSize = int.Parse(numberParts[0].Substring(1).ToString());
                if (numberSize == 0)
                {
                    numberSize++;
                }

                result.Insert(0, new string(numberParts[0][0], numberSize));
            }

            string priceResult = result.ToString();

            if (this.AutoFillNumberGroupSeparators)
            {
                if (this.IsPercentageValue)
                {
                    // Percentages use the culture's percent grouping and separator; other numbers
                    // use the number grouping.
                    priceResult = InsertSeparatorsOverride(priceResult, this.Culture.NumberFormat.PercentGroupSizes, this.Culture.NumberFormat.PercentGroupSeparator);
                }
                else
                {
                    priceResult = InsertSeparatorsOverride(priceResult, this.Culture.NumberFormat.NumberGroupSizes, this.Culture.NumberFormat.NumberGroupSeparator);
                }
            }

            return priceResult;
        }

        /// <summary>
        /// Protected entry point to InsertSeparators so derived controls can reuse the same
        /// grouping rules.
        /// </summary>
        protected static string InsertSeparatorsOverride(string mask, int[] groupSizes, string groupSeparator)
        {
            return InsertSeparators(mask, groupSizes, groupSeparator);
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Sets the style manager's default style key again once initialization has completed.
            StyleManager.SetDefaultStyleKey(this, typeof(RadMaskedNumericInput));
        }

        /// <summary>
        /// Parses the editable text of a masked template back into ValueInternal. It first
        /// normalizes the text into a plain number string, then parses with the control culture and
        /// falls back to the invariant culture. Text with no digits becomes 0, or null when
        /// AllowNull is set. Percentage and sign flags are applied last. It returns false if
        /// parsing fails or the substring is out of range; in the out-of-range case the snapshot is
        /// restored.
        /// </summary>
        protected override bool CoerceValueOverride()
        {
            if (!this.HasMask)
            {
                return this.CoerceValueNoMask();
            }

            bool isParsed = false;

            try
            {
                // Text outside the editable bounds, such as prefix literals or a sign template, is
                // cut away before parsing.
                string temp = this.TextInternal.Substring(this.EditableTextStart, this.EditableTextLength);

                char numberSeparatorChar = this.NumberSeparator.Token.Length == 0 ? '\0' : this.NumberSeparator.Token[0];
                // Placeholders and the group separator's first character are stripped from the
                // start. An empty group token is replaced by '\0' so the trim set stays valid.
                string result = RadMaskedInputBase.TrimTextStart(temp, new char[] { this.Placeholder, numberSeparatorChar });
                if (this.GetDecimalSeparatorIndex(temp) != -1)
                {
                    // Trailing placeholders are trimmed only when the text contains a decimal
                    // separator, so blank fraction slots do not reach the parse.
                    result = result.TrimEnd(this.Placeholder);
                }

                this.Builder = new StringBuilder(result);

                if (this.AutoFillZeros)
                {
                    this.Builder.Replace(this.Placeholder.ToString(), "0");
                }

                // Without AutoFillZeros, placeholders from the decimal separator onward become
                // '0', and any still left, for example in the integer part, are removed.
                if (this.Builder.ToString().Contains(this.Placeholder))
                {
                    int index = this.GetDecimalSeparatorIndex(result);
                    ////if index=0 no need for replace
                    if ( index - 1>= 0)
                    {
                        this.Builder.Replace(this.Placeholder, '0', index, this.Builder.Length - index);
                    }

                    if (this.Builder.ToString().IndexOf(Placeholder) > -1)
                    {
                        this.Builder.Replace(this.Placeholder.ToString(), string.Empty, 0, this.Builder.Length);
                    }
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // A substring past the text's end throws ArgumentOutOfRangeException. The previous
                // state is restored and the caller is told nothing was parsed.
                this.Snapshot.RestoreSnapshot();
                return false;
            }

            double tempValue = 0.0d;
            bool resetToNull = false;
            string toParse = this.Builder.ToString();

            isParsed = double.TryParse(toParse, NumberStyles.Any, this.Culture, out tempValue);

            if (!isParsed)
            {
                string decimalSeparator = this.Culture.NumberFormat.NumberDecimalSeparator;
                string numberSeparator = this.Culture.NumberFormat.NumberGroupSeparator;

                if (!string.IsNullOrEmpty(decimalSeparator) && !string.IsNullOrEmpty(numberSeparator))
                {
                    // Maps the culture separators onto invariant ones through a temporary '&'. For
                    // a culture with decimal "," and group ".", "1.234,5" becomes "1,234.5", which
                    // parses invariantly as 1234.5.
                    toParse = toParse.Replace(decimalSeparator, "&").Replace(numberSeparator, ",").Replace("&", ".");
                }

                isParsed = double.TryParse(toParse, NumberStyles.Any, CultureInfo.InvariantCulture, out tempValue);
            }

            if (!isParsed)
            {
                // A template with no digits, such as all placeholders, is treated as an empty
                // value, not as a parse failure.
                int digitsCount = this.Builder.ToString().Count(x => char.IsDigit(x));

                if (digitsCount == 0)
                {
                    isParsed = true;
                    resetToNull = false;

                    var result = (double?)(0);
                    if (MaskedInputExtensions.GetAllowNull(this))
                    {
                        result = null;

                        resetToNull = true;
                    }

                    this.SetValue(ValueInternalProperty, result);
                }
                else if (digitsCount == 1 && this.Builder.ToString().IndexOf('0') != -1)
                {
                    // A single digit that is '0' counts as parsed. tempValue stays 0 because
                    // TryParse sets its output to 0 on failure.
                    isParsed = true;
                }
            }

            if (isParsed)
            {
                if (this.IsPercentageValue)
                {
                    // The text shows percent units, so "12.5" becomes 0.125; with the negative
                    // flag set, it becomes -0.125 below.
                    tempValue = tempValue / 100;
                }

                // Digits carry no sign here, because the sign lives in the template, so the flag
                // supplies it. A zero stays zero.
                if (this.IsNegativeValue && tempValue > 0)
                {
                    tempValue = -tempValue;
                }

                object valueInternal = null;

                if (resetToNull)
                {
                    valueInternal = null;
                }
                else
                {
                    valueInternal = tempValue;
                }

                this.SetValue(ValueInternalProperty, valueInternal);
            }

            return isParsed;
        }

        /// <summary>
        /// Renders the public Value into the template.
        /// </summary>
        protected override string CoerceTextOverride(ref int selectionStart)
        {
            return this.CoerceText(this.Value, ref selectionStart);
        }

        protected override string CoerceTextInternalOverride(ref int selectionStart)
        {
            double value;
            // ValueInternal is round-tripped through its string form. A null or unparseable
            // internal value renders as empty placeholders.
            bool isValueParseable = double.TryParse(this.ValueInternal == null ? string.Empty : this.ValueInternal.ToString(), out value);

            return this.CoerceText(isValueParseable ? (double?)value : (double?)null, ref selectionStart);
        }

        /// <summary>
        /// Copies ValueInternal out to Value as a double. Null becomes 0 unless AllowNull is set.
        /// </summary>
        protected override void CoerceStronglyTypeValueFromInternalValueOverride()
        {
            object internalValue = this.GetValue(ValueInternalProperty);
            double doubleValue = 0;

            if (internalValue != null)
            {
                if (double.TryParse(internalValue.ToString(), out doubleValue))
                {
                    internalValue = doubleValue;
                }
            }
            else
            {
                if (!MaskedInputExtensions.GetAllowNull(this))
                {
                    internalValue = 0d;
                }
            }

            // For one-way bindings SetCurrentValue changes the value without replacing the
            // binding, which a plain SetValue would do.
            if (this.IsUsingOneWayBinding)
            {
                this.SetCurrentValue(ValueProperty, internalValue);
            }
            else
            {
                this.SetValue(ValueProperty, internalValue);
            }
        }

        protected override void CoerceInternalValueFromStronglyTypeValueOverride()
        {
            // The flag is raised only for the duration of the copy, so handlers reacting to
            // ValueInternal during it can tell this is a sync from Value.
            this.IsValueInternalSync = true;
            this.SetValue(ValueInternalProperty, this.GetValue(ValueProperty));
            this.IsValueInternalSync = false;
        }

        /// <summary>
        /// Applies FormatString to the display text when both Value and ValueInternal are present.
        /// A FormatString containing '{' is used as a composite format for the whole text.
        /// Otherwise the numeric segment of TextInternal is replaced by
        /// Value.ToString(FormatString); for example, 1234.5 with "N1" gives "1,234.5" under comma
        /// grouping. A FormatException leaves TextInternal as the display text.
        /// </summary>
        protected override string CoerceDisplayTextOverride()
        {
            string result = string.Empty;
            result = this.TextInternal;

            if (!this.HasMask)
            {
                return result;
            }

            string temporaryResult = string.Empty;

            if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(this.FormatString))
            {
                if (this.Value != null && this.ValueInternal != null)
                {
                    int startPosition = this.EditableTextStart;
                    int endPosition = this.EditableTextLength;
                    bool containsCurlyBraces = this.FormatString.Contains("{");

                    if (this.IsNegativeValue)
                    {
                        if (this.IsPercentageValue)
                        {
                            string mask = this.IsNegativeValue ? this.GetNegativePercentageSymbol() : this.GetPositivePercentageSymbol();
                            // Builds a regex from the negative template by putting a class of
                            // digits, parentheses, the placeholder and both separators where "n"
                            // stands. It then takes the first match as the signed numeric segment
                            // to replace. Here the flag is already known to be negative, so the
                            // negative percentage template is the one chosen.
                            Regex numericPattern = new Regex(string.Format(mask.Replace("n", "{0}"), "[()0123456789" + this.Placeholder + this.NumberSeparator.Token + this.DecimalSeparator.Token + "]*"));

                            if (numericPattern.IsMatch(this.TextInternal))
                            {
                                temporaryResult = numericPattern.Match(this.TextInternal).Value;
                            }
                        }
                        else
                        {
                            string signTemplate = this.GetNegativeNumberSymbol();
                            Regex numericPattern = new Regex(string.Format(signTemplate.Replace("n", "{0}"), "[()0123456789" + this.Placeholder + this.NumberSeparator.Token + this.DecimalSeparator.Token + "]*"));

                            if (numericPattern.IsMatch(this.TextInternal))
                            {
                                temporaryResult = numericPattern.Match(this.TextInternal).Value;
                            }
                        }
                    }
                    else
                    {
                        // Positive values take the editable region directly as the segment to
                        // replace.
                        temporaryResult = result.Substring(startPosition, endPosition);
                    }

                    try
                    {
                        if (containsCurlyBraces)
                        {
                            result = string.Format(this.Culture, this.FormatString, this.Value.Value);
                        }
                        else
                        {
                            result = result.Replace(temporaryResult, this.Value.Value.ToString(this.FormatString, this.Culture));
                        }
                    }
                    catch (FormatException)
                    {
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the index of the decimal separator.
        /// </summary>
        /// <returns>
        /// The index of the decimal separator. Returns -1 if the decimal separator does not exist.
        /// </returns>
        protected int GetDecimalSeparatorIndex(string text)
        {
            // Returns the first character equal to the decimal token that also lies inside
            // [EditableTextStart, EditableTextEnd); a token found outside those bounds is ignored.
            // The comparison is per character, so a multi-character token never matches and the
            // method returns -1.
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i].ToString() == this.DecimalSeparator.Token && i >= this.EditableTextStart && i < this.EditableTextEnd)
                {
                    return i;
                }
            }

            return -1;
        }

        protected override string GetValidCharOverride(char character, ref int position, bool? forwardSpin, out bool isValid)
        {
            if (!this.AllowSkipPlaceholders)
            {
                // With skipping disabled, the caret is moved first so typing starts at the next
                // valid slot rather than inside the blank leading area.
                this.CalculateNewPosition(ref position);
            }

            TokenTypes tokenType = TokenTypes.AlphaNumeric;
            // Outside the editable area, the character is returned unchanged and reported invalid.
            if (position < this.EditableTextStart || position > this.EditableTextEnd)
            {
                isValid = false;
                return character.ToString();
            }

            isValid = false;
            if ((0 <= position) && (position < this.MaskedTextResolved.Length))
            {
                char charAtPosition = this.MaskedTextResolved[position];

                if (this.IsSeparator(charAtPosition))
                {
                    // Landing on a group or decimal separator moves forward to the next input
                    // slot, and that slot's mask character is used for validation.
                    position = this.FindNextAvailablePosition(true, position);
                    charAtPosition = this.MaskedTextResolved[position];
                }

                // Letters and symbols are rejected and turned into the placeholder. Digits and
                // whitespace go on to the token rule at that mask position.
                if (!char.IsDigit(character) && !char.IsWhiteSpace(character))
                {
                    isValid = false;
                    character = this.Placeholder;
                }
                else
                {
                    ITokenValidationRule validationRule = TokenLocator.GetTokenRule(charAtPosition, tokenType);
                    if (validationRule != null)
                    {
                        isValid = validationRule.IsValid(character);
                    }
                    else
                    {
                        isValid = false;
                    }
                }
            }

            return character.ToString();
        }

        /// <summary>
        /// Gives the power of ten that a digit at index stands for, by counting digits from the
        /// decimal separator, or from the end when there is none. In "123.45", index 0 counts three
        /// digits from the separator down to the index and gives rank 2 (hundreds). Index 4 gives 3
        /// - 4 = -1 (tenths). With no separator, in "123", index 2 gives rank 0. The separator's
        /// own index also gives 0.
        /// </summary>
        protected int GetValueRankFromIndex(int index)
        {
            int decimalSeparatorIndex = this.HasMask ? this.GetDecimalSeparatorIndex(this.TextInternal) : this.GetDecimalPositionNoMask();
            int valueRankFromIndex = -1;

            int decimalPartStart = this.HasMask ? this.EditableTextEnd : this.TextInternal.Length - 1;
            if (decimalSeparatorIndex == -1)
            {
                for (int i = decimalPartStart; i >= index; i--)
                {
                    if (char.IsDigit(this.TextInternal[i]))
                    {
                        valueRankFromIndex++;
                    }
                }
            }
            else if (decimalSeparatorIndex > index)
            {
                for (int i = decimalSeparatorIndex; i >= index; i--)
                {
                    if (char.IsDigit(this.TextInternal[i]))
                    {
                        valueRankFromIndex++;
                    }
                }
            }
            else
            {
                valueRankFromIndex = decimalSeparatorIndex - index;
            }

            return valueRankFromIndex;
        }

        /// <summary>
        /// Returns true and does nothing else; this control does not react to the divide key.
        /// </summary>
        protected override bool HandleDivideKey()
        {
            return true;
        }

        /// <summary>
        /// Returns true and does nothing else; Enter is not processed further here.
        /// </summary>
        protected override bool HandleEnterKey()
        {
            return true;
        }

        /// <summary>
        /// Without a mask, left arrow gets no special handling here and the base handler is not
        /// called. With a mask and skipping disabled, the caret is held just after the last
        /// placeholder of a non-null value, so the blank leading slots cannot be entered.
        /// </summary>
        protected override void HandleLeftKey()
        {
            if (!this.HasMask)
            {
                return;
            }

            if (!this.AllowSkipPlaceholders)
            {
                int selectionStart = this.SelectionStart;
                // The placeholder search runs on the editable substring, so its index is shifted
                // back into full-text coordinates.
                int placeholderPosition = this.EditableTextStart + this.TextInternal.Substring(this.EditableTextStart, this.EditableTextLength).LastIndexOf(this.Placeholder);
                if (placeholderPosition != -1 && placeholderPosition >= selectionStart && this.ValueInternal != null)
                {
                    this.SelectionStart = placeholderPosition + 1;
                    return;
                }
            }

            base.HandleLeftKey();
        }

        /// <summary>
        /// Returns true and does nothing else; this control does not react to the multiply key.
        /// </summary>
        protected override bool HandleMultiplyKey()
        {
            return true;
        }

        /// <summary>
        /// With a mask, the whole pasted text must parse as a number in the control culture. On
        /// success the double is handed back; otherwise the current internal value is returned with
        /// false.
        /// </summary>
        protected override bool HandlePasteOverride(object value, out object returnString)
        {
            if (!this.HasMask)
            {
                return this.HandlePasteNoMask(value, out returnString);
            }

            double result = 0;
            bool returnValue = double.TryParse(value.ToString(), System.Globalization.NumberStyles.Any, this.Culture, out result);

            if (returnValue)
            {
                returnString = result;
            }
            else
            {
                returnString = this.ValueInternal;
            }

            return returnValue;
        }

        /// <summary>
        /// Spins the digit at position. In Position mode the character is cycled through the token
        /// rule's valid characters and the text is re-parsed. Otherwise the value is moved by
        /// 10^rank of that digit. For example, 123.45 spun up on the '2' (rank 1) gives 133.45. The
        /// step is refused if the result would reach the mask's maximum, or if the rendered text
        /// has an invalid character at that position.
        /// </summary>
        protected override void HandleSpin(int position, bool? forwardSpin)
        {
            // A caret left of the first digit, for example in the blank leading area, spins the
            // first digit instead. forwardSpin must have a value.
            int firstDigitPosition = this.TextInternal.IndexOfAny("0123456789".ToCharArray(), this.EditableTextStart);
            if (firstDigitPosition > position)
            {
                position = firstDigitPosition;
            }

            char currentMask = this.MaskedTextResolved[position];
            char currentChar = this.TextInternal[position];
            char newChar = '0';
            bool forward = forwardSpin.Value;

            ITokenValidationRule rule = TokenLocator.GetTokenRule(currentMask, TokenTypes.AlphaNumeric);

            if (rule != null)
            {
                // The next or previous valid character wraps around the rule's list. A character
                // that is not in the list, such as a placeholder, starts from the rule's first or
                // last allowed character.
                int index = rule.ValidChars.IndexOf(currentChar);

                if (index != -1)
                {
                    if (forward)
                    {
                        if (index + 1 < rule.ValidChars.Length)
                        {
                            newChar = rule.ValidChars[index + 1];
                        }
                        else
                        {
                            newChar = rule.ValidChars.First();
                        }
                    }
                    else if (!forward)
                    {
                        if (index - 1 >= 0)
                        {
                            newChar = rule.ValidChars[index - 1];
                        }
                        else
                        {
                            newChar = rule.ValidChars.Last();
                        }
                    }
                }
                else
                {
                    newChar = forward ?
                      TokenLocator.GetFirstAllowedCharForTokenRule(rule.Token, rule.Type) :
                      TokenLocator.GetLastAllowedCharForTokenRule(rule.Token, rule.Type);
                }

                // Spinning the leading digit to '0' would produce a leading zero, so it is skipped
                // to '1' going up or '9' going down.
                if (newChar == '0' && firstDigitPosition >= position)
                {
                    newChar = forward ? '1' : '9';
                }

                int selectionStart = this.SelectionStart;
                StringBuilder text = new StringBuilder(this.TextInternal);

                if (this.SpinMode == SpinMode.Position)
                {
                    text[position] = newChar;
                    this.TextInternal = text.ToString();
                    this.SelectionStart = selectionStart;
                    this.CoerceValueOverride();
                    return;
                }

                // Rank 1 gives a step of 10. For a percentage the shown digit is in percent units,
                // so the step is divided by 100 to match the stored fraction.
                int currentValueRank = this.GetValueRankFromIndex(position);

                double multiplier = Math.Pow(10, currentValueRank);

                if (this.IsPercentageValue)
                {
                    multiplier = multiplier / 100;
                }

                double valueToSet = 0;
                bool parsed = double.TryParse(this.ValueInternal == null ? string.Empty : this.ValueInternal.ToString(), out valueToSet);
                if (parsed)
                {
                    // The maximum is one more than the largest integer the mask can show; for five
                    // integer slots it is 100000. Going down, the absolute value is checked, so
                    // negatives are bounded the same way.
                    double maxValueForMask = this.GetMaxValueForMask();
                    valueToSet = forward ? valueToSet + multiplier : valueToSet - multiplier;
                    if (forward)
                    {
                        if (maxValueForMask <= valueToSet)
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (maxValueForMask <= Math.Abs(valueToSet))
                        {
                            return;
                        }
                    }

                    int test = 0;
                    string temporaryTextInternal = this.CoerceText(valueToSet, ref test);
                    // The candidate value is rendered first, and its character at the spun
                    // position must satisfy the rule, or be a placeholder where the rule is
                    // optional, before the value is committed.
                    if (rule.IsValid(temporaryTextInternal[position]) || (this.IsPlaceholder(temporaryTextInternal[position]) && !rule.IsRequired))
                    {
                        this.ValueInternal = valueToSet;
                        valueToSet = (double)this.ValueInternal;
                        this.IsNegativeValue = valueToSet < 0;
                        this.CoerceTextInternal();
                    }
                }
            }
        }

        /// <summary>
        /// After the base handling, minus toggles the sign under the guards in
        /// ToggleNegativeSignKey, and the key always reports true.
        /// </summary>
        protected override bool HandleSubstractKey()
        {
            base.HandleSubstractKey();

            this.ToggleNegativeSignKey();

            return true;
        }

        protected override bool HandleUnknownKeyOverride(int keyCode)
        {
            // A key counts as the decimal separator when it stands for "." or "," and that
            // character is the culture's decimal token. Two further key codes count as the
            // separator whatever the culture.
            bool isDecimalSeparator = this.DecimalSeparator.Token == ((keyCode == 190 || keyCode == 47) ? PointCharacter : string.Empty).ToString() || this.DecimalSeparator.Token == ((keyCode == 188 || keyCode == 43) ? CommaCharacter : string.Empty).ToString();

            isDecimalSeparator = keyCode == 110 || keyCode == 65 ? true : isDecimalSeparator;

            string currentText = this.HasMask ? this.MaskedTextResolved : this.TextInternal;

            // If the template already has a separator, the caret jumps just past it, so the
            // decimal key moves into the fraction and is not typed as a character.
            if (isDecimalSeparator && currentText.IndexOf(this.DecimalSeparator.Token) > -1)
            {
                this.SelectionStart = currentText.IndexOf(this.DecimalSeparator.Token) + this.DecimalSeparator.Length;
            }

            // Plus with Shift on the main keyboard, or plus on the numpad, makes the value
            // positive. The state is saved for undo first, and the key is reported as handled by
            // returning true.
            if (keyCode == PositiveKeyCode && Keyboard.Modifiers == ModifierKeys.Shift ||
               keyCode == AddKeyCode) // positive number, + on numpad
            {
                this.Snapshot.SaveInUndoHistory(false);
                if (this.IsNegativeValue)
                {
                    this.ToggleNegativeSignKey();
                }

                isDecimalSeparator = true;
            }

            // Another Shift combination has the same positive-sign effect.
            if (keyCode == 24 && Keyboard.Modifiers == ModifierKeys.Shift)
            {
                this.Snapshot.SaveInUndoHistory(false);
                if (this.IsNegativeValue)
                {
                    this.ToggleNegativeSignKey();
                }

                isDecimalSeparator = true;
            }

            return isDecimalSeparator;
        }

        protected override void HandleClearOverride()
        {
            // The field is written directly so the change handler does not re-sign ValueInternal.
            // With a mask, the template is re-parsed without the negative pattern, and the caret
            // index is kept across the base clear.
            this.isNegativeValue = false;
            if (this.HasMask)
            {
                this.TryClearNegativeSign();
            }

            int temp = this.SelectionStart;

            base.HandleClearOverride();

            this.SelectionStart = temp;
        }

        /// <summary>
        /// Only digits shift the following characters in insert mode; other characters leave the
        /// text as it is.
        /// </summary>
        protected override void MoveCharactersInInsertBehaviorOverride(ref int position, char character, bool forward)
        {
            if (char.IsDigit(character))
            {
                base.MoveCharactersInInsertBehaviorOverride(ref position, character, forward);
            }
        }

        /// <summary>
        /// The separators are rebuilt from the new culture exactly as in the constructor and
        /// registered again. The value is then processed again so the text uses the new tokens.
        /// </summary>
        protected override void OnCultureChanged()
        {
            base.OnCultureChanged();

            this.DecimalSeparator = new Separator(this.Culture.NumberFormat.NumberDecimalSeparator, false, true);
            this.NumberSeparator = new Separator(this.Culture.NumberFormat.NumberGroupSeparator, true, false);
            this.NegativeSign = new Separator(this.Culture.NumberFormat.NegativeSign, false, true);
            this.PercentageSign = new Separator(this.Culture.NumberFormat.PercentSymbol, false, true);

            this.SetSeparators(this.NumberSeparator, this.DecimalSeparator, this.NegativeSign, this.NegativeSign);
            this.ProcessValueChanged();
        }

        /// <summary>
        /// For both decimal-based focus modes, an empty or zero value puts the caret on the decimal
        /// separator, or past EditableTextEnd when there is none. Any other value falls back to
        /// selecting the initial value.
        /// </summary>
        protected override int OnSelectionOnFocus(SelectionOnFocus selectionOnFocus)
        {
            bool shouldSelectInitialValue = !this.Value.HasValue || this.Value == 0;

            if (selectionOnFocus == SelectionOnFocus.FirstDigitBeforeDecimalSeparator ||
                selectionOnFocus == SelectionOnFocus.FirstDigitAfterDecimalSeparator)
            {
                int separatorPosition = this.HasMask ?
                  this.GetDecimalSeparatorIndex(this.MaskedTextResolved) : this.TextInternal.IndexOf(this.DecimalSeparator.Token);

                if (separatorPosition == -1)
                {
                    separatorPosition = this.EditableTextEnd + 1; // Throw the caret at the end
                }

                return shouldSelectInitialValue ? separatorPosition : base.OnSelectionOnFocus(Windows.Controls.SelectionOnFocus.SelectInitialValue);
            }

            return base.OnSelectionOnFocus(selectionOnFocus);
        }

        /// <summary>
        /// Turns Mask into the template. The sign is first taken from Value. The first digit-style
        /// match, or failing that the first literal-style match, is expanded and wrapped in the
        /// culture's negative or percent pattern. Backslash escapes are then resolved, non-token
        /// characters are recorded as literals, and MaskedText is kept with its tokens.
        /// TextInternal gets a copy with tokens replaced by placeholders. ParseMaskInternal repeats
        /// these steps without the sign check, the "p" case and the empty-mask check.
        /// </summary>
        protected override string ParseMask()
        {
            // The sign must be known before the template is built, because it decides whether the
            // negative pattern is applied below.
            this.DetermineIsNegativeValue();

            if (string.IsNullOrEmpty(this.Mask))
            {
                return string.Empty;
            }

            this.MaskResolved = this.Mask;

            if (this.Mask == "p")
            {
                this.IsPercentageValue = true;
            }

            bool digitMaskSucceeded = false;
            bool literalMaskSucceeded = false;
            System.Text.StringBuilder currentMask = new StringBuilder(this.MaskResolved);
            System.Text.StringBuilder builder = new System.Text.StringBuilder(this.MaskResolved);

            this.LiteralPositions.Clear();
            this.EscapedPositions.Clear();

            Regex digitMaskRegex = new Regex(DigitMask);
            Regex literalMaskRegex = new Regex(LiteralMask);

            // Matches of one character or less are skipped, so the first match that spans more
            // than a single token is used.
            Match tempDigitMatch = digitMaskRegex.Matches(this.MaskResolved).Cast<Match>().Where(x => x.Length > 1).FirstOrDefault();
            Match tempLiteralMatch = literalMaskRegex.Matches(this.MaskResolved).Cast<Match>().Where(x => x.Length > 1).FirstOrDefault();

            digitMaskSucceeded = tempDigitMatch != null && tempDigitMatch.Success;
            literalMaskSucceeded = tempLiteralMatch != null && tempLiteralMatch.Success;

            if (this.MaskResolved.Length == 0)
            {
                return string.Empty;
            }

            if (digitMaskSucceeded)
            {
                builder = new StringBuilder(this.ParseDigitMask(tempDigitMatch.Value));
                currentMask.Replace(tempDigitMatch.Value, builder.ToString());
            }
            else if (literalMaskSucceeded)
            {
                builder = new StringBuilder(this.ParseLiteralMask(tempLiteralMatch.Value));
                currentMask.Replace(tempLiteralMatch.Value, builder.ToString());
            }

            // The "n" in the culture pattern is replaced by the expanded mask. For example, "-n"
            // turns "###.##" into "-###.##", and then that span in the mask is replaced.
            if (this.IsNegativeValue)
            {
                if (this.IsPercentageValue)
                {
                    currentMask = currentMask.Replace(builder.ToString(), this.GetNegativePercentageSymbol().Replace("n", builder.ToString()));
                }
                else
                {
                    currentMask = currentMask.Replace(builder.ToString(), this.GetNegativeNumberSymbol().Replace("n", builder.ToString()));
                }
            }
            else if (this.IsPercentageValue)
            {
                currentMask = currentMask.Replace(builder.ToString(), this.GetPositivePercentageSymbol().Replace("n", builder.ToString()));
            }

            // Each backslash is removed and its position recorded. The character that moves into
            // its slot is then stepped over, so it is not classed as a literal. An escaped 'r'
            // that is not among the last two characters becomes a line break.
            for (int i = 0; i < currentMask.Length; i++)
            {
                if (currentMask[i] == '\\')
                {
                    this.EscapedPositions.Add(i);
                    currentMask.Remove(i, 1);

                    // Mask contains \r.
                    if (currentMask.Length > 0 && currentMask.Length > i + 1)
                    {
                        if (currentMask[i] == 'r')
                        {
                            currentMask.Remove(i, 1);
                            currentMask.Insert(i, System.Environment.NewLine);
                        }
                    }
                }
                else if (!RadMaskedInputBase.IsValidToken(currentMask[i], TokenTypes.AlphaNumeric))
                {
                    this.LiteralPositions.Add(i);
                }
            }

            int selectionStart = this.SelectionStart;
            this.SelectionStart = selectionStart;

            // MaskedText keeps the token characters for validation; the copy below swaps them for
            // placeholders to become the editable text.
            this.MaskedText = currentMask.ToString();
            for (int i = 0; i < currentMask.Length; i++)
            {
                if (RadMaskedInputBase.IsValidToken(currentMask[i], TokenTypes.AlphaNumeric) && !this.IsEscaped(i))
                {
                    currentMask[i] = this.Placeholder;
                }

                // Characters that are not placeholders, digits or separators, such as signs,
                // parentheses and percent, are recorded as literals so input skips them.
                if (!this.IsPlaceholder(currentMask[i]) && !char.IsDigit(currentMask[i]) && !this.IsSeparator(currentMask[i]))
                {
                    this.LiteralPositions.Add(i);
                }
            }

            this.TextInternal = currentMask.ToString();

            return builder.ToString();
        }

        /// <summary>
        /// Flips the sign in response to a key. Zero does not change sign unless
        /// AllowMinusOnZeroValue is set, and without a mask a null value does not either unless
        /// AllowMinusOnNullValue is set. A Minimum of 0 or more blocks going negative, and a
        /// Maximum of 0 or less blocks going positive. After the flip, the mask is re-parsed so the
        /// sign pattern is added or removed, and the text is re-rendered.
        /// </summary>
        protected void ToggleNegativeSignKey()
        {
            if (!MaskedInputExtensions.GetAllowMinusOnZeroValue(this))
            {
                if (this.Value == 0 && this.Value.HasValue)
                {
                    return;
                }
            }

            if (!this.HasMask && !MaskedInputExtensions.GetAllowMinusOnNullValue(this))
            {
                if (!this.Value.HasValue)
                {
                    return;
                }
            }

            int temporarySelectionLength = this.SelectionLength;

            if (!this.IsNegativeValue &&
                MaskedInputExtensions.GetMinimum(this) != null &&
                System.Convert.ToDouble(MaskedInputExtensions.GetMinimum(this)) >= 0)
            {
                return;
            }

            if (this.IsNegativeValue &&
                MaskedInputExtensions.GetMaximum(this) != null &&
                System.Convert.ToDouble(MaskedInputExtensions.GetMaximum(this)) <= 0)
            {
                return;
            }

            this.IsNegativeValue = !this.IsNegativeValue;

            if (this.Snapshot == null)
            {
                this.Snapshot = new StateSnapshot(this);
            }

            // The caret is captured after the flip. Its index is reused below because re-parsing
            // and re-rendering replace the text.
            StateSnapshot snapshot = this.Snapshot.TakeSnapshot();

            this.ParseMaskInternal();
            this.CoerceTextInternal();
            this.CoerceDisplayText();

            if (!this.HasMask)
            {
                // Position where the value should be inserted
                if (this.ValueInternal == null)
                {
                    // A null value without a mask shows only the sign, so the caret goes where
                    // digits follow it for the culture's pattern; when positive it goes to 0.
                    this.SelectionStart = this.IsNegativeValue ? this.GetSelectionStartWhenNegativeNull() : 0;
                }
                else if ((double)this.ValueInternal == 0)
                {
                    // A zero value without a mask gains or loses one sign character, so the caret
                    // shifts one position right or left to stay on the same digit.
                    int negativeSignOffset = this.IsNegativeValue ? 1 : -1;
                    this.SelectionStart = snapshot.CaretIndex + negativeSignOffset;
                }
            }
            else
            {
                this.SelectionStart = snapshot.CaretIndex;
            }

            this.SelectionLength = temporarySelectionLength;
        }

        /// <summary>
        /// Decides whether a value change is a no-op. A null new value counts as unchanged only if
        /// Value is already null and AllowNull is set. Otherwise the new double is normalized
        /// through the "R" round-trip string and compared with the old value. A null old value is
        /// compared as double.MinValue, so it never equals a real number. The old value is kept as
        /// the value to revert to.
        /// </summary>
        protected override bool ValueChangingOverride(RoutedEventArgs args)
        {
            RadMaskedInputValueChangingEventArgs arg = (RadMaskedInputValueChangingEventArgs)args;

            if (arg.NewValue == null)
            {
                if (this.Value == null && MaskedInputExtensions.GetAllowNull(this))
                {
                    arg.Handled = true;

                    return arg.Handled;
                }

                arg.Handled = false;

                return arg.Handled;
            }

            string temp = ((double)arg.NewValue).ToString("R");
            double newValue = double.Parse(temp, System.Globalization.NumberStyles.Any);
            double oldValue = this.Value.HasValue ? (double)this.Value : double.MinValue;

            arg.Handled = object.Equals(newValue, oldValue);
            arg.ReverseValue = oldValue;

            return arg.Handled;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            // The shared base handler does the work; this control passes true for its flag.
            RadMaskedInputBase.OnValueChangedBase(d, args, true);
        }

        private static void OnAutoFillNumberGroupSeparatorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            (d as RadMaskedInputBase).ProcessValueChanged();
        }

        /// <summary>
        /// Sets the sign from Value: negative for values below zero and positive for values above
        /// zero. Zero keeps a negative flag only when AllowMinusOnZeroValue is set, and null always
        /// clears it.
        /// </summary>
        private void DetermineIsNegativeValue()
        {
            if (this.Value.HasValue)
            {
                if ((double)this.Value < 0 && this.Value.HasValue)
                {
                    this.IsNegativeValue = true;
                }
                else if ((double)this.Value > 0 && this.Value.HasValue)
                {
                    this.IsNegativeValue = false;
                }
                else
                {
                    bool allowMinusOnZeroValue = MaskedInputExtensions.GetAllowMinusOnZeroValue(this);
                    if (!allowMinusOnZeroValue && this.IsNegativeValue)
                    {
                        this.IsNegativeValue = false;
                    }
                }
            }
            else
            {
                this.IsNegativeValue = false;
            }
        }

        /// <summary>
        /// Caret index for a null negative value without a mask, from the culture's negative number
        /// pattern. Patterns 0 to 2 put the sign or parenthesis first, so the caret sits at index
        /// 1. Patterns 3 and 4 put the sign after the number, so the caret sits at 0. A null
        /// culture gives -1.
        /// </summary>
        private int GetSelectionStartWhenNegativeNull()
        {
            if (this.Culture == null)
            {
                return -1;
            }

            int offset = 0;
            switch (this.Culture.NumberFormat.NumberNegativePattern)
            {
                // (n), -n, - n
                case 0:
                case 1:
                case 2:
                    offset = 1;
                    break;

                // n-, n -
                case 3:
                case 4:
                    offset = 0;
                    break;
            }

            return offset;
        }

        private void CalculateNewPosition(ref int position)
        {
            // When the value updates on LostFocus, '0' also counts as an entered digit; otherwise
            // only 1 to 9 mark where real input begins.
            string patternMask = (this.UpdateValueEvent == Telerik.Windows.Controls.UpdateValueEvent.LostFocus) ? "0123456789" : "123456789";

            int firstNumericChar = this.TextInternal.IndexOfAny(patternMask.ToCharArray());
            // A digit that equals the mask character at the same spot is a mask literal, not
            // input, so it is treated as if no digit was found.
            if ((firstNumericChar >= 0) &&
                !string.IsNullOrEmpty(this.MaskedText) &&
                !string.IsNullOrEmpty(this.TextInternal) &&
                (this.MaskedText.Length > firstNumericChar) &&
                (this.TextInternal.Length > firstNumericChar) &&
                (this.TextInternal[firstNumericChar] == this.MaskedText[firstNumericChar]))
            {
                // firstNumericChar is a numeric char (0 is mask literal, so excluded)
                firstNumericChar = -1;
            }

            int decimalSeparatorIdx = this.GetDecimalSeparatorIndex(this.TextInternal);

            // With no entered digits, the caret moves to the zeros before the decimal separator,
            // or just before the separator, or to EditableTextEnd when there is no separator. With
            // digits present, a caret left of them is moved to the slot just before the first
            // digit.
            if (firstNumericChar == -1)
            {
                if (decimalSeparatorIdx >= 1)
                {
                    // if there is more than one '0' before the decimal sign.
                    if (this.TextInternal.Substring(0, decimalSeparatorIdx).Where(x => x == '0').Count() > 1)
                    {
                        // The caret goes one left of the first '0', so typing fills the slot
                        // before the zeros. If that slot is a separator, the next available
                        // position going backwards is used.
                        position = this.TextInternal.IndexOf('0') - 1;

                        if (position >= 0 && this.IsSeparator(this.TextInternal[position]))
                        {
                            position = this.FindNextAvailablePosition(false, position);
                            return;
                        }
                    }
                    else if (position < decimalSeparatorIdx)
                    {
                        // if the curret position is close to the beginning of the text.
                        position = decimalSeparatorIdx - 1;
                        return;
                    }
                }
                else
                {
                    position = this.EditableTextEnd;
                    return;
                }
            }
            else
            {
                if (position < firstNumericChar)
                {
                    position = this.FindNextAvailablePosition(false, firstNumericChar - 1);
                }
            }
        }

        /// <summary>
        /// Writes a number into the masked template. A null value blanks every input slot.
        /// Otherwise the value, multiplied by 100 for percentages, is formatted with Precision
        /// decimals and split into integer and fraction digits. Integer digits fill slots right to
        /// left, ending before the fraction, and skip separators, literals and escaped positions.
        /// Unused slots get the placeholder, and fraction digits are copied after the separator.
        /// For example, 1234.5 into slots "###,###.##" gives "__1,234.50", where _ is the
        /// placeholder.
        /// </summary>
        private string CoerceText(double? value, ref int selectionStart)
        {
            if (!this.HasMask)
            {
                return this.CoerceTextNoMask(value);
            }

            string result = string.Empty;
            if (string.IsNullOrEmpty(this.MaskedTextResolved))
            {
                return result;
            }

            if (this.Snapshot == null)
            {
                this.Snapshot = new StateSnapshot(this);
            }

            // A snapshot is taken before the builder is replaced, so the null path can restore the
            // caret from it.
            this.Snapshot.TakeSnapshot();

            this.Builder = new System.Text.StringBuilder(this.MaskedTextResolved);

            if (value == null)
            {
                for (int i = 0; i < this.Builder.Length; i++)
                {
                    char ch = this.Builder[i];
                    if (!this.IsSeparator(ch) && !this.IsLiteral(i) && !this.IsEscaped(i))
                    {
                        this.Builder[i] = this.Placeholder;
                    }
                }

                result = this.Builder.ToString();
                selectionStart = this.Snapshot.CaretIndex;
            }
            else
            {
                string formated = (value.Value * (this.IsPercentageValue ? 100 : 1)).ToString("F" + this.Precision,
                  this.Culture.NumberFormat);

                // Splitting on all registered separator tokens, including the negative sign, with
                // empty entries removed, drops the sign. For "-12.50" this gives "12" and "50";
                // the template supplies the sign.
                string[] numericParts = formated.Split(
                  this.Separators.Select(x => x.Token).ToArray(), StringSplitOptions.RemoveEmptyEntries);

                int separatorPosition = this.GetDecimalSeparatorIndex(this.Builder.ToString());
                bool hasDecimalPart = numericParts.Length > 1 && !(separatorPosition == -1);
                int decimalPartLength = 0;

                if (hasDecimalPart)
                {
                    // The fraction written is capped by the slots left after the separator, so
                    // extra formatted digits are cut off.
                    decimalPartLength = Math.Min(numericParts[1].Length,
                        this.Builder.ToString().Length - separatorPosition - 1 /*Decimal separator*/);
                }

                int editableTextEndPosition = this.EditableTextEnd - decimalPartLength;

                // Stack(string) pushes characters in order, so Pop returns the last digit first,
                // which matches the right-to-left fill.
                Stack<char> placeholderPath = new Stack<char>(numericParts[0]);

                for (int i = 0; i <= editableTextEndPosition; i++)
                {
                    if (editableTextEndPosition - i >= 0 && this.Builder.Length > (editableTextEndPosition - i))
                    {
                        char builderChar = this.Builder[editableTextEndPosition - i];

                        if (!this.IsSeparator(builderChar) &&
                            !this.IsLiteral(editableTextEndPosition - i) &&
                            !this.IsEscaped(editableTextEndPosition - i))
                        {
                            if (placeholderPath.Count > 0)
                            {
                                this.Builder[editableTextEndPosition - i] = placeholderPath.Pop();
                            }
                            else
                            {
                                this.Builder[editableTextEndPosition - i] = this.Placeholder;
                            }
                        }
                    }
                }

                // Decimal part
                int offset = separatorPosition + 1;
                // The fraction is copied left to right starting one character after the separator.
                if (hasDecimalPart)
                {
                    for (int i = 0; i < decimalPartLength; i++)
                    {
                        if (this.Builder.Length > (offset + i) && numericParts.Count() >= 2 && numericParts[1].Count() > i)
                        {
                            this.Builder[offset + i] = numericParts[1][i];
                        }
                    }
                }

                result = this.Builder.ToString();
            }

            return result;
        }

        private void CoerceTextInternal()
        {
            // Re-renders the template from ValueInternal. CoerceText may report a new caret index,
            // and that index is applied.
            int selectionStart = this.SelectionStart;
            this.TextInternal = this.CoerceTextInternalOverride(ref selectionStart);
            this.SelectionStart = selectionStart;
        }

        /// <summary>
        /// Returns the culture's negative number pattern with "n" marking the number, for example
        /// "-n" or "(n)", using the control's negative sign token. Pattern numbers outside 0 to 4
        /// give an empty string.
        /// </summary>
        private string GetNegativeNumberSymbol()
        {
            int pattern = this.Culture.NumberFormat.NumberNegativePattern;
            string valueNegativeFormat = "{0}{1}{2}";
            string result = string.Empty;

            /* 0 - "(n)",
                   1 - "-n",
                   2 - "- n",
                   3 - "n-",
                   4 - "n -", */
            if (pattern == 0)
            {
                result = string.Format(valueNegativeFormat, "(", "n", ")");
            }
            else if (pattern == 1)
            {
                result = string.Format(valueNegativeFormat, string.Empty, this.NegativeSign.Token, "n");
            }
            else if (pattern == 2)
            {
                result = string.Format(valueNegativeFormat, this.NegativeSign.Token, " ", "n");
            }
            else if (pattern == 3)
            {
                result = string.Format(valueNegativeFormat, "n", string.Empty, this.NegativeSign.Token);
            }
            else if (pattern == 4)
            {
                result = string.Format(valueNegativeFormat, "n", " ", this.NegativeSign.Token);
            }

            return result;
        }

        /// <summary>
        /// Returns the culture's positive percent pattern with "n" marking the number. The percent
        /// sign used is a literal "%", not the culture's PercentSymbol. Pattern numbers outside 0
        /// to 3 give an empty string.
        /// </summary>
        private string GetPositivePercentageSymbol()
        {
            int pattern = this.Culture.NumberFormat.PercentPositivePattern;
            string percentageSymbol = "%";
            string format = "{0}{1}{2}";
            string result = string.Empty;

            /* 0 - "n %",
                   1 - "n%",
                   2 - "%n",
                   3 - "% n" */
            if (pattern == 0)
            {
                result = string.Format(format, "n", " ", percentageSymbol);
            }
            else if (pattern == 1)
            {
                result = string.Format(format, "n", string.Empty, percentageSymbol);
            }
            else if (pattern == 2)
            {
                result = string.Format(format, percentageSymbol, string.Empty, "n");
            }
            else if (pattern == 3)
            {
                result = string.Format(format, percentageSymbol, " ", "n");
            }

            return result;
        }

        /// <summary>
        /// Builds the culture's negative percent pattern from five slots, using the negative sign
        /// token and a literal "%". For pattern 1 the slots produce "-n%". Patterns outside 0 to 11
        /// give an empty string.
        /// </summary>
        private string GetNegativePercentageSymbol()
        {
            int pattern = this.Culture.NumberFormat.PercentNegativePattern;
            string valueNegativeFormat = "{0}{1}{2}{3}{4}";
            string result = string.Empty;
            string percentageSymbol = "%";

            /* 0 - "-n %",
                1 - "-n%",
                2 - "-%n",
                3 - "%-n",
                4 - "%n-",
                5 - "n-%",
                6 - "n%-",
                7 - "-% n" (Non-standard .NET Framework pattern. Legacy WinForms only),
                8 - "n %-" (Non-standard .NET Framework pattern. Legacy WinForms only),
                9 - "% n-" (Non-standard .NET Framework pattern. Legacy WinForms only),
                10 - "% -n" (Non-standard .NET Framework pattern. Legacy WinForms only),
                11 - "n- %" (Non-standard .NET Framework pattern. Legacy WinForms only) */
            if (pattern == 0)
            {
                result = string.Format(valueNegativeFormat, string.Empty, this.NegativeSign.Token, "n", " ", percentageSymbol);
            }
            else if (pattern == 1)
            {
                result = string.Format(valueNegativeFormat, string.Empty, this.NegativeSign.Token, "n", percentageSymbol, string.Empty);
            }
            else if (pattern == 2)
            {
                result = string.Format(valueNegativeFormat, string.Empty, this.NegativeSign.Token, percentageSymbol, "n", string.Empty);
            }
            else if (pattern == 3)
            {
                result = string.Format(valueNegativeFormat, string.Empty, percentageSymbol, this.NegativeSign.Token, "n", string.Empty);
            }
            else if (pattern == 4)
            {
                result = string.Format(valueNegativeFormat, string.Empty, percentageSymbol, "n", this.NegativeSign.Token, string.Empty);
            }
            else if (pattern == 5)
            {
                result = string.Format(valueNegativeFormat, string.Empty, "n", this.NegativeSign.Token, percentageSymbol, string.Empty);
            }
            else if (pattern == 6)
            {
                result = string.Format(valueNegativeFormat, string.Empty, "n", percentageSymbol, this.NegativeSign.Token, string.Empty);
            }
            else if (pattern == 7)
            {
                result = string.Format(valueNegativeFormat, this.NegativeSign.Token, percentageSymbol, " ", "n", string.Empty);
            }
            else if (pattern == 8)
            {
                result = string.Format(valueNegativeFormat, string.Empty, "n", " ", percentageSymbol, this.NegativeSign.Token);
            }
            else if (pattern == 9)
            {
                result = string.Format(valueNegativeFormat, string.Empty, percentageSymbol, " ", "n", this.NegativeSign.Token);
            }
            else if (pattern == 10)
            {
                result = string.Format(valueNegativeFormat, string.Empty, percentageSymbol, " ", this.NegativeSign.Token, "n");
            }
            else if (pattern == 11)
            {
                result = string.Format(valueNegativeFormat, string.Empty, "n", this.NegativeSign.Token, " ", percentageSymbol);
            }

            return result;
        }

        /// <summary>
        /// Same template build as ParseMask, used when the sign flips or is cleared so the negative
        /// pattern follows the current flag. The sign is not taken from Value here, and a Mask
        /// equal to "none" keeps its existing TextInternal.
        /// </summary>
        private string ParseMaskInternal()
        {
            this.MaskResolved = this.Mask;

            bool digitMaskSucceeded = false;
            bool literalMaskSucceeded = false;
            System.Text.StringBuilder currentMask = new StringBuilder(this.MaskResolved);
            System.Text.StringBuilder builder = new StringBuilder(this.MaskResolved);

            this.LiteralPositions.Clear();
            this.EscapedPositions.Clear();

            Regex digitMaskRegex = new Regex(DigitMask);
            Regex literalMaskRegex = new Regex(LiteralMask);

            Match tempDigitMatch = digitMaskRegex.Matches(this.MaskResolved).Cast<Match>().Where(x => x.Length > 1).FirstOrDefault();
            Match tempLiteralMatch = literalMaskRegex.Matches(this.MaskResolved).Cast<Match>().Where(x => x.Length > 1).FirstOrDefault();

            digitMaskSucceeded = tempDigitMatch != null && tempDigitMatch.Success;
            literalMaskSucceeded = tempLiteralMatch != null && tempLiteralMatch.Success;

            if (this.MaskResolved.Length == 0)
            {
                return string.Empty;
            }

            if (digitMaskSucceeded)
            {
                builder = new StringBuilder(this.ParseDigitMask(tempDigitMatch.Value));
                currentMask.Replace(tempDigitMatch.Value, builder.ToString());
            }
            else if (literalMaskSucceeded)
            {
                builder = new StringBuilder(this.ParseLiteralMask(tempLiteralMatch.Value));
                currentMask.Replace(tempLiteralMatch.Value, builder.ToString());
            }

            if (this.IsNegativeValue)
            {
                if (this.IsPercentageValue)
                {
                    currentMask = currentMask.Replace(builder.ToString(), this.GetNegativePercentageSymbol().Replace("n", builder.ToString()));
                }
                else
                {
                    currentMask = currentMask.Replace(builder.ToString(), this.GetNegativeNumberSymbol().Replace("n", builder.ToString()));
                }
            }
            else if (this.IsPercentageValue)
            {
                currentMask = currentMask.Replace(builder.ToString(), this.GetPositivePercentageSymbol().Replace("n", builder.ToString()));
            }

            for (int i = 0; i < currentMask.Length; i++)
            {
                if (currentMask[i] == '\\')
                {
                    this.EscapedPositions.Add(i);
                    currentMask.Remove(i, 1);

                    // Mask contains \r.
                    if (currentMask.Length > 0 && currentMask.Length > i + 1)
                    {
                        if (currentMask[i] == 'r')
                        {
                            currentMask.Remove(i, 1);
                            currentMask.Insert(i, System.Environment.NewLine);
                        }
                    }
                }
                else if (!RadMaskedInputBase.IsValidToken(currentMask[i], TokenTypes.AlphaNumeric))
                {
                    this.LiteralPositions.Add(i);
                }
            }

            int selectionStart = this.SelectionStart;
            this.SelectionStart = selectionStart;

            this.MaskedText = currentMask.ToString();

            if (!string.Equals(this.Mask, "none"))
            {
                for (int i = 0; i < currentMask.Length; i++)
                {
                    if (RadMaskedInputBase.IsValidToken(currentMask[i], TokenTypes.AlphaNumeric) && !this.IsEscaped(i))
                    {
                        currentMask[i] = this.Placeholder;
                    }

                    if (!this.IsPlaceholder(currentMask[i]) && !char.IsDigit(currentMask[i]) && !this.IsSeparator(currentMask[i]))
                    {
                        this.LiteralPositions.Add(i);
                    }
                }

                this.TextInternal = currentMask.ToString();
            }

            return builder.ToString();
        }

        private void SwitchOnePositionToTheLeft(int position)
        {
            System.Text.StringBuilder text = new StringBuilder(this.TextInternal);

            int digitsStartPosition = text.ToString().IndexOf(text.ToString().Where(x => !this.IsPlaceholder(x) && !this.IsSeparator(x)).FirstOrDefault());

            int placeholderPosition = 0;

            if (digitsStartPosition == -1)
            {
                return;
            }

            for (int i = digitsStartPosition; i < position; i++)
            {
                char digit = text[i];

                if (char.IsDigit(digit))
                {
                    placeholderPosition = text.ToString().Substring(0, position).LastIndexOf(this.Placeholder);
                    text[i] = this.Placeholder;
                    text[placeholderPosition] = digit;
                }
            }

            this.TextInternal = text.ToString();
            this.SelectionStart = position;
        }

        /// <summary>
        /// Counts the characters from position to just past the last placeholder or digit, which is
        /// the caret's distance from the end of the number.
        /// </summary>
        private int DetermineCaretRightOffset(int position, string text)
        {
            int lastPlaceHolder = text.LastIndexOf(this.Placeholder);
            int firstNumericPlaceholder = text.LastIndexOfAny("01234567890".ToCharArray());

            int rightOffset = ((Math.Max(lastPlaceHolder, firstNumericPlaceholder) + 1) - position);
            return rightOffset;
        }

        /// <summary>
        /// Turns a right distance back into an index against the new text. For example, "-123.45"
        /// with the caret at 2 gives a distance of 7 - 2 = 5. In "123.45" that distance gives 5 - 5
        /// + 1 = 1, which is again the slot before the '2'.
        /// </summary>
        private int SetCaretRightOffset(int position, string text)
        {
            int lastPlaceHolder = text.LastIndexOf(this.Placeholder);
            int firstNumericPlaceholder = text.LastIndexOfAny("01234567890".ToCharArray());

            int rightOffset = Math.Max(lastPlaceHolder, firstNumericPlaceholder) - position + 1;
            return rightOffset;
        }

        /// <summary>
        /// Re-signs a parseable ValueInternal to match the new flag, then moves the caret to 0 or
        /// keeps its distance from the end, according to SelectionStartOnSignChanged. A null or
        /// unparseable internal value leaves both the value and the caret as they are.
        /// </summary>
        private void OnIsNegativeValueChanged()
        {
            double temp = 0;
            bool parsed = false;
            parsed = this.ValueInternal == null ? false : double.TryParse(this.ValueInternal.ToString(), out temp);

            // The distance is measured on the display text before the value changes, so it
            // reflects where the caret was.
            int currentCaretRightOffset = this.DetermineCaretRightOffset(this.SelectionStart, this.Text);

            if (parsed)
            {
                if (this.IsNegativeValue)
                {
                    this.SetValue(ValueInternalProperty, -Math.Abs(temp));
                }
                else
                {
                    this.SetValue(ValueInternalProperty, Math.Abs(temp));
                }

                var selectionStartOnSignChanged = (SelectionStartOnSignChanged)this.GetValue(MaskedInputExtensions.SelectionStartOnSignChangedProperty);

                if (selectionStartOnSignChanged == SelectionStartOnSignChanged.Zero)
                {
                    this.SelectionStart = 0;
                }
                else
                {
                    this.SelectionStart = this.SetCaretRightOffset(currentCaretRightOffset, this.Text);
                }
            }
        }

        /// <summary>
        /// Computes the spin limit as 10^n for the n integer slots of the mask, with group
        /// separators left out. For example, "##,###.##" has five integer slots, giving 99999 + 1 =
        /// 100000.
        /// </summary>
        private double GetMaxValueForMask()
        {
            this.UpdateEditableTextEndPositions();

            string stringForEvaluate = this.MaskedTextResolved.Substring(this.EditableTextStart, this.EditableTextLength);

            int separatorPosition = this.GetDecimalSeparatorIndex(stringForEvaluate);

            int decimalLength = separatorPosition > -1 ? separatorPosition : this.EditableTextLength;

            string result = this.MaskedTextResolved.Substring(this.EditableTextStart, decimalLength);

            if (this.NumberSeparator != null && !string.IsNullOrEmpty(this.NumberSeparator.Token))
            {
                result = result.Replace(this.NumberSeparator.Token, string.Empty);
            }

            return double.Parse(new String('9', result.Length)) + 1;
        }

        /// <summary>
        /// Re-parses the template after the flag has been cleared so the sign pattern is dropped.
        /// It then re-renders the text and snapshots the result.
        /// </summary>
        private void TryClearNegativeSign()
        {
            this.ParseMaskInternal();
            this.CoerceTextInternal();

            this.Snapshot.TakeSnapshot();
        }

        /// <summary>
        /// Pastes into unmasked text. The pasted text replaces the selection in the formatted
        /// value, or in the raw text when there is no value, and the result is re-parsed. The caret
        /// keeps its distance from the end. For example, with "12.34", the caret at 1 and "5"
        /// pasted, offsetRight is 4; with FormatString "F2", "152.34" puts the caret at 6 - 4 = 2,
        /// right after the 5.
        /// </summary>
        protected override bool HandlePasteNoMask(object value, out object returnString)
        {
            int beginIndex = this.Snapshot.CaretIndex;
            string selectedText = this.Snapshot.Text.Substring(this.Snapshot.CaretIndex, this.Snapshot.SelectionLength);
            string textToPaste = value.ToString();
            string text = this.ValueInternal != null ? ((double)this.ValueInternal).ToString(this.FormatString, this.Culture) : this.TextInternal;

            StringBuilder builder = new StringBuilder(text);
            int offsetRight = text.Length - beginIndex;
            int selectedCharsCount = this.Snapshot.SelectionLength;

            // When a selection is replaced, the distance from the end is measured from the
            // selection's end, and the selection is cleared in the snapshot.
            if (selectedCharsCount > 0 && builder.ToString().Length >= selectedCharsCount)
            {
                builder.Remove(beginIndex, selectedCharsCount);
                offsetRight = text.Length - (selectedCharsCount + this.Snapshot.CaretIndex);
                this.Snapshot.SelectionLength = 0;
            }

            builder.Insert(beginIndex, textToPaste);

            // If a partial selection contained the decimal separator and the pasted text has none,
            // the separator is inserted again so the value keeps a fraction.
            if (selectedText.Contains(this.DecimalSeparator.Token) && selectedText.Length != this.Snapshot.Text.Length && !textToPaste.Contains(this.DecimalSeparator.Token))
            {
                builder.Insert((builder.Length - (text.Length - text.IndexOf(this.DecimalSeparator.Token)) + 1), this.DecimalSeparator.Token);
            }

            double result = 0;
            bool returnValue = double.TryParse(builder.ToString(), System.Globalization.NumberStyles.Any, this.Culture, out result);

            if (returnValue)
            {
                returnString = result;
                string formattedResult = result.ToString(this.FormatString, this.Culture);

                bool isEmpty = string.IsNullOrEmpty(text);

                int indexOfDecimalSeparator = string.IsNullOrEmpty(this.FormatString) ?
                    textToPaste.Length : formattedResult.IndexOf(this.DecimalSeparator.Token);

                // When the text was empty or fully replaced, the caret goes to the decimal
                // separator of the formatted result, or after the pasted characters when there is
                // no FormatString.
                this.Snapshot.CaretIndex = isEmpty || (text.Length == selectedText.Length) ? indexOfDecimalSeparator : formattedResult.Length - offsetRight;
            }
            else
            {
                returnString = this.ValueInternal;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Measures how far the caret is from the decimal separator, or from the last digit when
        /// there is none. SetFromRightOffset uses this to restore the caret after the text is
        /// rebuilt.
        /// </summary>
        protected override int GetRightOffset()
        {
            int rightOffset = 0;

            int decimalSeparatorPosition = this.TextInternal.IndexOf(this.DecimalSeparator.Token);
            int numberPosition = this.TextInternal.LastIndexOfAny("0123456789".ToCharArray());
            bool hasSeparator = !(decimalSeparatorPosition == -1);
            int startingPosition = hasSeparator ? decimalSeparatorPosition : numberPosition;

            rightOffset = startingPosition - this.SelectionStart;

            return rightOffset;
        }

        /// <summary>
        /// Reverses GetRightOffset on the current text, clamped at 0. For example, an offset of 3
        /// in "12,345.50" puts the caret at 6 - 3 = 3.
        /// </summary>
        protected override void SetFromRightOffset(int offset)
        {
            int decimalSeparatorPosition = this.TextInternal.IndexOf(this.DecimalSeparator.Token);
            int numberPosition = this.TextInternal.LastIndexOfAny("0123456789".ToCharArray());
            bool hasSeparator = !(decimalSeparatorPosition == -1);
            int startingPosition = hasSeparator ? decimalSeparatorPosition : numberPosition;

            this.SelectionStart = Math.Max(0, startingPosition - offset);
        }

        protected override bool CanModifyChar(char character)
        {
            string temp = character.ToString();
            // Only digits can be overwritten. The decimal separator and percent sign are checked
            // as well.
            return char.IsDigit(character)
            && temp != this.DecimalSeparator.Token
            && temp != this.PercentageSign.Token;
        }

        protected override bool CanReplaceChar(char character)
        {
            // Any character except the decimal separator can be replaced, so the separator stays
            // where it is.
            return !string.Equals(this.DecimalSeparator.Token, character.ToString());
        }

        protected override bool IsCharValid(char character)
        {
            return char.IsDigit(character);
        }

        protected override bool IsSeparatorNoMask(char character)
        {
            // Without a mask, group, decimal and percent tokens count as separators.
            string temp = character.ToString();
            return temp == this.NumberSeparator.Token ||
                    temp == this.DecimalSeparator.Token ||
                    temp == this.PercentageSign.Token;
        }

        /// <summary>
        /// Types a digit into unmasked text. In the fraction the digit overwrites the next digit,
        /// so the number of decimals stays fixed; in the integer part it is inserted. The value and
        /// text are then coerced, and the caret is placed at the same distance from the decimal
        /// separator. It moves one step further right after a fraction overwrite.
        /// </summary>
        protected override void InsertCharNoMask(char character)
        {
            if (!this.IsCharValid(character))
            {
                return;
            }

            base.InsertCharNoMask(character);

            double value;
            bool isParseable = this.TryParseText(out value);

            int decimalSeparatorIndex = this.TextInternal.IndexOf(this.DecimalSeparator.Token);
            // The caret counts as in the fraction only when it is strictly after the separator.
            bool isCloseTo = decimalSeparatorIndex != -1 && SelectionStart > decimalSeparatorIndex;
            int rightOffset = this.GetRightOffset();

            this.Builder = new StringBuilder(this.TextInternal);
            if (isCloseTo)
            {
                if (this.Builder.Length > this.SelectionStart)
                {
                    if (this.CanModifyChar(this.Builder[this.SelectionStart]))
                    {
                        this.Builder[this.SelectionStart] = character;
                    }
                }
            }
            else
            {
                this.Builder.Insert(this.SelectionStart, character.ToString());
            }

            this.TextInternal = this.Builder.ToString();

            this.CoerceValueOverride();
            this.CoerceTextInternal();

            if (isParseable)
            {
                this.SetFromRightOffset(rightOffset + (isCloseTo ? -1 : 0));
            }
            else
            {
                int decimalPosition = this.GetDecimalPositionNoMask();
                // When the text did not parse, the caret goes to the decimal separator. If there
                // is none and the value is negative, it goes just after the sign's offset for the
                // culture's pattern.
                this.SelectionStart = decimalPosition == -1 && this.IsNegativeValue ? 1 + this.GetSelectionStartWhenNegativeNull() : decimalPosition;
            }
        }

        /// <summary>
        /// Backspace without a mask. Nothing happens at index 0 with no selection. Ctrl deletes
        /// back to the previous separator, and a selection is deleted whole. The caret is then
        /// restored relative to the decimal separator; in the integer part without Ctrl it ends one
        /// step closer to the separator.
        /// </summary>
        protected override void HandleBackKeyNoMask()
        {
            if (this.Snapshot.CaretIndex == 0 && this.Snapshot.SelectionLength == 0)
            {
                return;
            }

            bool isControlKeyDown = Keyboard.Modifiers == ModifierKeys.Control;

            if (isControlKeyDown)
            {
                this.SelectionStart = this.Snapshot.CaretIndex;
            }

            int rightOffset = this.GetRightOffset();
            // In the fraction, deleted digits are zeroed rather than removed by ReplaceChar, so
            // the separator does not move and the offset needs no change.
            int caretOffset = isControlKeyDown || this.IsPositionAfterDecimalPoint(this.Snapshot.CaretIndex) ? 0 : -1;

            int position = this.Snapshot.SelectionLength == 0 ? this.FindPreviousAvailablePositionNoMask() : this.Snapshot.CaretIndex;
            int length = this.Snapshot.SelectionLength != 0 ? this.Snapshot.SelectionLength : 1;

            if (isControlKeyDown)
            {
                // The run from the previous separator through the current position is deleted.
                int offsetLength = position + 1;
                position = this.FindPreviousSeparatorPosition(position);
                length = offsetLength - position;
            }

            this.Remove(position, length, true);
            this.SetFromRightOffset(rightOffset + caretOffset);
            this.Snapshot.TakeSnapshot();
        }

        /// <summary>
        /// Spins the character just left of the caret in unmasked text using the rule for '#'.
        /// Position mode cycles the character. Value mode adds or subtracts 10^rank, divided by 100
        /// for percentages. Unlike the masked spin, any resulting '0' is skipped to '1' or '9', and
        /// no per-character check is made before committing.
        /// </summary>
        protected override void HandleSpinNoMask(bool isUp)
        {
            if (string.IsNullOrEmpty(this.TextInternal))
            {
                return;
            }

            int position = Math.Max(0, this.SelectionStart - 1);
            char currentMask = '#';
            char newChar = '0';
            char currentChar = this.TextInternal[position];
            int currentChardIndex;

            ITokenValidationRule rule = TokenLocator.GetTokenRule(currentMask, TokenTypes.AlphaNumeric);

            if (rule == null)
            {
                return;
            }

            currentChardIndex = rule.ValidChars.IndexOf(currentChar);

            if (currentChardIndex != -1)
            {
                if (isUp)
                {
                    if (currentChardIndex + 1 < rule.ValidChars.Length)
                    {
                        newChar = rule.ValidChars[currentChardIndex + 1];
                    }
                    else
                    {
                        newChar = rule.ValidChars.First();
                    }
                }
                else if (!isUp)
                {
                    if (currentChardIndex - 1 >= 0)
                    {
                        newChar = rule.ValidChars[currentChardIndex - 1];
                    }
                    else
                    {
                        newChar = rule.ValidChars.Last();
                    }
                }
            }
            else
            {
                newChar = isUp ?
                  TokenLocator.GetFirstAllowedCharForTokenRule(rule.Token, rule.Type) :
                  TokenLocator.GetLastAllowedCharForTokenRule(rule.Token, rule.Type);
            }

            if (newChar == '0')
            {
                newChar = isUp ? '1' : '9';
            }

            int selectionStart = this.SelectionStart;
            StringBuilder text = new StringBuilder(this.TextInternal);

            if (this.SpinMode == SpinMode.Position)
            {
                text[position] = newChar;
                this.TextInternal = text.ToString();
                this.SelectionStart = selectionStart;
                this.CoerceValueOverride();
                return;
            }

            int currentValueRank = this.GetValueRankFromIndex(position);

            double multiplier = Math.Pow(10, currentValueRank);

            if (this.IsPercentageValue)
            {
                multiplier = multiplier / 100;
            }

            double valueToSet = 0;
            bool parsed = double.TryParse(this.ValueInternal == null ? string.Empty : this.ValueInternal.ToString(), out valueToSet);
            if (parsed)
            {
                // Without a mask there is no slot count, so double.MaxValue serves as the bound.
                double maxValueForMask = this.HasMask ? this.GetMaxValueForMask() : double.MaxValue;

                valueToSet = isUp ? valueToSet + multiplier : valueToSet - multiplier;
                if (isUp)
                {
                    if (maxValueForMask <= valueToSet)
                    {
                        return;
                    }
                }
                else
                {
                    if (maxValueForMask <= Math.Abs(valueToSet))
                    {
                        return;
                    }
                }

                this.ValueInternal = valueToSet;
                valueToSet = (double)this.ValueInternal;
                this.IsNegativeValue = valueToSet < 0;
                this.CoerceTextInternal();
            }
        }

        /// <summary>
        /// A character in the fraction is replaced by '0' and the position advances. Deleting
        /// decimals therefore zeros them and keeps the fraction's length; integer characters fall
        /// back to the base behavior.
        /// </summary>
        protected override void ReplaceChar(StringBuilder text, ref int position)
        {
            int decimalSeparatorPosition = this.TextInternal.IndexOf(this.DecimalSeparator.Token);
            if (decimalSeparatorPosition != -1 && position > decimalSeparatorPosition)
            {
                text[position] = '0';
                position++;
                return;
            }

            base.ReplaceChar(text, ref position);
        }

        /// <summary>
        /// After a selection is deleted, an unparseable text without a negative sign clears the
        /// negative flag. The field is written directly, so the value is not re-signed.
        /// </summary>
        protected override void ClearSelectionNoMask()
        {
            bool hasSelection = this.SelectionLength != 0;

            base.ClearSelectionNoMask();

            double value;
            if (hasSelection)
            {
                if (!this.TryParseText(out value))
                {
                    if (!this.TextInternal.Contains(this.NegativeSign.Token))
                    {
                        this.isNegativeValue = false;
                    }
                }
            }
        }

        private bool IsPositionAfterDecimalPoint(int index)
        {
            int decimalPosition = this.GetDecimalPositionNoMask();
            return decimalPosition != -1 && index > decimalPosition;
        }

        /// <summary>
        /// Parses unmasked text after trimming spaces and the group separator's first character
        /// from both ends, and after removing the percent sign for percentages. NumberStyles.Number
        /// is tried first, then NumberStyles.Any, which also accepts currency symbols and
        /// exponents.
        /// </summary>
        private bool TryParseText(out double result)
        {
            bool returnValue = false;

            char numberSeparatorChar = this.NumberSeparator.Token.Length == 0 ? '\0' : this.NumberSeparator.Token[0];
            string stringToParse = this.TextInternal.Trim(' ', numberSeparatorChar);

            if (this.IsPercentageValue)
            {
                stringToParse = stringToParse.Replace(this.PercentageSign.Token, string.Empty);
            }

            if (double.TryParse(stringToParse, System.Globalization.NumberStyles.Number, this.Culture, out result))
            {
                returnValue = true;
            }
            else if (double.TryParse(stringToParse, System.Globalization.NumberStyles.Any, this.Culture, out result))
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Sets ValueInternal from unmasked text, applying the percentage division and the negative
        /// flag. Text with no digits becomes 0, or null with AllowNull; it also clears the sign,
        /// and a 0 result moves the caret to the first available position. Text with digits that
        /// still fails to parse returns false and leaves ValueInternal unchanged.
        /// </summary>
        private bool CoerceValueNoMask()
        {
            double value;
            bool isParsed = this.TryParseText(out value);
            if (isParsed)
            {
                if (this.IsPercentageValue)
                {
                    value = value / 100;
                }

                if (this.IsNegativeValue && value > 0)
                {
                    value = -value;
                }

                this.SetValue(ValueInternalProperty, value);
            }
            else if (this.TextInternal.Count(x => char.IsDigit(x)) == 0)
            {
                double? result = new double?(0);

                if (MaskedInputExtensions.GetAllowNull(this))
                {
                    result = null;
                }

                this.IsNegativeValue = false;

                this.SetValue(ValueInternalProperty, result);

                if (result == 0 && result != null)
                {
                    this.SelectionStart = this.FindNextAvailablePosition(true, 0);
                }

                isParsed = true;
            }

            return isParsed;
        }

        /// <summary>
        /// Formats the value with FormatString and infers the percentage flag from whether the
        /// output contains the percent token. A negative non-zero number already gets its sign from
        /// formatting. The negative template is applied only to null with AllowMinusOnNullValue or
        /// to zero with AllowMinusOnZeroValue; for example, null under pattern "-n" shows "-".
        /// </summary>
        private string CoerceTextNoMask(double? value)
        {
            string result = string.Empty;

            if (value != null)
            {
                result = ((double)value).ToString(this.FormatString, this.Culture);
                this.IsPercentageValue = result.Contains(this.PercentageSign.Token);
            }

            if (this.IsNegativeValue)
            {
                bool toCoerceText =
                    (value == null && MaskedInputExtensions.GetAllowMinusOnNullValue(this)) ||
                    (value != null && (double)value == 0 && MaskedInputExtensions.GetAllowMinusOnZeroValue(this));

                if (toCoerceText)
                {
                    string signTemplate = this.GetNegativeNumberSymbol();
                    result = signTemplate.Replace("n", result);
                }
            }

            return result;
        }

        private int GetDecimalPositionNoMask()
        {
            // Unlike GetDecimalSeparatorIndex, this searches the whole text with no editable
            // bounds, and it matches multi-character tokens.
            return this.TextInternal.IndexOf(this.DecimalSeparator.Token);
        }
    }
}
