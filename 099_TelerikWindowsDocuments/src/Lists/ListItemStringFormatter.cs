/*
 * Builds the marker text shown before a list paragraph, such as "1.2." or a bullet, from its
 * level's LevelText template. The paragraph's list and level style are looked up through the root
 * document's ListManager, and the item's index on every level is fetched. For numbered levels the
 * template is escaped so stray braces survive String.Format, optionally trimmed to its
 * placeholders, and mirrored for right-to-left paragraphs, then filled with one formatted index
 * per level. Bullet levels skip numbering and return their own text. GetBulletString formats a
 * single number without any paragraph.
 */
using System;
using System.Linq;
using T=Telerik.Windows.Documents.Model;
using System.Text;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Lists
{
    public class ListItemStringFormatter
    {
        /// <summary>
        /// Compared with the level font's family source; the plain bullet symbol is returned only
        /// when this matches, the platform is macOS and the save flag is set.
        /// </summary>
        private const string BulletSymbolsFontName = "Symbol";
        private const string BulletSymbol = "•";

        /// <summary>
        /// Nine empty strings, so placeholders {0} through {8} in a bullet level's text format to
        /// nothing.
        /// </summary>
        private static readonly object[] EmptyStringValues = Enumerable.Repeat(String.Empty, 9).ToArray();

        public static string GetListItemString(T.Paragraph paragraph, bool getNumberOnly)
        {
            // Passes false for the macOS flag, so this path always returns the level's own bullet
            // text.
            return GetListItemStringInternal(paragraph, getNumberOnly, false);
        }

        private static string GetListItemStringInternal(T.Paragraph paragraph, bool getNumberOnly, bool macOSXSaveBulletSymbols)
        {
            if (!paragraph.IsInList)
            {
                // Paragraphs outside a list get null rather than an empty string.
                return null;
            }

            T.RadDocument rootDocument = paragraph.GetRootDocument();
            DocumentList documentList = rootDocument.ListManager.GetDocumentListById(paragraph.ListId);
            T.ListLevelStyle levelStyle = documentList.ActualStyle.Levels[paragraph.ListLevel];
            T.ListStyle listStyle = documentList.ActualStyle;
            // One index per list level, used below as the String.Format arguments; placeholder {n}
            // takes the index of level n.
            int[] itemIndex = documentList.GetListItemIndexOnAllLevels(paragraph);

            if (levelStyle.NumberingFormat == ListNumberingFormat.Bullet)
            {
                if (macOSXSaveBulletSymbols
                    && Environment.OSVersion.Platform == PlatformID.MacOSX
                    && levelStyle.FontFamily.Source == BulletSymbolsFontName)
                {
                    return BulletSymbol;
                }

                string result = levelStyle.LevelText;
                // Formatting only when a brace is present leaves plain bullet text, such as a
                // single glyph, untouched.
                if (result.Contains("{"))
                {
                    result = String.Format(result, EmptyStringValues);
                }
                return result;
            }

            // Escaping comes before trimming and formatting so that braces which are not
            // placeholders are doubled and printed literally.
            string levelText = EscapeLevelText(levelStyle.LevelText);
            int start, end;
            if (getNumberOnly)
            {
                // Example: "{0}.{1}." trims to "{0}.{1}", so with indices [2,3] the result is
                // "2.3" without the trailing dot.
                GetNumberOnlyStartEnd(levelText, out start, out end);
                levelText = levelText.Substring(start, end - start + 1);
            }

            if (paragraph.FlowDirection == FlowDirection.RightToLeft)
            {
                char[] levelTextCharArray = levelText.ToCharArray();
                for (int i = 0; i < levelTextCharArray.Length; i++)
                {
                    levelTextCharArray[i] = GetMirrorCharacter(levelTextCharArray[i]);
                }
                levelText = new string(levelTextCharArray);

                // After mirroring, a trailing punctuation character moves to the front: "{0}."
                // becomes ".{0}" and, for index 1, formats as ".1".
                char last = levelText.Last();
                if(!char.IsLetterOrDigit(last) && last != '{' && last != '}')
                {
                    levelText = last + levelText.Substring(0, levelText.Length - 1);                    
                }
            }
            object[] levelTextInserts = TransformToText(itemIndex, listStyle);
            return String.Format(levelText, levelTextInserts);
        }

        /// <summary>
        /// Finds the start of the first placeholder and the closing brace of the last one, where a
        /// placeholder is '{', then only number characters, then '}'. Any other character resets
        /// the open candidate, and a later '{' replaces it. The text is expected to hold at least
        /// one placeholder, since both nullable results are cast to int.
        /// </summary>
        private static void GetNumberOnlyStartEnd(string text, out int start, out int end)
        {
            int? startIndex = null;
            int? endIndex = null;
            var currentPlaceholderStart = new KeyValuePair<int, char>();
            bool currentlyIterating = false;

            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '{')
                {
                    currentPlaceholderStart = new KeyValuePair<int, char>(i, '{');
                    currentlyIterating = true;
                }
                else if (text[i] == '}' && currentlyIterating)
                {
                    if (!startIndex.HasValue)
                    {
                        startIndex = currentPlaceholderStart.Key;
                    }
                    endIndex = i;
                    currentlyIterating = false;
                }
                else if (currentlyIterating && !Char.IsNumber(text[i]))
                {
                    currentlyIterating = false;
                }
            }

            start = (int)startIndex;
            end = (int)endIndex;
        }

        /// <summary>
        /// Doubles every brace that is not part of a placeholder whose number parses to 0 through
        /// 9, so String.Format prints it literally; matched '{' entries are popped, while unmatched
        /// '{' and stray '}' stay on the stack.
        /// </summary>
        private static string EscapeLevelText(string levelText)
        {
            // Handle cases like this: "Level {1}. text1. {1}. text1. {1}. text1."
            var bracketStack = new Stack<KeyValuePair<int, char>>();
            bool currentlyIterating = false;
            string currentNumber = string.Empty;
            int tmpInt;

            for (int i = 0; i < levelText.Length; i++)
            {
                if (levelText[i] == '{')
                {
                    bracketStack.Push(new KeyValuePair<int, char>(i, '{'));
                    currentlyIterating = true;
                }
                else if (levelText[i] == '}' && currentlyIterating
                    && int.TryParse(currentNumber, out tmpInt) && tmpInt >= 0 && tmpInt <= 9)
                {
                    bracketStack.Pop();
                    currentlyIterating = false;
                    currentNumber = string.Empty;
                }
                else if (levelText[i] == '}')
                {
                    // A closing bracket that does not close a placeholder is escaped
                    bracketStack.Push(new KeyValuePair<int, char>(i, '}'));
                }
                else if (currentlyIterating)
                {
                    currentNumber += levelText[i];
                }
            }

            StringBuilder escapedLevelText = new StringBuilder(levelText);

            // Escape all brackets on the stack since they have not been closed properly
            while (bracketStack.Count > 0)
            {
                KeyValuePair<int, char> current = bracketStack.Pop();

                // Entries pop in descending position order, so inserting a duplicate at a later
                // index never shifts the positions still waiting below it. Example: "a}b" becomes
                // "a}}b", which formats back to "a}b".
                escapedLevelText.Insert(current.Key, current.Value);
            }

            return escapedLevelText.ToString();
        }

        /// <summary>
        /// Converts each level's index into the value its level style asks for: the integer itself
        /// for Decimal, letter or Roman strings (upper-cased for the Upper formats), or the level
        /// text for Bullet; any other format throws NotSupportedException. The result has one entry
        /// per index, matching the placeholder numbering.
        /// </summary>
        private static object[] TransformToText(int[] listItemIndices, T.ListStyle listStyle)
        {
            object[] levelTextInserts = new object[listItemIndices.Length];
            for (int i = 0; i < listItemIndices.Length; i++)
            {
                T.ListLevelStyle levelStyle = listStyle.Levels[i];
                switch (levelStyle.NumberingFormat)
                {
                    case ListNumberingFormat.Bullet:
                        levelTextInserts[i] = levelStyle.LevelText;
                        break;
                    case ListNumberingFormat.Decimal:
                        levelTextInserts[i] = listItemIndices[i];
                        break;
                    case ListNumberingFormat.UpperLetter:
                        // Converts all indices but keeps only the one at position i.
                        levelTextInserts[i] = listItemIndices.Select(j => TelerikUtils.IntegerToLetterString(j).ToUpper()).ToArray()[i];
                        break;
                    case ListNumberingFormat.LowerLetter:
                        levelTextInserts[i] = listItemIndices.Select(j => TelerikUtils.IntegerToLetterString(j)).ToArray()[i];
                        break;
                    case ListNumberingFormat.UpperRoman:
                        levelTextInserts[i] = listItemIndices.Select(j => MathUtilities.IntegerToRomanString(j).ToUpper()).ToArray()[i];
                        break;
                    case ListNumberingFormat.LowerRoman:
                        levelTextInserts[i] = listItemIndices.Select(j => MathUtilities.IntegerToRomanString(j)).ToArray()[i];
                        break;
                    default:
                        throw new NotSupportedException("Unsupported numbering format!");
                }
            }
            return levelTextInserts;
        }

        /// <summary>
        /// Applied per character to right-to-left level text: parentheses swap, a slash becomes a
        /// backslash and a comma becomes the character shown; everything else is returned as is.
        /// </summary>
        private static char GetMirrorCharacter(char c)
        {
            switch (c)
            {
                case '(':
                    return ')';
                case ')':
                    return '(';
                case '/':
                    return '\\';
                case ',':
                    return 'و';
                default:
                    return c;
            }
        }

        /// <summary>
        /// Formats one number for one numbering format; unlike TransformToText, unknown formats
        /// fall back to the decimal string instead of throwing, and Bullet ignores the number.
        /// </summary>
        internal static string GetBulletString(ListNumberingFormat listNumberingFormat, int num)
        {
            switch (listNumberingFormat)
            {
                case ListNumberingFormat.Bullet:
                    return BulletSymbol;
                case ListNumberingFormat.Decimal:
                    return num.ToString();
                case ListNumberingFormat.UpperLetter:
                    return TelerikUtils.IntegerToLetterString(num).ToUpper();
                case ListNumberingFormat.LowerLetter:
                    return TelerikUtils.IntegerToLetterString(num);
                case ListNumberingFormat.UpperRoman:
                    return MathUtilities.IntegerToRomanString(num).ToUpper();
                case ListNumberingFormat.LowerRoman:
                    return MathUtilities.IntegerToRomanString(num);
                default:
                    return num.ToString();
            }
        }
    }
}
