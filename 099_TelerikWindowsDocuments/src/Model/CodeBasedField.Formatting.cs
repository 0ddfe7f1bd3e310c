using System.Globalization;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Fields.CodeExpressions;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The formatting switches every field code may carry: \* for the general format of a number (Arabic, ALPHABETIC,
    /// alphabetic, ROMAN, roman, Ordinal, Hex), \# for a numeric picture, \@ for a date and time picture. They are read from
    /// the code, written back into it and copied with the field.
    /// </summary>
    public abstract partial class CodeBasedField
    {
        public static readonly FieldPropertyDefinition GeneralFormattingProperty = new FieldPropertyDefinition("GeneralFormatting");
        public static readonly FieldPropertyDefinition NumericFormattingProperty = new FieldPropertyDefinition("NumericFormatting");
        public static readonly FieldPropertyDefinition DateTimeFormattingProperty = new FieldPropertyDefinition("DateTimeFormatting");

        private const string GeneralFormattingSwitch = "\\*";
        private const string NumericFormattingSwitch = "\\#";
        private const string DateTimeFormattingSwitch = "\\@";

        private readonly FieldProperty generalFormatting;
        private readonly FieldProperty numericFormatting;
        private readonly FieldProperty dateTimeFormatting;

        protected CodeBasedField()
        {
            this.generalFormatting = new FieldProperty(this, CodeBasedField.GeneralFormattingProperty);
            this.numericFormatting = new FieldProperty(this, CodeBasedField.NumericFormattingProperty);
            this.dateTimeFormatting = new FieldProperty(this, CodeBasedField.DateTimeFormattingProperty);
        }

        [XamlSerializable]
        public string GeneralFormatting
        {
            get
            {
                return this.generalFormatting.GetValue();
            }
            set
            {
                this.generalFormatting.SetValue(value);
                this.InvalidateCode();
            }
        }

        [XamlSerializable]
        public string NumericFormatting
        {
            get
            {
                return this.numericFormatting.GetValue();
            }
            set
            {
                this.numericFormatting.SetValue(value);
                this.InvalidateCode();
            }
        }

        [XamlSerializable]
        public string DateTimeFormatting
        {
            get
            {
                return this.dateTimeFormatting.GetValue();
            }
            set
            {
                this.dateTimeFormatting.SetValue(value);
                this.InvalidateCode();
            }
        }

        /// <summary>
        /// The number as the general format asks (letters, roman numerals, an ordinal, else digits), through the
        /// numeric picture when there is one and the general format asks for digits.
        /// </summary>
        protected string GetNumberResultWithFormatting(int number)
        {
            string format = this.GeneralFormatting;
            switch (format)
            {
                case "ALPHABETIC":
                    return TelerikUtils.IntegerToLetterString(number).ToUpperInvariant();
                case "alphabetic":
                    return TelerikUtils.IntegerToLetterString(number);
                case "ROMAN":
                    return MathUtilities.IntegerToRomanString(number).ToUpperInvariant();
                case "roman":
                    return MathUtilities.IntegerToRomanString(number);
                case "Ordinal":
                    return number.ToString(CultureInfo.CurrentCulture) + CodeBasedField.GetOrdinalSuffix(number);
                case "Hex":
                    return number.ToString("X", CultureInfo.InvariantCulture);
            }

            string picture = this.NumericFormatting;
            return string.IsNullOrEmpty(picture) ? number.ToString(CultureInfo.CurrentCulture) : number.ToString(picture, CultureInfo.CurrentCulture);
        }

        private void AddFormattingSwitches()
        {
            this.CodeBuilder.AddSwitch(CodeBasedField.GeneralFormattingSwitch, this.generalFormatting);
            this.CodeBuilder.AddSwitch(CodeBasedField.NumericFormattingSwitch, this.numericFormatting);
            this.CodeBuilder.AddSwitch(CodeBasedField.DateTimeFormattingSwitch, this.dateTimeFormatting);
        }

        private void CopyFormattingFromCodeExpression(FieldCodeExpression fieldCodeExpression)
        {
            CodeBasedField.SetFromSwitch(this.generalFormatting, fieldCodeExpression, CodeBasedField.GeneralFormattingSwitch);
            CodeBasedField.SetFromSwitch(this.numericFormatting, fieldCodeExpression, CodeBasedField.NumericFormattingSwitch);
            CodeBasedField.SetFromSwitch(this.dateTimeFormatting, fieldCodeExpression, CodeBasedField.DateTimeFormattingSwitch);
        }

        private void CopyFormattingFrom(CodeBasedField other)
        {
            this.generalFormatting.CopyPropertiesFrom(other.generalFormatting);
            this.numericFormatting.CopyPropertiesFrom(other.numericFormatting);
            this.dateTimeFormatting.CopyPropertiesFrom(other.dateTimeFormatting);
        }

        private static void SetFromSwitch(FieldProperty property, FieldCodeExpression fieldCodeExpression, string switchName)
        {
            IFieldArgumentNode argument = fieldCodeExpression.GetSwitchArgument(switchName);
            if (argument != null)
            {
                property.SetValue(argument);
            }
        }

        private static string GetOrdinalSuffix(int number)
        {
            int lastTwo = number % 100;
            if (lastTwo >= 11 && lastTwo <= 13)
            {
                return "th";
            }

            switch (number % 10)
            {
                case 1:
                    return "st";
                case 2:
                    return "nd";
                case 3:
                    return "rd";
                default:
                    return "th";
            }
        }
    }
}
