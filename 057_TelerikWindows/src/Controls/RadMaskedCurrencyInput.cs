/*
 * Implements a currency input control that keeps a nullable decimal Value in step with text laid
 * out by the current culture's currency format, with or without a mask. With a mask, ParseMask
 * expands the numeric part of Mask into token slots, wraps it in the culture's positive or
 * negative currency pattern, and records literal and escaped positions. CoerceText then writes a
 * value's digits right-aligned into those slots, and CoerceValueOverride reads typed text back
 * into ValueInternal. Without a mask, the NoMask overrides format with FormatString and parse the
 * raw text instead. The sign lives in IsNegativeValue rather than in the parsed text, so toggling
 * it reparses the mask, flips ValueInternal through OnIsNegativeValueChanged and recoerces the
 * text, while InitializeCurrencySymbols must rebuild the separator tokens whenever Culture
 * changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using Telerik.Licensing;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.MaskedInput;
using Telerik.Windows.Controls.MaskedInput.Extensions;
using Telerik.Windows.Controls.MaskedInput.Tokens;
using Telerik.Windows.Controls.MaskedInput.Tokens.Numeric;
namespace Telerik.Windows.Controls
{
	[TelerikToolboxCategory("Input")]
	[LicenseProvider(typeof(TelerikLicenseProvider))]
	[Themable]
	[GridViewEditorProvider(typeof(MaskedCurrencyInputGridViewEditor))]
	public class RadMaskedCurrencyInput : RadMaskedInputBase
	{
		/// <summary>
		/// Compared with the culture's decimal separator token in HandleUnknownKeyOverride to
		/// decide whether a pressed separator key stands for the decimal point.
		/// </summary>
		internal const string CommaCharacter = ",";
		internal const string PointCharacter = ".";
		/// <summary>
		/// Key codes recognised in HandleUnknownKeyOverride for clearing a negative sign;
		/// PositiveKeyCode counts only while Shift is held.
		/// </summary>
		private const int PositiveKeyCode = 187;
		private const int AddKeyCode = 107;
		/// <summary>
		/// When false, typed characters and the Left key are steered away from empty leading
		/// placeholders, through CalculateNewPosition and HandleLeftKey.
		/// </summary>
		public static readonly DependencyProperty AllowSkipPlaceholdersProperty = DependencyProperty.Register("AllowSkipPlaceholders", typeof(bool), typeof(RadMaskedCurrencyInput), new PropertyMetadata(true));
		/// <summary>
		/// When true, CoerceValueOverride turns every placeholder left inside the number into 0
		/// before parsing.
		/// </summary>
		public static readonly DependencyProperty AutoFillZerosProperty = DependencyProperty.Register("AutoFillZeros", typeof(bool), typeof(RadMaskedCurrencyInput), new PropertyMetadata(true));
		/// <summary>
		/// When true, the number part of the mask gets the culture's currency group separators
		/// while it is parsed; changing it reprocesses the value.
		/// </summary>
		public static readonly DependencyProperty AutoFillNumberGroupSeparatorsProperty = DependencyProperty.Register("AutoFillNumberGroupSeparators", typeof(bool), typeof(RadMaskedCurrencyInput), new PropertyMetadata(true, new PropertyChangedCallback(RadMaskedCurrencyInput.OnAutoFillNumberGroupSeparatorsChanged)));
		/// <summary>
		/// Controls whether the currency symbol stays in the mask patterns and in unmasked text;
		/// changing it reprocesses the value.
		/// </summary>
		public static readonly DependencyProperty IsCurrencySymbolVisibleProperty = DependencyProperty.Register("IsCurrencySymbolVisible", typeof(bool), typeof(RadMaskedCurrencyInput), new PropertyMetadata(true, new PropertyChangedCallback(RadMaskedCurrencyInput.OnIsCurrencySymbolVisibleChanged)));
		/// <summary>
		/// The strongly typed value, two-way by default and 0 by default; ValueInternal is kept in
		/// step with it by the two Coerce override methods further down.
		/// </summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(decimal?), typeof(RadMaskedCurrencyInput), new FrameworkPropertyMetadata(0m, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(RadMaskedCurrencyInput.OnValueChanged)));
		/// <summary>
		/// Number of fraction digits in the mask; set while the mask is parsed and used as the
		/// precision of the C format in CoerceText.
		/// </summary>
		private int precision;
		/// <summary>
		/// Backing field for IsNegativeValue; HandleClearOverride and ClearSelectionNoMask write it
		/// directly, so OnIsNegativeValueChanged does not run for them.
		/// </summary>
		private bool isNegativeValue;
		public bool AllowSkipPlaceholders
		{
			get
			{
				return (bool)base.GetValue(RadMaskedCurrencyInput.AllowSkipPlaceholdersProperty);
			}
			set
			{
				base.SetValue(RadMaskedCurrencyInput.AllowSkipPlaceholdersProperty, value);
			}
		}
		public bool AutoFillZeros
		{
			get
			{
				return (bool)base.GetValue(RadMaskedCurrencyInput.AutoFillZerosProperty);
			}
			set
			{
				base.SetValue(RadMaskedCurrencyInput.AutoFillZerosProperty, value);
			}
		}
		public bool AutoFillNumberGroupSeparators
		{
			get
			{
				return (bool)base.GetValue(RadMaskedCurrencyInput.AutoFillNumberGroupSeparatorsProperty);
			}
			set
			{
				base.SetValue(RadMaskedCurrencyInput.AutoFillNumberGroupSeparatorsProperty, value);
			}
		}
		public bool IsCurrencySymbolVisible
		{
			get
			{
				return (bool)base.GetValue(RadMaskedCurrencyInput.IsCurrencySymbolVisibleProperty);
			}
			set
			{
				base.SetValue(RadMaskedCurrencyInput.IsCurrencySymbolVisibleProperty, value);
			}
		}
		[TypeConverter(typeof(DecimalTypeConverter))]
		public decimal? Value
		{
			get
			{
				return (decimal?)base.GetValue(RadMaskedCurrencyInput.ValueProperty);
			}
			set
			{
				base.SetValue(RadMaskedCurrencyInput.ValueProperty, value);
			}
		}
		/// <summary>
		/// Tells the base class that Value is the property it binds as the control's value.
		/// </summary>
		internal override DependencyProperty BindableValueProperty
		{
			get
			{
				return RadMaskedCurrencyInput.ValueProperty;
			}
		}
		/// <summary>
		/// The first four of these are filled from the culture's currency format by
		/// InitializeCurrencySymbols and read by the separator checks and pattern builders.
		/// </summary>
		protected Separator CurrencySymbol
		{
			get;
			set;
		}
		protected Separator DecimalSeparator
		{
			get;
			set;
		}
		protected Separator NumberSeparator
		{
			get;
			set;
		}
		protected Separator NegativeSign
		{
			get;
			set;
		}
		protected Separator PercentageSign
		{
			get;
			set;
		}
		protected int Precision
		{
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
		/// Picks insert or replace typing from the current state. While placeholders remain in the
		/// editable area, the configured behavior applies, switching to Replace only when the
		/// selection sits past the decimal separator and that separator precedes the snapshot
		/// caret, and never while ValueInternal is null. Once no placeholder remains, a leading 0,
		/// or a zero value with the caret on the separator, gives Insert so digits push in; every
		/// other case replaces.
		/// </summary>
		protected override InputBehavior InputBehaviorResolved
		{
			get
			{
				InputBehavior result = this.InputBehavior;
				// IndexOf with a start index returns either -1 or an index at or past
				// EditableTextStart, so the else branch below only ever sees -1.
				int placeholderIndex = this.TextInternal.IndexOf(this.Placeholder, this.EditableTextStart);
				int decimalSeparatorIndex = this.GetDecimalSeparatorIndex(this.TextInternal);
				if (placeholderIndex >= this.EditableTextStart)
				{
					if (this.SelectionStart > decimalSeparatorIndex && decimalSeparatorIndex != -1 && decimalSeparatorIndex < this.Snapshot.CaretIndex)
					{
						result = InputBehavior.Replace;
					}
					if (this.ValueInternal == null)
					{
						result = this.InputBehavior;
					}
				}
				else
				{
					if (placeholderIndex == -1 && this.TextInternal.Length > this.EditableTextStart && this.TextInternal[this.EditableTextStart] == '0')
					{
						result = InputBehavior.Insert;
					}
					else
					{
						if (decimalSeparatorIndex == this.SelectionStart && this.ValueInternal != null && (decimal)this.ValueInternal == 0m)
						{
							result = InputBehavior.Insert;
						}
						else
						{
							result = InputBehavior.Replace;
						}
					}
				}
				return result;
			}
		}
		/// <summary>
		/// Assigning a different value calls OnIsNegativeValueChanged, which rewrites the sign of
		/// ValueInternal and moves the caret; assigning the same value does nothing.
		/// </summary>
		protected virtual bool IsNegativeValue
		{
			get
			{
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
		/// Matches a digit-count mask: an optional numeric token, an integer digit count, an
		/// optional comma or point and a fraction digit count; for T9.2, with T a numeric token,
		/// the groups are T, 9 and 2.
		/// </summary>
		private static string DigitMask
		{
			get
			{
				return "([" + RadMaskedInputBase.AllowedNumericTokens + "]?)([0-9]+)[,.]?([0-9]*)";
			}
		}
		/// <summary>
		/// Matches a literal mask: a run of numeric tokens, optional commas or points and another
		/// run of tokens, such as TTT.TT with T a numeric token.
		/// </summary>
		private static string LiteralMask
		{
			get
			{
				return "([" + RadMaskedInputBase.AllowedNumericTokens + "]+)[,.]*([" + RadMaskedInputBase.AllowedNumericTokens + "]*)";
			}
		}
		/// <summary>
		/// Points the default style key at this type so its own template is looked up.
		/// </summary>
		static RadMaskedCurrencyInput()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadMaskedCurrencyInput), new FrameworkPropertyMetadata(typeof(RadMaskedCurrencyInput)));
		}
		/// <summary>
		/// After the license check, separators are built from Culture at once, because mask
		/// parsing, IsSeparator and text coercion all read them.
		/// </summary>
		public RadMaskedCurrencyInput()
		{
			TelerikLicense.Verify(this);
			this.InitializeCurrencySymbols();
		}
		/// <summary>
		/// Handles a literal mask such as TTT.TT: the length of the part after the first comma or
		/// point becomes Precision, 2 here, and without such a part Precision keeps its previous
		/// value. The mask text comes back unchanged unless group separators are to be inserted.
		/// </summary>
		internal string ParseLiteralMask(string mask)
		{
			bool hasFraction = false;
			string[] maskParts = mask.Split(new string[]
			{
				",",
				"."
			}, StringSplitOptions.RemoveEmptyEntries);
			hasFraction = (maskParts.Length > 1);
			if (hasFraction)
			{
				this.Precision = maskParts[1].Length;
			}
			string parsedMask = mask;
			if (this.AutoFillNumberGroupSeparators)
			{
				parsedMask = this.InsertSeparatorsOverride(mask);
			}
			return parsedMask;
		}
		/// <summary>
		/// Expands a digit-count mask into token slots. For T9.2 the parts are T9 and 2; when T's
		/// rule allows precision, Precision becomes 2 and the fraction is the decimal separator
		/// plus TT, then nine T slots go in front, giving TTTTTTTTT.TT before group separators. A
		/// count of 0 still yields one integer slot, a lone T gives one slot, and a missing or
		/// unparsable fraction count sets Precision to 0.
		/// </summary>
		internal string ParseDigitMask(string mask)
		{
			StringBuilder stringBuilder = new StringBuilder();
			bool hasFraction = false;
			string[] maskParts = mask.Split(new string[]
			{
				",",
				"."
			}, StringSplitOptions.RemoveEmptyEntries);
			bool hasToken = maskParts[0].Length > 0;
			INumericTokenValidationRule numericTokenValidationRule = hasToken ? ((INumericTokenValidationRule)TokenLocator.GetTokenRule(maskParts[0][0], TokenTypes.AlphaNumeric)) : null;
			// A first character with no numeric token rule leaves the mask as written and
			// Precision untouched.
			if (numericTokenValidationRule == null)
			{
				return mask;
			}
			int i = this.Precision;
			// Tokens whose rule does not allow precision drop the fraction whatever the mask says.
			if (numericTokenValidationRule != null && !numericTokenValidationRule.AllowsPrecision)
			{
				i = 0;
				hasFraction = false;
			}
			else if (maskParts.Length <= 1 || !int.TryParse(maskParts[1].ToString(), out i))
			{
				i = 0;
			}
			this.Precision = i;
			hasFraction = this.Precision > 0;
			if (hasFraction)
			{
				stringBuilder.Append(this.DecimalSeparator.Token);
			}
			if (maskParts[0].Length > 0)
			{
				// Appends the fraction slots; with Precision 0 nothing is appended.
				stringBuilder.Append(new string(maskParts[0][0], this.Precision));
			}
			int integerDigitCount;
			if (maskParts[0].Length == 1)
			{
				stringBuilder.Insert(0, maskParts[0][0].ToString());
			}
			else if (maskParts[0].Length > 1)
			{
				integerDigitCount = int.Parse(maskParts[0].Substring(1).ToString());
				if (integerDigitCount == 0)
				{
					integerDigitCount++;
				}
				stringBuilder.Insert(0, new string(maskParts[0][0], integerDigitCount));
			}
			string parsedMask = stringBuilder.ToString();
			if (this.AutoFillNumberGroupSeparators)
			{
				parsedMask = this.InsertSeparatorsOverride(parsedMask);
			}
			return parsedMask;
		}
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			StyleManager.SetDefaultStyleKey(this, typeof(RadMaskedCurrencyInput));
		}
		/// <summary>
		/// Reads typed text back into ValueInternal. With a mask, the editable span is cut out,
		/// leading placeholders and group separators are trimmed, and trailing placeholders too
		/// when a decimal separator is present; __1,234.5_ becomes 1,234.5 and parses with the
		/// culture to 1234.5. Returns false when the text has digits but does not parse, leaving
		/// the value as it was.
		/// </summary>
		protected override bool CoerceValueOverride()
		{
			if (!base.HasMask)
			{
				return this.CoerceValueNoMask();
			}
			int selectionStart = this.SelectionStart;
			try
			{
				// The length is capped at the text length; if the span still runs past the end,
				// the catch below swallows the exception and parsing goes on with whatever Builder
				// already holds.
				string editableText = this.TextInternal.Substring(this.EditableTextStart, (this.EditableTextLength < this.TextInternal.Length) ? this.EditableTextLength : this.TextInternal.Length);
				char c = (this.NumberSeparator.Token.Length != 0) ? this.NumberSeparator.Token[0] : '\0';
				string trimmedText = RadMaskedInputBase.TrimTextStart(editableText, new char[]
				{
					this.Placeholder,
					c
				});
				if (this.GetDecimalSeparatorIndex(editableText) != -1)
				{
					trimmedText = trimmedText.TrimEnd(new char[]
					{
						this.Placeholder
					});
				}
				this.Builder = new StringBuilder(trimmedText);
				// With AutoFillZeros, a gap such as 1_3 reads as 103 instead of the digits being
				// squeezed together.
				if (this.AutoFillZeros)
				{
					this.Builder.Replace(this.Placeholder.ToString(), "0");
				}
				// Without AutoFillZeros, placeholders after the decimal separator still become 0
				// so the fraction keeps its place values, and any placeholders left before it are
				// removed.
				if (this.Builder.ToString().Contains(this.Placeholder))
				{
					int decimalSeparatorIndex = trimmedText.IndexOf(this.DecimalSeparator.Token);
					if (decimalSeparatorIndex - 1 >= 0)
					{
						this.Builder.Replace(this.Placeholder, '0', decimalSeparatorIndex, this.Builder.Length - decimalSeparatorIndex);
					}
					if (this.Builder.ToString().IndexOf(this.Placeholder) > -1)
					{
						this.Builder.Replace(this.Placeholder.ToString(), string.Empty, 0, this.Builder.Length);
					}
				}
			}
			catch (ArgumentOutOfRangeException)
			{
			}
			decimal parsedValue = 0m;
			bool isNull = false;
			bool isParsed = decimal.TryParse(this.Builder.ToString(), NumberStyles.Any, this.Culture, out parsedValue);
			// Text with no digits at all counts as parsed: it gives null when AllowNull is set and
			// 0 otherwise.
			if (!isParsed)
			{
				int digitCount = this.Builder.ToString().Count((char x) => char.IsDigit(x));
				if (digitCount == 0)
				{
					isParsed = true;
					isNull = false;
					if (MaskedInputExtensions.GetAllowNull(this))
					{
						isNull = true;
					}
				}
			}
			if (isParsed)
			{
				// The sign is applied from IsNegativeValue; a value that already parsed as
				// negative is left alone.
				if (this.IsNegativeValue && parsedValue > 0m)
				{
					parsedValue = -parsedValue;
				}
				object value = null;
				if (!isNull)
				{
					value = parsedValue;
				}
				base.SetValue(RadMaskedInputBase.ValueInternalProperty, value);
				this.SelectionStart = selectionStart;
			}
			return isParsed;
		}
		/// <summary>
		/// Masked or unmasked text for the public Value; CoerceTextInternalOverride does the same
		/// for ValueInternal.
		/// </summary>
		protected override string CoerceTextOverride(ref int selectionStart)
		{
			return this.CoerceText(this.Value);
		}
		/// <summary>
		/// ValueInternal is an object, so it is round-tripped through its string form; null or
		/// anything that does not parse as a decimal gives the empty-value text.
		/// </summary>
		protected override string CoerceTextInternalOverride(ref int selectionStart)
		{
			decimal parsedValue;
			bool value = decimal.TryParse((this.ValueInternal == null) ? string.Empty : this.ValueInternal.ToString(), out parsedValue);
			decimal? coercedValue;
			if (value)
			{
				coercedValue = new decimal?(parsedValue);
			}
			else
			{
				coercedValue = null;
			}
			return this.CoerceText(coercedValue);
		}
		/// <summary>
		/// Copies ValueInternal to Value. A null internal value becomes 0 unless AllowNull is set.
		/// With one-way binding SetCurrentValue is used, so the binding on Value is not replaced by
		/// a local value.
		/// </summary>
		protected override void CoerceStronglyTypeValueFromInternalValueOverride()
		{
			object value = base.GetValue(RadMaskedInputBase.ValueInternalProperty);
			decimal parsedValue = 0m;
			if (value != null)
			{
				if (decimal.TryParse(value.ToString(), out parsedValue))
				{
					value = parsedValue;
				}
			}
			else
			{
				if (!MaskedInputExtensions.GetAllowNull(this))
				{
					value = 0m;
				}
			}
			if (this.IsUsingOneWayBinding)
			{
				base.SetCurrentValue(RadMaskedCurrencyInput.ValueProperty, value);
				return;
			}
			base.SetValue(RadMaskedCurrencyInput.ValueProperty, value);
		}
		/// <summary>
		/// The reverse direction copies Value into ValueInternal as it is, null included.
		/// </summary>
		protected override void CoerceInternalValueFromStronglyTypeValueOverride()
		{
			base.SetValue(RadMaskedInputBase.ValueInternalProperty, base.GetValue(RadMaskedCurrencyInput.ValueProperty));
		}
		/// <summary>
		/// Builds the display text from TextInternal. Only with a mask, a non-empty FormatString
		/// and both values present is the number replaced: a composite format containing a brace
		/// formats Value into the whole string, otherwise the number portion is replaced by Value
		/// formatted with FormatString. A FormatException leaves the text as it was.
		/// </summary>
		protected override string CoerceDisplayTextOverride()
		{
			string result = string.Empty;
			result = this.TextInternal;
			if (!base.HasMask)
			{
				return result;
			}
			string numberText = string.Empty;
			if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(this.FormatString))
			{
				decimal? value = this.Value;
				if (value.HasValue && this.ValueInternal != null)
				{
					int editableTextStart = this.EditableTextStart;
					int editableTextLength = this.EditableTextLength;
					bool isCompositeFormat = this.FormatString.Contains("{");
					if (this.IsNegativeValue)
					{
						// Builds a regex from the culture's negative pattern around {0}: for
						// pattern 1 with symbol $ the pattern reads -${0}, so the regex is the
						// escaped -$ followed by any run of digits, parentheses, placeholders and
						// separators, which finds the signed number inside TextInternal.
						string negativePattern = this.GetNegativeCurrencyPattern("{0}");
						string[] patternParts = negativePattern.Split(new string[] { "{0}" }, StringSplitOptions.None);
						Regex regex = new Regex(Regex.Escape(patternParts[0]) + "[()0123456789" + this.Placeholder + this.NumberSeparator.Token + this.DecimalSeparator.Token + "]*" + ((patternParts.Length > 1) ? Regex.Escape(patternParts[1]) : string.Empty));
						if (regex.IsMatch(this.TextInternal))
						{
							numberText = regex.Match(this.TextInternal).Value;
						}
					}
					else
					{
						// For a positive value the editable span is the number itself.
						numberText = result.Substring(editableTextStart, editableTextLength);
					}
					try
					{
						if (isCompositeFormat)
						{
							result = string.Format(this.Culture, this.FormatString, new object[]
							{
								this.Value.Value
							});
						}
						else if (!string.IsNullOrEmpty(numberText))
						{
							result = result.Replace(numberText, this.Value.Value.ToString(this.FormatString, this.Culture));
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
		/// Returns the first index at or after EditableTextStart and before EditableTextEnd whose
		/// single character equals the decimal separator token, or -1. Only a one-character token
		/// can match, and characters past EditableTextEnd are read but never matched.
		/// </summary>
		protected int GetDecimalSeparatorIndex(string text)
		{
			for (int i = this.EditableTextStart; i < text.Length; i++)
			{
				if (text[i].ToString() == this.DecimalSeparator.Token && i >= this.EditableTextStart && i < this.EditableTextEnd)
				{
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// Decides what a typed character becomes at position and whether it is accepted. Positions
		/// outside the editable span reject it unchanged; a separator in the mask moves position to
		/// the next available slot; anything other than a digit or whitespace turns into the
		/// placeholder and is rejected; otherwise the token rule of the mask character there
		/// decides.
		/// </summary>
		protected override string GetValidCharOverride(char character, ref int position, bool? forwardSpin, out bool isValid)
		{
			if (!this.AllowSkipPlaceholders)
			{
				// Without placeholder skipping, the position is first pulled next to the existing
				// digits.
				this.CalculateNewPosition(ref position);
			}
			TokenTypes tokenTypes = TokenTypes.AlphaNumeric;
			if (position < this.EditableTextStart || position > this.EditableTextEnd)
			{
				isValid = false;
				return character.ToString();
			}
			isValid = false;
			if (0 <= position && position < this.MaskedTextResolved.Length)
			{
				char c = this.MaskedTextResolved[position];
				if (this.IsSeparator(c))
				{
					position = this.FindNextAvailablePosition(true, position);
					c = this.MaskedTextResolved[position];
				}
				if (!char.IsDigit(character) && !char.IsWhiteSpace(character))
				{
					isValid = false;
					character = this.Placeholder;
				}
				else
				{
					ITokenValidationRule tokenRule = TokenLocator.GetTokenRule(c, tokenTypes);
					if (tokenRule != null)
					{
						isValid = tokenRule.IsValid(character);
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
		/// Returns the power of ten of the digit at index. In $1,234.56 the separator is at 6; for
		/// the 2 at index 3 the loop from 6 down to 3 counts three digits, so the rank is 2,
		/// hundreds; for the 5 at index 7 the rank is 6 - 7 = -1, tenths. Without a separator,
		/// digits are counted from the end of the editable span, or of the text when unmasked.
		/// </summary>
		protected int GetValueRankFromIndex(int index)
		{
			int decimalSeparatorIndex = base.HasMask ? this.GetDecimalSeparatorIndex(this.TextInternal) : this.GetDecimalPositionNoMask();
			int digitRank = -1;
			int lastIndex = (base.HasMask ? this.EditableTextEnd : (this.TextInternal.Length - 1));
			if (decimalSeparatorIndex == -1)
			{
				for (int i = lastIndex; i >= index; i--)
				{
					if (char.IsDigit(this.TextInternal[i]))
					{
						digitRank++;
					}
				}
			}
			else
			{
				if (decimalSeparatorIndex > index)
				{
					for (int j = decimalSeparatorIndex; j >= index; j--)
					{
						if (char.IsDigit(this.TextInternal[j]))
						{
							digitRank++;
						}
					}
				}
				else
				{
					digitRank = decimalSeparatorIndex - index;
				}
			}
			return digitRank;
		}
		protected override bool HandleDivideKey()
		{
			return true;
		}
		protected override bool HandleEnterKey()
		{
			return true;
		}
		/// <summary>
		/// Without placeholder skipping, when a placeholder lies at or right of the caret and a
		/// value exists, the caret goes to just after the last placeholder instead of moving left
		/// into the empty area.
		/// </summary>
		protected override void HandleLeftKey()
		{
			if (!base.HasMask)
			{
				return;
			}
			if (!this.AllowSkipPlaceholders)
			{
				int selectionStart = this.SelectionStart;
				int lastPlaceholderIndex = this.TextInternal.LastIndexOf(this.Placeholder);
				if (lastPlaceholderIndex != -1 && lastPlaceholderIndex >= selectionStart && this.ValueInternal != null)
				{
					this.SelectionStart = lastPlaceholderIndex + 1;
					return;
				}
			}
			base.HandleLeftKey();
		}
		protected override bool HandleMultiplyKey()
		{
			return true;
		}
		/// <summary>
		/// With a mask, the pasted content must parse as a whole with the culture and any number
		/// style; on failure the current ValueInternal is handed back and false returned.
		/// </summary>
		protected override bool HandlePasteOverride(object value, out object returnString)
		{
			if (!base.HasMask)
			{
				return this.HandlePasteNoMask(value, out returnString);
			}
			decimal parsedValue = 0m;
			bool result = decimal.TryParse(value.ToString(), NumberStyles.Any, this.Culture, out parsedValue);
			if (result)
			{
				returnString = parsedValue;
			}
			else
			{
				returnString = this.ValueInternal;
			}
			return result;
		}
		/// <summary>
		/// Spins the digit at position, moved to the first digit first when the caret is left of
		/// it. SpinMode.Position cycles that one character through its token's valid characters,
		/// wrapping at either end, and reparses. Otherwise the value changes by ten to the digit's
		/// rank: with 1,234.56 and the caret on the 2, the step is 100, giving 1,334.56.
		/// </summary>
		protected override void HandleSpin(int position, bool? forwardSpin)
		{
			int firstDigitIndex = this.TextInternal.IndexOfAny("0123456789".ToCharArray(), this.EditableTextStart);
			if (firstDigitIndex > position)
			{
				position = firstDigitIndex;
			}
			char editableCharForPosition = this.MaskedTextResolved[position];
			char currentChar = this.TextInternal[position];
			char c = '0';
			bool isForward = forwardSpin.Value;
			ITokenValidationRule tokenRule = TokenLocator.GetTokenRule(editableCharForPosition, TokenTypes.AlphaNumeric);
			if (tokenRule != null)
			{
				int validCharIndex = tokenRule.ValidChars.IndexOf(currentChar);
				if (validCharIndex != -1)
				{
					if (isForward)
					{
						if (validCharIndex + 1 < tokenRule.ValidChars.Length)
						{
							c = tokenRule.ValidChars[validCharIndex + 1];
						}
						else
						{
							c = tokenRule.ValidChars.First<char>();
						}
					}
					else
					{
						if (!isForward)
						{
							if (validCharIndex - 1 >= 0)
							{
								c = tokenRule.ValidChars[validCharIndex - 1];
							}
							else
							{
								c = tokenRule.ValidChars.Last<char>();
							}
						}
					}
				}
				else
				{
					c = (isForward ? TokenLocator.GetFirstAllowedCharForTokenRule(tokenRule.Token, tokenRule.Type) : TokenLocator.GetLastAllowedCharForTokenRule(tokenRule.Token, tokenRule.Type));
				}
				// A 0 landing on the leading digit would vanish from the number, so it becomes 1
				// when spinning forward and 9 when spinning back.
				if (c == '0' && firstDigitIndex >= position)
				{
					c = isForward ? '1' : '9';
				}
				int selectionStart = this.SelectionStart;
				StringBuilder stringBuilder = new StringBuilder(this.TextInternal);
				if (this.SpinMode == SpinMode.Position)
				{
					stringBuilder[position] = c;
					this.TextInternal = stringBuilder.ToString();
					this.SelectionStart = selectionStart;
					this.CoerceValueOverride();
					return;
				}
				int valueRankFromIndex = this.GetValueRankFromIndex(position);
				decimal step = (decimal)Math.Pow(10.0, (double)valueRankFromIndex);
				decimal newValue = 0m;
				if (decimal.TryParse((this.ValueInternal == null) ? string.Empty : this.ValueInternal.ToString(), out newValue))
				{
					// A step is dropped when the result, or its magnitude when spinning down,
					// reaches the first value the integer slots cannot hold.
					decimal maxValueForMask = this.GetMaxValueForMask();
					newValue += (isForward ? step : (-step));
					if (isForward)
					{
						if (maxValueForMask <= newValue)
						{
							return;
						}
					}
					else
					{
						if (maxValueForMask <= Math.Abs(newValue))
						{
							return;
						}
					}
					this.ValueInternal = newValue;
					newValue = (decimal)this.ValueInternal;
					// The sign flag follows the new value; setting it also runs
					// OnIsNegativeValueChanged.
					this.IsNegativeValue = (newValue < 0m);
					this.CoerceTextInternal();
				}
			}
		}
		/// <summary>
		/// Lets the base handle the key, then flips the sign, subject to the guards in
		/// ToggleNegativeSignKey.
		/// </summary>
		protected override bool HandleSubstractKey()
		{
			base.HandleSubstractKey();
			this.ToggleNegativeSignKey();
			return true;
		}
		/// <summary>
		/// Handles keys the base did not recognise. A decimal key counts only when its code is one
		/// paired with the character the culture uses as decimal separator, point or comma, or for
		/// codes 110 and 65; it then puts the caret just past the decimal separator. The plus keys,
		/// and code 24 with Shift, clear a negative sign.
		/// </summary>
		protected override bool HandleUnknownKeyOverride(int keyCode)
		{
			bool handled = this.DecimalSeparator.Token == ((keyCode == 190 || keyCode == 47) ? PointCharacter : string.Empty) || this.DecimalSeparator.Token == ((keyCode == 188 || keyCode == 43) ? CommaCharacter : string.Empty);
			if (keyCode == 110 || keyCode == 65)
			{
				handled = true;
			}
			string displayedText = base.HasMask ? this.MaskedTextResolved : this.TextInternal;
			if (handled && displayedText.IndexOf(this.DecimalSeparator.Token) > -1)
			{
				this.SelectionStart = displayedText.IndexOf(this.DecimalSeparator.Token) + this.DecimalSeparator.Length;
			}
			if ((keyCode == PositiveKeyCode && Keyboard.Modifiers == ModifierKeys.Shift) || keyCode == AddKeyCode)
			{
				if (this.IsNegativeValue)
				{
					this.ToggleNegativeSignKey();
				}
				handled = true;
			}
			if (keyCode == 24 && Keyboard.Modifiers == ModifierKeys.Shift)
			{
				if (this.IsNegativeValue)
				{
					this.ToggleNegativeSignKey();
				}
				handled = true;
			}
			return handled;
		}
		/// <summary>
		/// Resets the sign through the field so OnIsNegativeValueChanged does not rewrite the
		/// value, then reparses the mask with the positive pattern before the base clears; the
		/// caret stays where it was.
		/// </summary>
		protected override void HandleClearOverride()
		{
			this.isNegativeValue = false;
			if (base.HasMask)
			{
				this.TryClearNegativeSign();
			}
			int selectionStart = this.SelectionStart;
			base.HandleClearOverride();
			this.SelectionStart = selectionStart;
		}
		/// <summary>
		/// A character is a separator when it equals any separator token or appears anywhere in the
		/// currency symbol, so each letter of a multi-letter symbol is stepped over like a
		/// separator.
		/// </summary>
		protected override bool IsSeparator(char character)
		{
			bool isSeparatorToken = false;
			bool isCurrencySymbolCharacter = false;
			isSeparatorToken = (this.Separators.Where((Separator x) => x.Token == character.ToString()).Count<Separator>() > 0);
			isCurrencySymbolCharacter = this.CurrencySymbol.Token.Contains(character);
			return isSeparatorToken || isCurrencySymbolCharacter;
		}
		/// <summary>
		/// Uses the culture's currency group sizes and currency group separator, not the plain
		/// number ones.
		/// </summary>
		protected string InsertSeparatorsOverride(string mask)
		{
			return RadMaskedNumericInput.InsertSeparators(mask, this.Culture.NumberFormat.CurrencyGroupSizes, this.Culture.NumberFormat.CurrencyGroupSeparator);
		}
		/// <summary>
		/// Only digits shift their neighbours in insert mode; other characters are ignored.
		/// </summary>
		protected override void MoveCharactersInInsertBehaviorOverride(ref int position, char character, bool forward)
		{
			if (char.IsDigit(character))
			{
				base.MoveCharactersInInsertBehaviorOverride(ref position, character, forward);
			}
		}
		/// <summary>
		/// Separators are rebuilt from the new culture before the value is reprocessed, so the text
		/// is laid out with the new symbols.
		/// </summary>
		protected override void OnCultureChanged()
		{
			base.OnCultureChanged();
			this.InitializeCurrencySymbols();
			this.ProcessValueChanged();
		}
		/// <summary>
		/// For the two caret-to-editable modes, a zero or null value puts the caret on the decimal
		/// separator, or one past EditableTextEnd when there is none, so typing fills the integer
		/// part; any other value keeps the caret where it is. Other modes go to the base.
		/// </summary>
		protected override int OnSelectionOnFocus(SelectionOnFocus selectionOnFocus)
		{
			bool isZeroOrNull;
			if (this.Value.HasValue)
			{
				decimal? value = this.Value;
				decimal zero = 0m;
				isZeroOrNull = (value.GetValueOrDefault() == zero && value.HasValue);
			}
			else
			{
				isZeroOrNull = true;
			}
			if (selectionOnFocus == SelectionOnFocus.CaretToEditableFocusedPosition || selectionOnFocus == SelectionOnFocus.CaretToEditableCloseFocusedPosition)
			{
				int caretPosition = base.HasMask ? this.GetDecimalSeparatorIndex(this.MaskedTextResolved) : this.TextInternal.IndexOf(this.DecimalSeparator.Token);
				if (caretPosition == -1)
				{
					caretPosition = this.EditableTextEnd + 1;
				}
				if (isZeroOrNull)
				{
					return caretPosition;
				}
				return base.OnSelectionOnFocus(SelectionOnFocus.Unchanged);
			}
			else
			{
				return base.OnSelectionOnFocus(selectionOnFocus);
			}
		}
		/// <summary>
		/// Turns Mask into the masked text. The sign is settled first because the negative pattern
		/// differs. The digit or literal number part is expanded, MaskResolved becomes that number
		/// mask, and the number is wrapped in the culture's currency pattern. Escapes are then
		/// resolved, non-token characters and the symbol marked as literals, MaskedText keeps the
		/// tokens, and TextInternal gets the same text with tokens turned into placeholders.
		/// </summary>
		protected override string ParseMask()
		{
			this.DetermineIsNegativeValue();
			if (string.IsNullOrEmpty(this.Mask))
			{
				return string.Empty;
			}
			this.MaskResolved = this.Mask;
			bool hasDigitMask = false;
			bool hasLiteralMask = false;
			string currencyPattern = string.Empty;
			StringBuilder stringBuilder = new StringBuilder(this.MaskResolved);
			StringBuilder numberMask = new StringBuilder(this.MaskResolved);
			this.LiteralPositions.Clear();
			this.EscapedPositions.Clear();
			Regex digitRegex = new Regex(RadMaskedCurrencyInput.DigitMask);
			Regex literalRegex = new Regex(RadMaskedCurrencyInput.LiteralMask);
			// Matches only one character long are skipped; a digit-count match wins over a literal
			// match.
			Match digitMatch = digitRegex.Matches(this.MaskResolved).Cast<Match>().Where((Match x) => x.Length > 1).FirstOrDefault<Match>();
			Match literalMatch = literalRegex.Matches(this.MaskResolved).Cast<Match>().Where((Match x) => x.Length > 1).FirstOrDefault<Match>();
			hasDigitMask = (digitMatch != null && digitMatch.Success);
			hasLiteralMask = (literalMatch != null && literalMatch.Success);
			if (this.MaskResolved.Length == 0)
			{
				return string.Empty;
			}
			if (hasDigitMask)
			{
				numberMask = new StringBuilder(this.ParseDigitMask(digitMatch.Value));
				stringBuilder.Replace(digitMatch.Value, numberMask.ToString());
			}
			else
			{
				if (hasLiteralMask)
				{
					numberMask = new StringBuilder(this.ParseLiteralMask(literalMatch.Value));
					stringBuilder.Replace(literalMatch.Value, numberMask.ToString());
				}
			}
			this.MaskResolved = numberMask.ToString();
			if (this.IsNegativeValue)
			{
				// Negative patterns may wrap the number in parentheses, so both are added to
				// Separators before the pattern is built.
				this.Separators.Add(new Separator("(", false, true));
				this.Separators.Add(new Separator(")", false, true));
				currencyPattern = this.GetNegativeCurrencyPattern(numberMask.ToString());
			}
			else
			{
				currencyPattern = this.GetPositiveCurrencyPattern(numberMask.ToString());
			}
			stringBuilder.Replace(numberMask.ToString(), currencyPattern);
			// A backslash is removed and its position recorded as escaped; when the next character
			// is r and more text follows it, the r becomes Environment.NewLine. Every other
			// character that is not an alphanumeric token is a literal.
			for (int i = 0; i < stringBuilder.Length; i++)
			{
				if (stringBuilder[i] == '\\')
				{
					this.EscapedPositions.Add(i);
					stringBuilder.Remove(i, 1);
					if (stringBuilder.Length > 0 && stringBuilder.Length > i + 1 && stringBuilder[i] == 'r')
					{
						stringBuilder.Remove(i, 1);
						stringBuilder.Insert(i, Environment.NewLine);
					}
				}
				else
				{
					if (!RadMaskedInputBase.IsValidToken(stringBuilder[i], TokenTypes.AlphaNumeric))
					{
						this.LiteralPositions.Add(i);
					}
				}
			}
			// Marks each character of the currency symbol as literal even if it would otherwise
			// count as a token, so the loop below does not turn it into a placeholder.
			this.EnsureCurrencySymbolsAreLiterals(stringBuilder.ToString());
			int selectionStart = this.SelectionStart;
			this.SelectionStart = selectionStart;
			this.MaskedText = stringBuilder.ToString();
			// Tokens that are not escaped become placeholders; any remaining character that is not
			// a placeholder, digit or separator is also recorded as a literal.
			for (int j = 0; j < stringBuilder.Length; j++)
			{
				if (!this.LiteralPositions.Contains(j))
				{
					if (RadMaskedInputBase.IsValidToken(stringBuilder[j], TokenTypes.AlphaNumeric) && !this.IsEscaped(j))
					{
						stringBuilder[j] = this.Placeholder;
					}
					if (!this.IsPlaceholder(stringBuilder[j]) && !char.IsDigit(stringBuilder[j]) && !this.IsSeparator(stringBuilder[j]))
					{
						this.LiteralPositions.Add(j);
					}
				}
			}
			this.TextInternal = stringBuilder.ToString();
			return stringBuilder.ToString();
		}
		/// <summary>
		/// Flips the sign unless blocked: a zero value without AllowMinusOnZeroValue, a null value
		/// without AllowMinusOnNullValue when unmasked, a non-negative Minimum when turning
		/// negative, or a non-positive Maximum when turning positive. The mask is then reparsed
		/// with the other currency pattern, and the text and display text are recoerced.
		/// </summary>
		protected void ToggleNegativeSignKey()
		{
			if (!MaskedInputExtensions.GetAllowMinusOnZeroValue(this))
			{
				decimal? value = this.Value;
				decimal zero = 0m;
				if (value.GetValueOrDefault() == zero && value.HasValue)
				{
					return;
				}
			}
			if (!base.HasMask && !MaskedInputExtensions.GetAllowMinusOnNullValue(this))
			{
				if (!this.Value.HasValue)
				{
					return;
				}
			}
			if (!this.IsNegativeValue && MaskedInputExtensions.GetMinimum(this) != null && Convert.ToDecimal(MaskedInputExtensions.GetMinimum(this)) >= 0m)
			{
				return;
			}
			if (this.IsNegativeValue && MaskedInputExtensions.GetMaximum(this) != null && Convert.ToDecimal(MaskedInputExtensions.GetMaximum(this)) <= 0m)
			{
				return;
			}
			int selectionLength = this.SelectionLength;
			this.IsNegativeValue = !this.IsNegativeValue;
			// The caret is captured before the text changes so it can be put back afterwards.
			if (this.Snapshot == null)
			{
				this.Snapshot = new StateSnapshot(this);
			}
			StateSnapshot stateSnapshot = this.Snapshot.TakeSnapshot();
			this.ParseMaskInternal();
			this.CoerceTextInternal();
			this.CoerceDisplayText();
			// Unmasked, a null value puts the caret where the number starts in the negative
			// pattern, or at 0 when positive, and a zero value moves the caret one place right
			// when turning negative and one left when turning positive. Masked text gets the
			// captured caret index back.
			if (!base.HasMask)
			{
				if (this.ValueInternal == null)
				{
					this.SelectionStart = (this.IsNegativeValue ? this.GetSelectionStartWhenNegativeNull() : 0);
				}
				else
				{
					if ((decimal)this.ValueInternal == 0m)
					{
						int caretShift = this.IsNegativeValue ? 1 : -1;
						this.SelectionStart = stateSnapshot.CaretIndex + caretShift;
					}
				}
			}
			else
			{
				this.SelectionStart = stateSnapshot.CaretIndex;
			}
			this.SelectionLength = selectionLength;
		}
		/// <summary>
		/// Sets Handled when the new value equals the current one and returns it; ReverseValue gets
		/// the current value. A null new value is handled only when Value is already null and
		/// AllowNull is set. A null current value is replaced by the most negative decimal, so
		/// almost any new value counts as a change.
		/// </summary>
		protected override bool ValueChangingOverride(RoutedEventArgs args)
		{
			RadMaskedInputValueChangingEventArgs radMaskedInputValueChangingEventArgs = (RadMaskedInputValueChangingEventArgs)args;
			if (radMaskedInputValueChangingEventArgs.NewValue == null)
			{
				if (!this.Value.HasValue && MaskedInputExtensions.GetAllowNull(this))
				{
					radMaskedInputValueChangingEventArgs.Handled = true;
					return radMaskedInputValueChangingEventArgs.Handled;
				}
				radMaskedInputValueChangingEventArgs.Handled = false;
				return radMaskedInputValueChangingEventArgs.Handled;
			}
			decimal value = decimal.Parse(radMaskedInputValueChangingEventArgs.NewValue.ToString(), NumberStyles.Any);
			decimal? value2 = this.Value;
			decimal currentValue = value2.HasValue ? this.Value.Value : new decimal(-1, -1, -1, true, 0);
			radMaskedInputValueChangingEventArgs.Handled = object.Equals(value, currentValue);
			radMaskedInputValueChangingEventArgs.ReverseValue = currentValue;
			return radMaskedInputValueChangingEventArgs.Handled;
		}
		private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
		{
			RadMaskedInputBase.OnValueChangedBase(d, args, true);
		}
		/// <summary>
		/// Both setting callbacks hand off to ProcessValueChanged, as OnCultureChanged does after
		/// rebuilding separators.
		/// </summary>
		private static void OnIsCurrencySymbolVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
		{
			RadMaskedCurrencyInput input = d as RadMaskedCurrencyInput;
			input.ProcessValueChanged();
		}
		private static void OnAutoFillNumberGroupSeparatorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
		{
			RadMaskedInputBase input = d as RadMaskedInputBase;
			input.ProcessValueChanged();
		}
		/// <summary>
		/// Only the first occurrence of the symbol is marked; a text without the symbol, as when it
		/// is hidden, is left alone.
		/// </summary>
		private void EnsureCurrencySymbolsAreLiterals(string maskedText)
		{
			string token = this.CurrencySymbol.Token;
			int symbolIndex = maskedText.IndexOf(token);
			if (symbolIndex == -1)
			{
				return;
			}
			for (int i = 0; i < token.Length; i++)
			{
				if (!this.LiteralPositions.Contains(symbolIndex + i))
				{
					this.LiteralPositions.Add(symbolIndex + i);
				}
			}
		}
		/// <summary>
		/// Takes the sign from Value: negative sets it, positive or null clears it, and zero keeps
		/// a negative flag only when AllowMinusOnZeroValue is set. Going through the property runs
		/// OnIsNegativeValueChanged on any change.
		/// </summary>
		private void DetermineIsNegativeValue()
		{
			if (this.Value != null)
			{
				decimal? value = this.Value;
				decimal zero = 0m;
				if (value.GetValueOrDefault() < zero && value.HasValue)
				{
					this.IsNegativeValue = true;
					return;
				}
				value = this.Value;
				zero = 0m;
				if (value.GetValueOrDefault() > zero && value.HasValue)
				{
					this.IsNegativeValue = false;
					return;
				}
				bool allowMinusOnZeroValue = MaskedInputExtensions.GetAllowMinusOnZeroValue(this);
				if (!allowMinusOnZeroValue && this.IsNegativeValue)
				{
					this.IsNegativeValue = false;
					return;
				}
			}
			else
			{
				this.IsNegativeValue = false;
			}
		}
		/// <summary>
		/// Caret index just after the single integer digit of a zero in the culture's positive
		/// pattern, for a one-character symbol: the count of characters before the number plus one.
		/// Pattern 0 gives $0.00, so 2, or 1 when the symbol is hidden. Returns -1 without a
		/// culture and 0 for any other pattern value.
		/// </summary>
		private int GetSelectionStartWhenPositiveNullOrZero()
		{
			if (this.Culture == null)
			{
				return -1;
			}
			int result = 0;
			switch (this.Culture.NumberFormat.CurrencyPositivePattern)
			{
			case 0:
				result = (this.IsCurrencySymbolVisible ? 2 : 1);
				break;
			case 1:
				result = 1;
				break;
			case 2:
				result = (this.IsCurrencySymbolVisible ? 3 : 1);
				break;
			case 3:
				result = 1;
				break;
			}
			return result;
		}
		/// <summary>
		/// Caret index where the number starts in the culture's negative pattern, that is the count
		/// of characters before it for a one-character symbol. Pattern 9 reads -$ n, giving 3, or 2
		/// when the hidden symbol leaves - n. Returns -1 without a culture; InsertCharNoMask adds
		/// one to land after the first digit.
		/// </summary>
		private int GetSelectionStartWhenNegativeNull()
		{
			if (this.Culture == null)
			{
				return -1;
			}
			int result = 0;
			switch (this.Culture.NumberFormat.CurrencyNegativePattern)
			{
			case 0:
			case 1:
			case 2:
				result = (this.IsCurrencySymbolVisible ? 2 : 1);
				break;
			case 3:
				result = (this.IsCurrencySymbolVisible ? 1 : 0);
				break;
			case 4:
			case 5:
				result = 1;
				break;
			case 6:
			case 7:
				result = 0;
				break;
			case 8:
				result = 1;
				break;
			case 9:
				result = (this.IsCurrencySymbolVisible ? 3 : 2);
				break;
			case 10:
				result = 0;
				break;
			case 11:
				result = (this.IsCurrencySymbolVisible ? 2 : 0);
				break;
			case 12:
				result = (this.IsCurrencySymbolVisible ? 3 : 1);
				break;
			case 13:
				result = 0;
				break;
			case 14:
				result = (this.IsCurrencySymbolVisible ? 3 : 1);
				break;
			case 15:
				result = 1;
				break;
			}
			return result;
		}
		/// <summary>
		/// Moves the typing position next to the existing number so placeholders cannot be skipped.
		/// The first significant digit is the first 1 to 9, or 0 to 9 when updates come on
		/// LostFocus, and it does not count if the mask has the same character there. Without one,
		/// the caret goes before the first 0 when several zeros precede the separator, else to the
		/// slot before a separator right of it, or to EditableTextEnd when no separator lies past
		/// index 1.
		/// </summary>
		private void CalculateNewPosition(ref int position)
		{
			string placeholder = "123456789";
			if (this.UpdateValueEvent == UpdateValueEvent.LostFocus)
			{
				placeholder = "0123456789";
			}
			int firstDigitIndex = this.TextInternal.IndexOfAny(placeholder.ToCharArray());
			if (firstDigitIndex >= 0)
			{
				if (!string.IsNullOrEmpty(this.MaskedText))
				{
					if (!string.IsNullOrEmpty(this.TextInternal) && this.MaskedText.Length > firstDigitIndex && this.TextInternal.Length > firstDigitIndex)
					{
						if (this.TextInternal[firstDigitIndex] == this.MaskedText[firstDigitIndex])
						{
							firstDigitIndex = -1;
						}
					}
				}
			}
			int decimalSeparatorIndex = this.GetDecimalSeparatorIndex(this.TextInternal);
			if (firstDigitIndex == -1)
			{
				if (decimalSeparatorIndex > 1)
				{
					if ((from x in this.TextInternal.Substring(0, decimalSeparatorIndex)
					where x == '0'
					select x).Count<char>() > 1)
					{
						position = this.TextInternal.IndexOf('0') - 1;
						if (position >= 0 && this.IsSeparator(this.TextInternal[position]))
						{
							position = this.FindNextAvailablePosition(false, position);
							return;
						}
					}
					else
					{
						if (position < decimalSeparatorIndex)
						{
							position = decimalSeparatorIndex - 1;
						}
					}
				}
				else
				{
					position = this.EditableTextEnd;
				}
			}
			else
			{
				// With a significant digit present, a caret left of it moves to the nearest
				// available slot just before that digit.
				if (position < firstDigitIndex)
				{
					position = this.FindNextAvailablePosition(false, firstDigitIndex - 1);
				}
			}
		}
		/// <summary>
		/// Writes value into the resolved masked text. Null fills every editable slot with
		/// placeholders and restores the caret. Otherwise value is formatted as currency with
		/// Precision digits, its group separators removed and the result split on every separator
		/// token, which also strips the sign and symbol; integer digits then fill slots right to
		/// left and fraction digits are copied after the decimal separator.
		/// </summary>
		private string CoerceText(decimal? value)
		{
			if (!base.HasMask)
			{
				return this.CoerceTextNoMask(value);
			}
			string coercedText = string.Empty;
			if (string.IsNullOrEmpty(this.MaskedTextResolved))
			{
				return coercedText;
			}
			if (this.Snapshot == null)
			{
				this.Snapshot = new StateSnapshot(this);
			}
			this.Snapshot.TakeSnapshot();
			this.Builder = new StringBuilder(this.MaskedTextResolved);
			if (!value.HasValue)
			{
				for (int i = 0; i < this.Builder.Length; i++)
				{
					char character = this.Builder[i];
					if (!this.IsSeparator(character) && !this.IsLiteral(i) && !this.IsEscaped(i))
					{
						this.Builder[i] = this.Placeholder;
					}
				}
				coercedText = this.Builder.ToString();
				this.SelectionStart = this.Snapshot.CaretIndex;
			}
			else
			{
				string formattedValue = value.Value.ToString("C" + this.Precision, this.Culture.NumberFormat);
				if (!string.IsNullOrEmpty(this.NumberSeparator.Token))
				{
					formattedValue = formattedValue.Replace(this.NumberSeparator.Token, string.Empty);
				}
				// For 1234.5 with Precision 2 and symbol $, C2 gives $1,234.50, then $1234.50,
				// which splits into 1234 and 50.
				string[] valueParts = formattedValue.Split(this.Separators.Select((Separator x) => x.Token).ToArray<string>(), StringSplitOptions.RemoveEmptyEntries);
				int decimalSeparatorIndex = this.GetDecimalSeparatorIndex(this.Builder.ToString());
				bool hasFraction = valueParts.Length > 1 && decimalSeparatorIndex != -1;
				int fractionLength = 0;
				if (hasFraction)
				{
					// The fraction length is capped at the number of slots after the separator.
					fractionLength = Math.Min(valueParts[1].Length, this.Builder.ToString().Length - decimalSeparatorIndex - 1);
				}
				int integerEnd = this.EditableTextEnd - fractionLength;
				// A stack built from 1234 pops 4, 3, 2, 1, so digits fill the slots from the right
				// while separators and literals are stepped over; in ___,___.__ this gives __1,234
				// and unfilled slots get placeholders.
				Stack<char> stack = new Stack<char>(valueParts[0]);
				for (int j = 0; j <= integerEnd; j++)
				{
					if (integerEnd - j >= 0 && this.Builder.Length > integerEnd - j)
					{
						char c = this.Builder[integerEnd - j];
						if (!this.IsSeparator(c) && !this.IsLiteral(integerEnd - j) && !this.IsEscaped(integerEnd - j))
						{
							if (stack.Count > 0)
							{
								char digit = stack.Pop();
								this.Builder[integerEnd - j] = digit;
							}
							else
							{
								this.Builder[integerEnd - j] = this.Placeholder;
							}
						}
					}
				}
				int fractionStart = decimalSeparatorIndex + 1;
				if (hasFraction)
				{
					for (int k = 0; k < fractionLength; k++)
					{
						this.Builder[fractionStart + k] = valueParts[1][k];
					}
				}
				coercedText = this.Builder.ToString();
			}
			return coercedText;
		}
		/// <summary>
		/// Writes TextInternal from ValueInternal and applies the caret index the override may have
		/// changed.
		/// </summary>
		private void CoerceTextInternal()
		{
			int selectionStart = this.SelectionStart;
			this.TextInternal = this.CoerceTextInternalOverride(ref selectionStart);
			this.SelectionStart = selectionStart;
		}
		/// <summary>
		/// Wraps the number mask per the culture's positive currency pattern: 0 puts the symbol
		/// before, 1 after, 2 before with a space, 3 after with a space. When the symbol is hidden,
		/// its first occurrence is removed and spaces trimmed, so pattern 2 leaves just the number
		/// mask.
		/// </summary>
		private string GetPositiveCurrencyPattern(string basePattern)
		{
			int currencyPositivePattern = this.Culture.NumberFormat.CurrencyPositivePattern;
			string format = "{0}{1}{2}";
			string pattern = string.Empty;
			if (currencyPositivePattern == 0)
			{
				pattern = string.Format(format, new object[]
				{
					this.CurrencySymbol.Token,
					string.Empty,
					basePattern
				});
			}
			else
			{
				if (currencyPositivePattern == 1)
				{
					pattern = string.Format(format, new object[]
					{
						basePattern,
						string.Empty,
						this.CurrencySymbol.Token
					});
				}
				else
				{
					if (currencyPositivePattern == 2)
					{
						pattern = string.Format(format, new object[]
						{
							this.CurrencySymbol.Token,
							" ",
							basePattern
						});
					}
					else
					{
						if (currencyPositivePattern == 3)
						{
							pattern = string.Format(format, new object[]
							{
								basePattern,
								" ",
								this.CurrencySymbol.Token
							});
						}
					}
				}
			}
			if (!this.IsCurrencySymbolVisible)
			{
				pattern = pattern.Remove(pattern.IndexOf(this.CurrencySymbol.Token), this.CurrencySymbol.Length).Trim();
			}
			return pattern;
		}
		/// <summary>
		/// Wraps the number mask in one of the sixteen negative currency patterns of the culture,
		/// using its negative sign token and parentheses; pattern 0 gives an opening parenthesis,
		/// the symbol, the mask and a closing one, while pattern 8 gives the minus, the mask, a
		/// space and the symbol. Hiding the symbol removes it and trims.
		/// </summary>
		private string GetNegativeCurrencyPattern(string basePattern)
		{
			int currencyNegativePattern = this.Culture.NumberFormat.CurrencyNegativePattern;
			string format = "{0}{1}{2}{3}{4}";
			string pattern = string.Empty;
			if (currencyNegativePattern == 0)
			{
				pattern = string.Format(format, new object[]
				{
					"(",
					this.CurrencySymbol.Token,
					string.Empty,
					basePattern,
					")"
				});
			}
			else
			{
				if (currencyNegativePattern == 1)
				{
					pattern = string.Format(format, new object[]
					{
						string.Empty,
						this.NegativeSign.Token,
						this.CurrencySymbol.Token,
						basePattern,
						string.Empty
					});
				}
				else
				{
					if (currencyNegativePattern == 2)
					{
						pattern = string.Format(format, new object[]
						{
							string.Empty,
							this.CurrencySymbol.Token,
							this.NegativeSign.Token,
							basePattern,
							string.Empty
						});
					}
					else
					{
						if (currencyNegativePattern == 3)
						{
							pattern = string.Format(format, new object[]
							{
								string.Empty,
								this.CurrencySymbol.Token,
								basePattern,
								this.NegativeSign.Token,
								string.Empty
							});
						}
						else
						{
							if (currencyNegativePattern == 4)
							{
								pattern = string.Format(format, new object[]
								{
									"(",
									basePattern,
									this.CurrencySymbol.Token,
									string.Empty,
									")"
								});
							}
							else
							{
								if (currencyNegativePattern == 5)
								{
									pattern = string.Format(format, new object[]
									{
										string.Empty,
										this.NegativeSign.Token,
										basePattern,
										this.CurrencySymbol.Token,
										string.Empty
									});
								}
								else
								{
									if (currencyNegativePattern == 6)
									{
										pattern = string.Format(format, new object[]
										{
											string.Empty,
											basePattern,
											this.NegativeSign.Token,
											this.CurrencySymbol.Token,
											string.Empty
										});
									}
									else
									{
										if (currencyNegativePattern == 7)
										{
											pattern = string.Format(format, new object[]
											{
												string.Empty,
												basePattern,
												this.CurrencySymbol.Token,
												this.NegativeSign.Token,
												string.Empty
											});
										}
										else
										{
											if (currencyNegativePattern == 8)
											{
												pattern = string.Format(format, new object[]
												{
													string.Empty,
													this.NegativeSign.Token,
													basePattern,
													" ",
													this.CurrencySymbol.Token
												});
											}
											else
											{
												if (currencyNegativePattern == 9)
												{
													pattern = string.Format(format, new object[]
													{
														this.NegativeSign.Token,
														this.CurrencySymbol.Token,
														" ",
														basePattern,
														string.Empty
													});
												}
												else
												{
													if (currencyNegativePattern == 10)
													{
														pattern = string.Format(format, new object[]
														{
															string.Empty,
															basePattern,
															" ",
															this.CurrencySymbol.Token,
															this.NegativeSign.Token
														});
													}
													else
													{
														if (currencyNegativePattern == 11)
														{
															pattern = string.Format(format, new object[]
															{
																string.Empty,
																this.CurrencySymbol.Token,
																" ",
																basePattern,
																this.NegativeSign.Token
															});
														}
														else
														{
															if (currencyNegativePattern == 12)
															{
																pattern = string.Format(format, new object[]
																{
																	string.Empty,
																	this.CurrencySymbol.Token,
																	" ",
																	this.NegativeSign.Token,
																	basePattern
																});
															}
															else
															{
																if (currencyNegativePattern == 13)
																{
																	pattern = string.Format(format, new object[]
																	{
																		string.Empty,
																		basePattern,
																		this.NegativeSign.Token,
																		" ",
																		this.CurrencySymbol.Token
																	});
																}
																else
																{
																	if (currencyNegativePattern == 14)
																	{
																		pattern = string.Format(format, new object[]
																		{
																			"(",
																			this.CurrencySymbol.Token,
																			" ",
																			basePattern,
																			")"
																		});
																	}
																	else
																	{
																		if (currencyNegativePattern == 15)
																		{
																			pattern = string.Format(format, new object[]
																			{
																				"(",
																				basePattern,
																				" ",
																				this.CurrencySymbol.Token,
																				")"
																			});
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			if (!this.IsCurrencySymbolVisible)
			{
				pattern = pattern.Remove(pattern.IndexOf(this.CurrencySymbol.Token), this.CurrencySymbol.Length).Trim();
			}
			return pattern;
		}
		/// <summary>
		/// Reparses Mask after a sign change or clear without settling the sign from Value: it
		/// expands the number mask, wraps it in the pattern for the current IsNegativeValue,
		/// recomputes literal and escaped positions and MaskedText, and, unless Mask is none,
		/// writes the placeholder text to TextInternal. Returns the number mask.
		/// </summary>
		private string ParseMaskInternal()
		{
			this.MaskResolved = this.Mask;
			bool hasDigitMask = false;
			bool hasLiteralMask = false;
			StringBuilder stringBuilder = new StringBuilder(this.MaskResolved);
			StringBuilder numberMask = new StringBuilder(this.MaskResolved);
			this.LiteralPositions.Clear();
			this.EscapedPositions.Clear();
			Regex digitRegex = new Regex(RadMaskedCurrencyInput.DigitMask);
			Regex literalRegex = new Regex(RadMaskedCurrencyInput.LiteralMask);
			Match digitMatch = digitRegex.Matches(this.MaskResolved).Cast<Match>().Where((Match x) => x.Length > 1).FirstOrDefault<Match>();
			Match literalMatch = literalRegex.Matches(this.MaskResolved).Cast<Match>().Where((Match x) => x.Length > 1).FirstOrDefault<Match>();
			hasDigitMask = (digitMatch != null && digitMatch.Success);
			hasLiteralMask = (literalMatch != null && literalMatch.Success);
			if (this.MaskResolved.Length == 0)
			{
				return string.Empty;
			}
			if (hasDigitMask)
			{
				numberMask = new StringBuilder(this.ParseDigitMask(digitMatch.Value));
				stringBuilder.Replace(digitMatch.Value, numberMask.ToString());
			}
			else
			{
				if (hasLiteralMask)
				{
					numberMask = new StringBuilder(this.ParseLiteralMask(literalMatch.Value));
					stringBuilder.Replace(literalMatch.Value, numberMask.ToString());
				}
			}
			if (this.IsNegativeValue)
			{
				stringBuilder = stringBuilder.Replace(numberMask.ToString(), this.GetNegativeCurrencyPattern(numberMask.ToString()));
			}
			else
			{
				stringBuilder = stringBuilder.Replace(numberMask.ToString(), this.GetPositiveCurrencyPattern(numberMask.ToString()));
			}
			for (int i = 0; i < stringBuilder.Length; i++)
			{
				if (stringBuilder[i] == '\\')
				{
					this.EscapedPositions.Add(i);
					stringBuilder.Remove(i, 1);
					if (stringBuilder.Length > 0 && stringBuilder.Length > i + 1 && stringBuilder[i] == 'r')
					{
						stringBuilder.Remove(i, 1);
						stringBuilder.Insert(i, Environment.NewLine);
					}
				}
				else
				{
					if (!RadMaskedInputBase.IsValidToken(stringBuilder[i], TokenTypes.AlphaNumeric))
					{
						this.LiteralPositions.Add(i);
					}
				}
			}
			this.EnsureCurrencySymbolsAreLiterals(stringBuilder.ToString());
			int selectionStart = this.SelectionStart;
			this.SelectionStart = selectionStart;
			this.MaskedText = stringBuilder.ToString();
			if (!string.Equals(this.Mask, "none"))
			{
				for (int j = 0; j < stringBuilder.Length; j++)
				{
					if (!this.LiteralPositions.Contains(j))
					{
						if (RadMaskedInputBase.IsValidToken(stringBuilder[j], TokenTypes.AlphaNumeric) && !this.IsEscaped(j))
						{
							stringBuilder[j] = this.Placeholder;
						}
						if (!this.IsPlaceholder(stringBuilder[j]) && !char.IsDigit(stringBuilder[j]) && !this.IsSeparator(stringBuilder[j]))
						{
							this.LiteralPositions.Add(j);
						}
					}
				}
				this.TextInternal = stringBuilder.ToString();
			}
			return numberMask.ToString();
		}
		/// <summary>
		/// Moves each digit between the first non-placeholder, non-separator character and position
		/// into the last placeholder before position, leaving a placeholder where it was, then puts
		/// the caret at position.
		/// </summary>
		private void SwitchOnePositionToTheLeft(int position)
		{
			StringBuilder stringBuilder = new StringBuilder(this.TextInternal);
			int firstDigitIndex = stringBuilder.ToString().IndexOf((from x in stringBuilder.ToString()
			where !this.IsPlaceholder(x) && !this.IsSeparator(x)
			select x).FirstOrDefault<char>());
			int placeholderIndex = 0;
			if (firstDigitIndex == -1)
			{
				return;
			}
			for (int i = firstDigitIndex; i < position; i++)
			{
				char c = stringBuilder[i];
				if (char.IsDigit(c))
				{
					placeholderIndex = stringBuilder.ToString().Substring(0, position).LastIndexOf(this.Placeholder);
					stringBuilder[i] = this.Placeholder;
					stringBuilder[placeholderIndex] = c;
				}
			}
			this.TextInternal = stringBuilder.ToString();
			this.SelectionStart = position;
		}
		/// <summary>
		/// Distance from position to just past the last placeholder or digit. In $__1,234.50 with
		/// the caret at 5, that end is 11, so the offset is 6.
		/// </summary>
		private int DetermineCaretRightOffset(int position, string text)
		{
			int lastPlaceholderIndex = text.LastIndexOf(this.Placeholder);
			int lastDigitIndex = text.LastIndexOfAny("01234567890".ToCharArray());
			return Math.Max(lastPlaceholderIndex, lastDigitIndex) + 1 - position;
		}
		/// <summary>
		/// Turns such an offset back into a caret index: once the sign is added, -$__1,234.50 ends
		/// at 12, and 12 - 6 = 6 keeps the caret before the same 2.
		/// </summary>
		private int SetCaretRightOffset(int position, string text)
		{
			int lastPlaceholderIndex = text.LastIndexOf(this.Placeholder);
			int lastDigitIndex = text.LastIndexOfAny("01234567890".ToCharArray());
			return Math.Max(lastPlaceholderIndex, lastDigitIndex) - position + 1;
		}
		/// <summary>
		/// When ValueInternal holds a decimal, rewrites it with the new sign and the same
		/// magnitude. The caret then goes to 0 when SelectionStartOnSignChanged is
		/// AlwaysShowOnRight, else to the same distance from the end of the number as measured
		/// before the change.
		/// </summary>
		private void OnIsNegativeValueChanged()
		{
			decimal parsedValue = 0m;
			bool isParsed = false;
			isParsed = (this.ValueInternal != null && decimal.TryParse(this.ValueInternal.ToString(), out parsedValue));
			int offset = this.DetermineCaretRightOffset(this.SelectionStart, this.Text);
			if (isParsed)
			{
				if (this.IsNegativeValue)
				{
					base.SetValue(RadMaskedInputBase.ValueInternalProperty, -Math.Abs(parsedValue));
				}
				else
				{
					base.SetValue(RadMaskedInputBase.ValueInternalProperty, Math.Abs(parsedValue));
				}
				SelectionStartOnSignChanged selectionStartOnSignChanged = (SelectionStartOnSignChanged)base.GetValue(MaskedInputExtensions.SelectionStartOnSignChangedProperty);
				if (selectionStartOnSignChanged == SelectionStartOnSignChanged.AlwaysShowOnRight)
				{
					this.SelectionStart = 0;
					return;
				}
				this.SelectionStart = this.SetCaretRightOffset(offset, this.Text);
			}
		}
		/// <summary>
		/// Smallest value the integer slots cannot hold: the integer part of the editable mask
		/// without group separators, as all nines, plus one. ___,___.__ has six slots, giving
		/// 1000000.
		/// </summary>
		private decimal GetMaxValueForMask()
		{
			this.UpdateEditableTextEndPositions();
			string editableMask = this.MaskedTextResolved.Substring(this.EditableTextStart, this.EditableTextLength);
			int decimalSeparatorIndex = this.GetDecimalSeparatorIndex(editableMask);
			int length = (decimalSeparatorIndex > -1) ? decimalSeparatorIndex : this.EditableTextLength;
			string integerMask = this.MaskedTextResolved.Substring(this.EditableTextStart, length);
			if (this.NumberSeparator != null && !string.IsNullOrEmpty(this.NumberSeparator.Token))
			{
				integerMask = integerMask.Replace(this.NumberSeparator.Token, string.Empty);
			}
			return decimal.Parse(new string('9', integerMask.Length)) + 1m;
		}
		/// <summary>
		/// Rebuilds the mask and text for the current sign, then snapshots the state.
		/// </summary>
		private void TryClearNegativeSign()
		{
			this.ParseMaskInternal();
			this.CoerceTextInternal();
			this.Snapshot.TakeSnapshot();
		}
		/// <summary>
		/// Separator tokens come from the culture's currency format; parentheses and a space are
		/// added as well, so the split in CoerceText and IsSeparator also step over them.
		/// </summary>
		private void InitializeCurrencySymbols()
		{
			this.DecimalSeparator = new Separator(this.Culture.NumberFormat.CurrencyDecimalSeparator, false, true);
			this.NumberSeparator = new Separator(this.Culture.NumberFormat.CurrencyGroupSeparator, true, false);
			this.CurrencySymbol = new Separator(this.Culture.NumberFormat.CurrencySymbol, false, true);
			this.NegativeSign = new Separator(this.Culture.NumberFormat.NegativeSign, false);
			base.SetSeparators(new Separator[]
			{
				this.NumberSeparator,
				this.DecimalSeparator,
				this.CurrencySymbol,
				this.NegativeSign,
				new Separator("(", false, true),
				new Separator(")", false, true),
				new Separator(" ", false, true)
			});
		}
		/// <summary>
		/// Builds the paste result in the formatted current text: the selection is removed, the
		/// pasted text inserted at the caret, and a decimal separator lost with a partial selection
		/// is put back when the paste has none. For $12.34 with 12 selected and 56 pasted this
		/// gives $56.34, or 56.34; the caret keeps its distance of 3 from the end, landing after
		/// 56.
		/// </summary>
		protected override bool HandlePasteNoMask(object value, out object returnString)
		{
			int caretIndex = this.Snapshot.CaretIndex;
			string a = this.Snapshot.Text.Substring(this.Snapshot.CaretIndex, this.Snapshot.SelectionLength);
			string pastedText = value.ToString();
			string currentText = (this.ValueInternal != null) ? ((decimal)this.ValueInternal).ToString(this.FormatString, this.Culture) : this.TextInternal;
			StringBuilder stringBuilder = new StringBuilder(currentText);
			int rightOffset = currentText.Length - caretIndex;
			int selectionLength = this.Snapshot.SelectionLength;
			if (selectionLength > 0 && stringBuilder.ToString().Length >= selectionLength)
			{
				stringBuilder.Remove(caretIndex, selectionLength);
				rightOffset = currentText.Length - (selectionLength + this.Snapshot.CaretIndex);
				this.Snapshot.SelectionLength = 0;
			}
			stringBuilder.Insert(caretIndex, pastedText);
			if (a.Contains(this.DecimalSeparator.Token) && a.Length != this.Snapshot.Text.Length && !pastedText.Contains(this.DecimalSeparator.Token))
			{
				stringBuilder.Insert(stringBuilder.Length - (currentText.Length - currentText.IndexOf(this.DecimalSeparator.Token)) + 1, this.DecimalSeparator.Token);
			}
			decimal parsedValue = 0m;
			bool result = decimal.TryParse(stringBuilder.ToString(), NumberStyles.Any, this.Culture, out parsedValue);
			if (result)
			{
				returnString = parsedValue;
				string formattedValue = parsedValue.ToString(this.FormatString, this.Culture);
				bool wasEmpty = string.IsNullOrEmpty(currentText);
				// When the text was empty or wholly selected, the caret goes to the decimal
				// separator of the result, or after the pasted length when there is no
				// FormatString.
				int carretIndex = string.IsNullOrEmpty(this.FormatString) ? pastedText.Length : formattedValue.IndexOf(this.DecimalSeparator.Token);
				this.Snapshot.CaretIndex = ((wasEmpty || currentText.Length == a.Length) ? carretIndex : (formattedValue.Length - rightOffset));
				return true;
			}
			returnString = this.ValueInternal;
			return false;
		}
		/// <summary>
		/// Distance from the caret to the decimal separator, or to the last digit without one. In
		/// $1,234.50 a caret at 3 gives 6 - 3 = 3.
		/// </summary>
		protected override int GetRightOffset()
		{
			int result = 0;
			int decimalSeparatorIndex = this.TextInternal.IndexOf(this.DecimalSeparator.Token);
			int lastDigitIndex = this.TextInternal.LastIndexOfAny("0123456789".ToCharArray());
			bool hasDecimalSeparator = decimalSeparatorIndex != -1;
			int anchorIndex = hasDecimalSeparator ? decimalSeparatorIndex : lastDigitIndex;
			result = anchorIndex - this.SelectionStart;
			return result;
		}
		/// <summary>
		/// Applies such an offset to the current text, clamped at 0: after $1,234.50 becomes
		/// $12,345.50 the separator is at 7, so offset 3 puts the caret at 4.
		/// </summary>
		protected override void SetFromRightOffset(int offset)
		{
			int decimalSeparatorIndex = this.TextInternal.IndexOf(this.DecimalSeparator.Token);
			int lastDigitIndex = this.TextInternal.LastIndexOfAny("0123456789".ToCharArray());
			bool hasDecimalSeparator = decimalSeparatorIndex != -1;
			int anchorIndex = hasDecimalSeparator ? decimalSeparatorIndex : lastDigitIndex;
			this.SelectionStart = Math.Max(0, anchorIndex - offset);
		}
		/// <summary>
		/// Only digits that are neither the decimal separator nor the currency symbol token may be
		/// overwritten.
		/// </summary>
		protected override bool CanModifyChar(char character)
		{
			string left = character.ToString();
			return char.IsDigit(character) && left != this.DecimalSeparator.Token && left != this.CurrencySymbol.Token;
		}
		protected override bool CanReplaceChar(char character)
		{
			return this.DecimalSeparator.Token != character.ToString();
		}
		protected override bool IsCharValid(char character)
		{
			return char.IsDigit(character);
		}
		/// <summary>
		/// Without a mask, only the group separator, the decimal separator and a one-character
		/// currency symbol count as separators.
		/// </summary>
		protected override bool IsSeparatorNoMask(char character)
		{
			return character.ToString() == this.NumberSeparator.Token || character.ToString() == this.DecimalSeparator.Token || character.ToString() == this.CurrencySymbol.Token;
		}
		/// <summary>
		/// Types a digit into unmasked text; any other character is dropped. Past the decimal
		/// separator it overwrites the digit at the caret, keeping the fraction length; before it,
		/// it is inserted. The text is then parsed into ValueInternal and reformatted.
		/// </summary>
		protected override void InsertCharNoMask(char character)
		{
			if (!this.IsCharValid(character))
			{
				return;
			}
			base.InsertCharNoMask(character);
			decimal parsedValue = 0m;
			bool isParsed = this.TryParseText(ref parsedValue);
			int decimalSeparatorIndex = this.TextInternal.IndexOf(this.DecimalSeparator.Token);
			bool isInFraction = decimalSeparatorIndex != -1 && this.SelectionStart > decimalSeparatorIndex;
			int rightOffset = this.GetRightOffset();
			this.Builder = new StringBuilder(this.TextInternal);
			if (isInFraction)
			{
				if (this.Builder.Length > this.SelectionStart && this.CanModifyChar(this.Builder[this.SelectionStart]))
				{
					this.Builder[this.SelectionStart] = character;
				}
			}
			else
			{
				this.Builder.Insert(this.SelectionStart, character.ToString());
			}
			this.TextInternal = this.Builder.ToString();
			this.CoerceValueOverride();
			this.CoerceTextInternal();
			// When the text parsed before the digit was written, the caret keeps its distance from
			// the decimal separator, one step closer in the fraction so it moves past the
			// overwritten digit. Otherwise it goes to the decimal separator, or else to the
			// default start for the current sign.
			if (isParsed)
			{
				this.SetFromRightOffset(rightOffset + (isInFraction ? -1 : 0));
				return;
			}
			int decimalPositionNoMask = this.GetDecimalPositionNoMask();
			if (decimalPositionNoMask != -1)
			{
				this.SelectionStart = decimalPositionNoMask;
				return;
			}
			if (this.IsNegativeValue)
			{
				this.SelectionStart = 1 + this.GetSelectionStartWhenNegativeNull();
				return;
			}
			this.SelectionStart = this.GetSelectionStartWhenPositiveNullOrZero();
		}
		/// <summary>
		/// Backspace without a mask. Nothing happens at index 0 with no selection. A selection is
		/// removed whole; otherwise the previous available character goes, or with Ctrl everything
		/// back to the previous separator. The caret is restored from its distance to the decimal
		/// separator, one less outside the fraction and without Ctrl, and a new snapshot is taken.
		/// </summary>
		protected override void HandleBackKeyNoMask()
		{
			if (this.Snapshot.CaretIndex == 0 && this.Snapshot.SelectionLength == 0)
			{
				return;
			}
			bool isControlPressed = Keyboard.Modifiers == ModifierKeys.Control;
			if (isControlPressed)
			{
				this.SelectionStart = this.Snapshot.CaretIndex;
			}
			int rightOffset = this.GetRightOffset();
			int offsetChange = (isControlPressed || this.IsPositionAfterDecimalPoint(this.Snapshot.CaretIndex)) ? 0 : -1;
			int removeStart = (this.Snapshot.SelectionLength == 0) ? this.FindPreviousAvailablePositionNoMask() : this.Snapshot.CaretIndex;
			int removeLength = (this.Snapshot.SelectionLength != 0) ? this.Snapshot.SelectionLength : 1;
			if (isControlPressed)
			{
				int removeEnd = removeStart + 1;
				removeStart = this.FindPreviousSeparatorPosition(removeStart);
				removeLength = removeEnd - removeStart;
			}
			this.Remove(removeStart, removeLength, true);
			this.SetFromRightOffset(rightOffset + offsetChange);
			this.Snapshot.TakeSnapshot();
		}
		/// <summary>
		/// Spins the character left of the caret using the rule of the # token, since unmasked text
		/// has no mask character there. Position mode cycles that character and turns a resulting 0
		/// into 1 or 9; otherwise the value changes by ten to the character's rank.
		/// </summary>
		protected override void HandleSpinNoMask(bool isUp)
		{
			if (string.IsNullOrEmpty(this.TextInternal))
			{
				return;
			}
			int spinIndex = Math.Max(0, this.SelectionStart - 1);
			char c = '#';
			char newChar = '0';
			char editableCharForPosition = this.TextInternal[spinIndex];
			ITokenValidationRule tokenRule = TokenLocator.GetTokenRule(c, TokenTypes.AlphaNumeric);
			if (tokenRule == null)
			{
				return;
			}
			int validCharIndex = tokenRule.ValidChars.IndexOf(editableCharForPosition);
			if (validCharIndex != -1)
			{
				if (isUp)
				{
					if (validCharIndex + 1 < tokenRule.ValidChars.Length)
					{
						newChar = tokenRule.ValidChars[validCharIndex + 1];
					}
					else
					{
						newChar = tokenRule.ValidChars.First<char>();
					}
				}
				else
				{
					if (!isUp)
					{
						if (validCharIndex - 1 >= 0)
						{
							newChar = tokenRule.ValidChars[validCharIndex - 1];
						}
						else
						{
							newChar = tokenRule.ValidChars.Last<char>();
						}
					}
				}
			}
			else
			{
				newChar = (isUp ? TokenLocator.GetFirstAllowedCharForTokenRule(tokenRule.Token, tokenRule.Type) : TokenLocator.GetLastAllowedCharForTokenRule(tokenRule.Token, tokenRule.Type));
			}
			if (newChar == '0')
			{
				newChar = (isUp ? '1' : '9');
			}
			int selectionStart = this.SelectionStart;
			StringBuilder stringBuilder = new StringBuilder(this.TextInternal);
			if (this.SpinMode == SpinMode.Position)
			{
				stringBuilder[spinIndex] = newChar;
				this.TextInternal = stringBuilder.ToString();
				this.SelectionStart = selectionStart;
				this.CoerceValueOverride();
				return;
			}
			int valueRankFromIndex = this.GetValueRankFromIndex(spinIndex);
			decimal step = (decimal)Math.Pow(10.0, (double)valueRankFromIndex);
			decimal newValue = 0m;
			if (decimal.TryParse((this.ValueInternal == null) ? string.Empty : this.ValueInternal.ToString(), out newValue))
			{
				// Unmasked text has no slot limit, so the largest decimal serves as the bound.
				decimal maxValue = this.HasMask ? this.GetMaxValueForMask() : new decimal(-1, -1, -1, false, 0);
				newValue += (isUp ? step : (-step));
				if (isUp)
				{
					if (maxValue <= newValue)
					{
						return;
					}
				}
				else
				{
					if (maxValue <= Math.Abs(newValue))
					{
						return;
					}
				}
				this.ValueInternal = newValue;
				this.IsNegativeValue = ((decimal)this.ValueInternal < 0m);
				this.CoerceTextInternal();
			}
		}
		/// <summary>
		/// After a selection is cleared, a text that no longer parses and has no minus sign drops
		/// the negative flag through the field. A caret left at 0 before the currency symbol moves
		/// to index 1.
		/// </summary>
		protected override void ClearSelectionNoMask()
		{
			bool hadSelection = this.SelectionLength != 0;
			base.ClearSelectionNoMask();
			decimal value = 0m;
			if (hadSelection && !this.TryParseText(ref value) && !this.TextInternal.Contains(this.NegativeSign.Token))
			{
				this.isNegativeValue = false;
			}
			if (this.SelectionStart == 0 && this.TextInternal.StartsWith(this.CurrencySymbol.Token))
			{
				this.SelectionStart = this.TextInternal.IndexOf(this.CurrencySymbol.Token) + 1;
			}
		}
		/// <summary>
		/// Inside the fraction a replaced character becomes 0 and the position advances, so the
		/// fraction keeps its length; elsewhere the base decides.
		/// </summary>
		protected override void ReplaceChar(StringBuilder text, ref int position)
		{
			int decimalSeparatorIndex = this.TextInternal.IndexOf(this.DecimalSeparator.Token);
			if (decimalSeparatorIndex != -1 && position > decimalSeparatorIndex)
			{
				text[position] = '0';
				position++;
				return;
			}
			base.ReplaceChar(text, ref position);
		}
		/// <summary>
		/// Without a mask, the first decimal separator anywhere in the text counts.
		/// </summary>
		private int GetDecimalPositionNoMask()
		{
			return this.TextInternal.IndexOf(this.DecimalSeparator.Token);
		}
		private bool IsPositionAfterDecimalPoint(int index)
		{
			int decimalPositionNoMask = this.GetDecimalPositionNoMask();
			return decimalPositionNoMask != -1 && index > decimalPositionNoMask;
		}
		/// <summary>
		/// Trims spaces and the first character of the group separator and of the currency symbol
		/// from both ends, then parses with the culture as a plain number, falling back to any
		/// number style, which also accepts currency symbols and parentheses.
		/// </summary>
		private bool TryParseText(ref decimal result)
		{
			bool isParsed = false;
			char symbolChar = (this.CurrencySymbol.Token.Length != 0) ? this.CurrencySymbol.Token[0] : '\0';
			char groupSeparatorChar = (this.NumberSeparator.Token.Length != 0) ? this.NumberSeparator.Token[0] : '\0';
			string trimmedText = this.TextInternal.Trim(new char[]
			{
				' ',
				groupSeparatorChar,
				symbolChar
			});
			if (decimal.TryParse(trimmedText, NumberStyles.Number, this.Culture, out result))
			{
				isParsed = true;
			}
			else
			{
				if (decimal.TryParse(trimmedText, NumberStyles.Any, this.Culture, out result))
				{
					isParsed = true;
				}
			}
			return isParsed;
		}
		/// <summary>
		/// Unmasked counterpart of CoerceValueOverride: parsed text gets its sign from
		/// IsNegativeValue. Text without digits clears the sign and sets null under AllowNull or 0
		/// otherwise, a 0 also putting the caret after the zero digit; digits that do not parse
		/// return false and leave the value.
		/// </summary>
		private bool CoerceValueNoMask()
		{
			decimal value = 0m;
			bool isParsed = this.TryParseText(ref value);
			if (isParsed)
			{
				if (this.IsNegativeValue && value > 0m)
				{
					value = -value;
				}
				base.SetValue(RadMaskedInputBase.ValueInternalProperty, value);
			}
			else
			{
				if (this.TextInternal.Count((char x) => char.IsDigit(x)) == 0)
				{
					decimal? newValue = new decimal?(0m);
					if (MaskedInputExtensions.GetAllowNull(this))
					{
						newValue = null;
					}
					this.IsNegativeValue = false;
					base.SetValue(RadMaskedInputBase.ValueInternalProperty, newValue);
					decimal? coercedValue = newValue;
					decimal zero = 0m;
					if (coercedValue.GetValueOrDefault() == zero && coercedValue.HasValue)
					{
						this.SelectionStart = this.GetSelectionStartWhenPositiveNullOrZero();
					}
					isParsed = true;
				}
			}
			return isParsed;
		}
		/// <summary>
		/// Formats value with FormatString and the culture, dropping the symbol when hidden; null
		/// gives empty text. Formatting shows no sign for null or zero, so when negative and
		/// allowed the minus is added: a leading minus without FormatString, else the culture's
		/// negative pattern. For zero with C2 and pattern 1 this gives $0.00, then 0.00, then
		/// -$0.00.
		/// </summary>
		private string CoerceTextNoMask(decimal? value)
		{
			string coercedText = string.Empty;
			if (value.HasValue)
			{
				coercedText = value.Value.ToString(this.FormatString, this.Culture);
				if (!this.IsCurrencySymbolVisible)
				{
					coercedText = coercedText.Replace(this.CurrencySymbol.Token, string.Empty);
				}
			}
			if (this.IsNegativeValue)
			{
				if ((value == null && MaskedInputExtensions.GetAllowMinusOnNullValue(this)) || (value.HasValue && value.Value == 0m && MaskedInputExtensions.GetAllowMinusOnZeroValue(this)))
				{
					if (coercedText.Contains(this.CurrencySymbol.Token))
					{
						coercedText = coercedText.Replace(this.CurrencySymbol.Token, string.Empty).Trim();
					}
					coercedText = (string.IsNullOrEmpty(this.FormatString) ? ("-" + coercedText) : this.GetNegativeCurrencyPattern(coercedText));
				}
			}
			return coercedText;
		}
	}
}
