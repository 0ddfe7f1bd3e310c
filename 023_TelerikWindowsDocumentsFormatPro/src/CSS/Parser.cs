using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Telerik.Windows.Documents.FormatProviders.Html.CSS
{
    /// <summary>
    /// Reads CSS text: the content of a style element into rules, a style attribute into declarations.
    /// Comments and the HTML comment marks around a style sheet are skipped, and so are at-rules
    /// (@media, @import, @font-face...) with their blocks; a rule or declaration that can't be read is
    /// dropped and reading goes on after it.
    /// </summary>
    public static class Parser
    {
        public static IList<RuleSet> ParseStyleNodeValue(string styleNodeValue)
        {
            List<RuleSet> ruleSets = new List<RuleSet>();
            string text = RemoveComments(styleNodeValue ?? string.Empty).Replace("<!--", " ").Replace("-->", " ");
            int position = 0;

            while (position < text.Length)
            {
                while (position < text.Length && char.IsWhiteSpace(text[position]))
                {
                    position++;
                }

                if (position >= text.Length)
                {
                    break;
                }

                if (text[position] == '@')
                {
                    position = SkipAtRule(text, position);
                    continue;
                }

                int open = text.IndexOf('{', position);
                if (open < 0)
                {
                    break;
                }

                int close = FindBlockEnd(text, open);
                string selectorText = text.Substring(position, open - position);
                string declarationText = text.Substring(open + 1, Math.Max(0, close - open - 1));
                position = Math.Min(text.Length, close + 1);

                RuleSet ruleSet = new RuleSet();
                foreach (string selectorSource in selectorText.Split(','))
                {
                    Selector selector = ParseSelector(selectorSource);
                    if (selector != null)
                    {
                        ruleSet.Selectors.Add(selector);
                    }
                }

                foreach (Declaration declaration in ParseDeclarations(declarationText))
                {
                    ruleSet.Declarations.Add(declaration);
                }

                if (ruleSet.Selectors.Count > 0)
                {
                    ruleSets.Add(ruleSet);
                }
            }

            return ruleSets;
        }

        /// <summary>
        /// Reads "name: value; name: value !important" into declarations, in order.
        /// </summary>
        public static IList<Declaration> ParseDeclarations(string declarationsText)
        {
            List<Declaration> declarations = new List<Declaration>();
            foreach (string source in SplitOutside(RemoveComments(declarationsText ?? string.Empty), ';'))
            {
                int colon = source.IndexOf(':');
                if (colon <= 0)
                {
                    continue;
                }

                string name = source.Substring(0, colon).Trim().ToLowerInvariant();
                string value = source.Substring(colon + 1).Trim();
                bool important = false;
                int bang = value.LastIndexOf('!');
                if (bang >= 0 && string.Equals(value.Substring(bang + 1).Trim(), "important", StringComparison.OrdinalIgnoreCase))
                {
                    important = true;
                    value = value.Substring(0, bang).Trim();
                }

                if (name.Length == 0 || value.Length == 0)
                {
                    continue;
                }

                declarations.Add(new Declaration(name, ParseExpression(value), important));
            }

            return declarations;
        }

        internal static Expression ParseExpression(string value)
        {
            Expression expression = new Expression();
            string separator = " ";
            int position = 0;
            while (position < value.Length)
            {
                char c = value[position];
                if (char.IsWhiteSpace(c))
                {
                    position++;
                    continue;
                }

                if (c == ',' || c == '/')
                {
                    separator = c == ',' ? ", " : " / ";
                    position++;
                    continue;
                }

                PropertyValue term = new PropertyValue();
                if (c == '"' || c == '\'')
                {
                    int end = value.IndexOf(c, position + 1);
                    if (end < 0)
                    {
                        end = value.Length;
                    }

                    term.Type = PropertyValueType.String;
                    term.Value = value.Substring(position + 1, end - position - 1);
                    position = Math.Min(value.Length, end + 1);
                }
                else if (c == '#')
                {
                    int end = ReadWordEnd(value, position + 1);
                    term.Type = PropertyValueType.Hex;
                    term.Value = value.Substring(position, end - position);
                    position = end;
                }
                else if (char.IsDigit(c) || ((c == '.' || c == '-' || c == '+') && position + 1 < value.Length && (char.IsDigit(value[position + 1]) || value[position + 1] == '.')))
                {
                    int numberEnd = position + 1;
                    while (numberEnd < value.Length && (char.IsDigit(value[numberEnd]) || value[numberEnd] == '.'))
                    {
                        numberEnd++;
                    }

                    int end = ReadWordEnd(value, numberEnd);
                    term.Type = PropertyValueType.Number;
                    term.Value = value.Substring(position, numberEnd - position);
                    term.Unit = ParseUnit(value.Substring(numberEnd, end - numberEnd));
                    position = end;
                }
                else
                {
                    int end = ReadWordEnd(value, position);
                    if (end == position)
                    {
                        end++;
                    }

                    if (end < value.Length && value[end] == '(')
                    {
                        int close = FindClosing(value, end, '(', ')');
                        term.Type = PropertyValueType.Function;
                        term.Value = value.Substring(position, end - position).ToLowerInvariant();
                        term.Arguments = value.Substring(end + 1, Math.Max(0, close - end - 1)).Trim();
                        position = Math.Min(value.Length, close + 1);
                    }
                    else
                    {
                        term.Type = PropertyValueType.Ident;
                        term.Value = value.Substring(position, end - position);
                        position = end;
                    }
                }

                expression.Add(term, separator);
                separator = " ";
            }

            return expression;
        }

        private static Unit? ParseUnit(string unit)
        {
            switch (unit.ToLowerInvariant())
            {
                case "%":
                    return Unit.Percent;
                case "px":
                    return Unit.PX;
                case "em":
                    return Unit.EM;
                case "ex":
                    return Unit.EX;
                case "pt":
                    return Unit.PT;
                case "pc":
                    return Unit.PC;
                case "in":
                    return Unit.IN;
                case "cm":
                    return Unit.CM;
                case "mm":
                    return Unit.MM;
                default:
                    return null;
            }
        }

        private static Selector ParseSelector(string source)
        {
            string text = source.Trim();
            if (text.Length == 0)
            {
                return null;
            }

            Selector selector = new Selector();
            SelectorPart lastPart = null;
            bool childCombinator = false;
            int position = 0;
            while (position < text.Length)
            {
                char c = text[position];
                if (char.IsWhiteSpace(c))
                {
                    position++;
                    continue;
                }

                if (c == '>')
                {
                    childCombinator = true;
                    position++;
                    continue;
                }

                int end = position;
                while (end < text.Length && !char.IsWhiteSpace(text[end]) && text[end] != '>')
                {
                    end++;
                }

                SelectorPart part = ParseSelectorPart(text.Substring(position, end - position));
                if (part == null)
                {
                    // Attribute selectors, pseudo-elements and the like are not supported: the selector is dropped.
                    return null;
                }

                if (childCombinator && lastPart != null)
                {
                    lastPart.Child = part;
                }
                else
                {
                    selector.SelectorParts.Add(part);
                }

                lastPart = part;
                childCombinator = false;
                position = end;
            }

            return selector.SelectorParts.Count > 0 ? selector : null;
        }

        private static SelectorPart ParseSelectorPart(string text)
        {
            SelectorPart part = new SelectorPart();
            int position = 0;
            int nameEnd = ReadNameEnd(text, 0);
            if (nameEnd > 0)
            {
                part.ElementName = text.Substring(0, nameEnd).ToLowerInvariant();
                position = nameEnd;
            }
            else if (text.StartsWith("*", StringComparison.Ordinal))
            {
                position = 1;
            }

            while (position < text.Length)
            {
                char marker = text[position];
                int end = ReadNameEnd(text, position + 1);
                if (end == position + 1)
                {
                    return null;
                }

                string name = text.Substring(position + 1, end - position - 1);
                if (marker == '.')
                {
                    part.Classes.Add(name);
                }
                else if (marker == '#')
                {
                    part.Id = name;
                }
                else
                {
                    return null;
                }

                position = end;
            }

            return part;
        }

        private static int ReadWordEnd(string text, int position)
        {
            while (position < text.Length && (IsNameCharacter(text[position]) || text[position] == '%'))
            {
                position++;
            }

            return position;
        }

        private static int ReadNameEnd(string text, int position)
        {
            while (position < text.Length && IsNameCharacter(text[position]))
            {
                position++;
            }

            return position;
        }

        private static bool IsNameCharacter(char c)
        {
            return char.IsLetterOrDigit(c) || c == '-' || c == '_';
        }

        private static string RemoveComments(string text)
        {
            StringBuilder builder = new StringBuilder(text.Length);
            int position = 0;
            while (position < text.Length)
            {
                int start = text.IndexOf("/*", position, StringComparison.Ordinal);
                if (start < 0)
                {
                    builder.Append(text, position, text.Length - position);
                    break;
                }

                builder.Append(text, position, start - position);
                int end = text.IndexOf("*/", start + 2, StringComparison.Ordinal);
                position = end < 0 ? text.Length : end + 2;
            }

            return builder.ToString();
        }

        private static int SkipAtRule(string text, int position)
        {
            int semicolon = text.IndexOf(';', position);
            int open = text.IndexOf('{', position);
            if (open >= 0 && (semicolon < 0 || open < semicolon))
            {
                return Math.Min(text.Length, FindBlockEnd(text, open) + 1);
            }

            return semicolon < 0 ? text.Length : semicolon + 1;
        }

        private static int FindBlockEnd(string text, int open)
        {
            return FindClosing(text, open, '{', '}');
        }

        private static int FindClosing(string text, int open, char opening, char closing)
        {
            int depth = 0;
            char quote = '\0';
            for (int i = open; i < text.Length; i++)
            {
                char c = text[i];
                if (quote != '\0')
                {
                    if (c == quote)
                    {
                        quote = '\0';
                    }

                    continue;
                }

                if (c == '"' || c == '\'')
                {
                    quote = c;
                }
                else if (c == opening)
                {
                    depth++;
                }
                else if (c == closing)
                {
                    depth--;
                    if (depth == 0)
                    {
                        return i;
                    }
                }
            }

            return text.Length;
        }

        private static IEnumerable<string> SplitOutside(string text, char separator)
        {
            int start = 0;
            int depth = 0;
            char quote = '\0';
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quote != '\0')
                {
                    if (c == quote)
                    {
                        quote = '\0';
                    }
                }
                else if (c == '"' || c == '\'')
                {
                    quote = c;
                }
                else if (c == '(')
                {
                    depth++;
                }
                else if (c == ')')
                {
                    depth--;
                }
                else if (c == separator && depth <= 0)
                {
                    yield return text.Substring(start, i - start);
                    start = i + 1;
                }
            }

            if (start < text.Length)
            {
                yield return text.Substring(start);
            }
        }
    }
}
