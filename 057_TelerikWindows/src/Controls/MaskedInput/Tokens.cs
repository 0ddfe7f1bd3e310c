namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A fixed character run of a masked input (decimal or group separator, sign, currency
    /// symbol, bracket) that typing skips over.
    /// </summary>
    public class Separator
    {
        /// <param name="token">The characters of the separator.</param>
        /// <param name="isGroupSeparator">Whether the separator repeats between digit groups.</param>
        /// <param name="isSingle">Whether the separator appears once in the text.</param>
        public Separator(string token, bool isGroupSeparator, bool isSingle = false)
        {
            this.Token = token ?? string.Empty;
            this.IsGroupSeparator = isGroupSeparator;
            this.IsSingle = isSingle;
        }

        public string Token { get; private set; }

        public bool IsGroupSeparator { get; private set; }

        public bool IsSingle { get; private set; }

        public int Length
        {
            get { return this.Token.Length; }
        }
    }
}

namespace Telerik.Windows.Controls.MaskedInput.Tokens
{
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.Windows.Controls.MaskedInput.Tokens.Numeric;

    /// <summary>
    /// The kinds of mask token rules.
    /// </summary>
    public enum TokenTypes
    {
        AlphaNumeric
    }

    /// <summary>
    /// What one mask character accepts.
    /// </summary>
    public interface ITokenValidationRule
    {
        /// <summary>The mask character.</summary>
        char Token { get; }

        TokenTypes Type { get; }

        /// <summary>The characters the token accepts, in spin order.</summary>
        string ValidChars { get; }

        /// <summary>Whether the slot must be filled (an optional slot may keep its placeholder).</summary>
        bool IsRequired { get; }

        bool IsValid(char character);
    }

    /// <summary>
    /// The mask tokens: '#' an optional digit, 'd' a required digit without decimals, 'p' a digit of
    /// a percentage, 'c' a digit of a currency amount, 'a' a letter or digit, 'l' a letter.
    /// </summary>
    public static class TokenLocator
    {
        private const string Digits = "0123456789";
        private const string Letters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

        private static readonly List<ITokenValidationRule> Rules = new List<ITokenValidationRule>
        {
            new NumericTokenValidationRule('#', false, true),
            new NumericTokenValidationRule('d', true, false),
            new NumericTokenValidationRule('p', false, true),
            new NumericTokenValidationRule('c', false, true),
            new TokenValidationRule('a', Digits + Letters, true),
            new TokenValidationRule('l', Letters, true),
        };

        /// <summary>The numeric token characters.</summary>
        internal static string NumericTokens
        {
            get { return new string(Rules.OfType<INumericTokenValidationRule>().Select(r => r.Token).ToArray()); }
        }

        /// <summary>The rule of the token, or null if the character is no token of that type.</summary>
        public static ITokenValidationRule GetTokenRule(char token, TokenTypes type)
        {
            return Rules.FirstOrDefault(r => r.Token == token && r.Type == type);
        }

        public static char GetFirstAllowedCharForTokenRule(char token, TokenTypes type)
        {
            return GetTokenRule(token, type).ValidChars.First();
        }

        public static char GetLastAllowedCharForTokenRule(char token, TokenTypes type)
        {
            return GetTokenRule(token, type).ValidChars.Last();
        }

        private class TokenValidationRule : ITokenValidationRule
        {
            public TokenValidationRule(char token, string validChars, bool isRequired)
            {
                this.Token = token;
                this.ValidChars = validChars;
                this.IsRequired = isRequired;
            }

            public char Token { get; private set; }

            public TokenTypes Type
            {
                get { return TokenTypes.AlphaNumeric; }
            }

            public string ValidChars { get; private set; }

            public bool IsRequired { get; private set; }

            public bool IsValid(char character)
            {
                return this.ValidChars.IndexOf(character) != -1;
            }
        }

        private class NumericTokenValidationRule : TokenValidationRule, INumericTokenValidationRule
        {
            public NumericTokenValidationRule(char token, bool isRequired, bool allowsPrecision)
                : base(token, Digits, isRequired)
            {
                this.AllowsPrecision = allowsPrecision;
            }

            public bool AllowsPrecision { get; private set; }
        }
    }
}

namespace Telerik.Windows.Controls.MaskedInput.Tokens.Numeric
{
    /// <summary>
    /// A digit token of the numeric masks.
    /// </summary>
    public interface INumericTokenValidationRule : ITokenValidationRule
    {
        /// <summary>Whether a mask of this token may give decimal digits ("#5.2").</summary>
        bool AllowsPrecision { get; }
    }
}
