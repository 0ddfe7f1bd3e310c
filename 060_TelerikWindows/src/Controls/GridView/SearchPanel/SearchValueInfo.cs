/*
 * Holds one search term: its index among the parsed terms, its text without a leading +, - or :,
 * and an optional token type taken from that sign. The text lives in a StringBuilder so Update can
 * grow or shrink it one character at a time. Token characters set or clear the token instead of
 * changing the text. FilterOperatorType and IsComposite are derived from the token.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.GridView.SearchPanel
{
    internal class SearchValueInfo
    {
        /// <summary>
        /// Holds the text built up by insertions and removals; the constructors taking a string or
        /// a symbol fill it with the initial filter value.
        /// </summary>
        private readonly StringBuilder stringBuilder = new StringBuilder();
        private string filterValue;
        private int index;
        /// <summary>
        /// Null means no token is set; the TokenType getter then derives one from the first
        /// character of FilterValue.
        /// </summary>
        private TokenType? tokenType;

        public SearchValueInfo(int index)
        {
            this.index = index;
        }

        public SearchValueInfo(int index, char symbol)
        {
            this.index = index;
            // The builder holds this symbol, so a later inserted character is appended after it.
            filterValue = stringBuilder.Append(symbol).ToString();
        }

        public SearchValueInfo(int index, string value)
        {
            this.index = index;
            this.InitializeFilterValueAndTokenType(value);
        }

        private void InitializeFilterValueAndTokenType(string value)
        {
            var initialChar = value.FirstOrDefault();
            // A leading +, - or : becomes the token and is dropped from the text: "-red" gives
            // Minus with FilterValue "red". A leading quote is not a token character here, so it
            // stays in the text. An empty string gives an empty FilterValue.
            if (IsTokenType(initialChar))
            {
                SetToken(initialChar);
                filterValue = stringBuilder.Append(value).Remove(0, 1).ToString();
            }
            else
            {
                filterValue = stringBuilder.Append(value).ToString();
            }
        }

        public int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                if (this.index != value)
                {
                    this.index = value;
                }
            }
        }

        public string FilterValue
        {
            get
            {
                return this.filterValue;
            }
            set
            {
                if (this.filterValue != value)
                {
                    this.filterValue = value;
                }
            }
        }
        public FilterOpeatorType FilterOperatorType
        {
            get
            {
                // Only Minus makes the term negative; Plus, Colon, Quote and no token all count as
                // Positive.
                if (this.TokenType == Telerik.Windows.Controls.GridView.SearchPanel.TokenType.Minus)
                {
                    return FilterOpeatorType.Negative;
                }
                else
                {
                    return FilterOpeatorType.Positive;
                }
            }
        }
        public bool IsComposite
        {
            get
            {
                // True for no token, Plus or Colon; false for Minus or Quote.
                return TokenType != Telerik.Windows.Controls.GridView.SearchPanel.TokenType.Minus && TokenType != Telerik.Windows.Controls.GridView.SearchPanel.TokenType.Quote;
            }
        }

        public TokenType? TokenType
        {
            get
            {
                // Null doubles as "not yet derived", so after ClearToken the next read derives the
                // token again from the text's first character. A text starting with a quote
                // therefore reports Quote again.
                if (!tokenType.HasValue)
                {
                    tokenType = TryInitializeToken();
                }
                return tokenType;
            }
            set
            {
                if (tokenType != value)
                {
                    tokenType = value;
                }
            }
        }

        private TokenType? TryInitializeToken()
        {
            if (!String.IsNullOrEmpty(FilterValue))
            {
                var firstChar = FilterValue.FirstOrDefault();
                switch (firstChar)
                {
                    case '-':
                        return Telerik.Windows.Controls.GridView.SearchPanel.TokenType.Minus;
                    case '+':
                        return Telerik.Windows.Controls.GridView.SearchPanel.TokenType.Plus;
                    case '"':
                        return Telerik.Windows.Controls.GridView.SearchPanel.TokenType.Quote;
                    case ':':
                        return Telerik.Windows.Controls.GridView.SearchPanel.TokenType.Colon;
                    // Any other first character, such as a letter, means no token.
                    default:
                        return null;
                }
            }
            return null;
        }

        internal void Update(char newChar, bool isInsertOperation)
        {
            if (isInsertOperation)
            {
                InsertUpdate(newChar);
            }
            else
            {
                RemoveUpdate(newChar);
            }
        }

        internal void InsertUpdate(char newChar)
        {
            // Token characters never enter the text. Inserting '+' into "ab" leaves "ab" and sets
            // Plus; inserting 'c' makes "abc".
            if (IsTokenType(newChar))
            {
                SetToken(newChar);
            }
            else
            {
                InsertChange(newChar);
            }
        }

        private static bool IsTokenType(char newChar)
        {
            return TokenTypeHelper.IsCharToken(newChar);
        }

        private void SetToken(char newChar)
        {
            // Only these four characters change the token; any other character leaves it as it is.
            switch (newChar)
            {
                case '-':
                    this.TokenType = Telerik.Windows.Controls.GridView.SearchPanel.TokenType.Minus;
                    break;
                case '+':
                    this.TokenType = Telerik.Windows.Controls.GridView.SearchPanel.TokenType.Plus;
                    break;
                case '"':
                    this.TokenType = Telerik.Windows.Controls.GridView.SearchPanel.TokenType.Quote;
                    break;
                case ':':
                    this.TokenType = Telerik.Windows.Controls.GridView.SearchPanel.TokenType.Colon;
                    break;
            }
        }

        private void InsertChange(char newChar)
        {
            this.FilterValue = stringBuilder.Append(newChar).ToString();
        }

        internal void RemoveUpdate(char newChar)
        {
            // The character is only checked for being a token character and is not compared with
            // the text: removing 'x' from "abc" still drops the final 'c'.
            if (IsTokenType(newChar))
            {
                ClearToken();
            }
            else
            {
                RemoveChange();
            }
        }

        private void ClearToken()
        {
            this.TokenType = null;
        }

        private void RemoveChange()
        {
            // The cached text's length locates the builder's last character, which holds while
            // both contain the same string. An empty text is left unchanged.
            var length = filterValue.Count();
            if (length > 0)
            {
                this.FilterValue = stringBuilder.Remove(length - 1, 1).ToString();
            }
        }
    }
}
