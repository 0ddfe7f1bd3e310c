/*
 * Splits text into layout tokens and trims non-letter characters from the start or end of a word.
 * GetLayoutWordsFromText reads the text once and builds the current token one character at a time.
 * It flushes that token, with its start index and flags, at each boundary: a single-box character,
 * a CRLF pair, a '.' or ':' after right-to-left text, a formatting symbol, the start or end of a
 * number run, or a switch between known directions. The flags and the carried direction are shared
 * across iterations, and ResetFlags clears the flags after each flush.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Utils
{
    internal static class LayoutTokenizer
    {
        internal static IList<LayoutWord> GetLayoutWordsFromText(string text, bool? isPreviousRtl, bool stripNumbers = true)
        {
            // The divisor only sets an initial capacity guess, and the list grows past it as
            // needed.
            List<LayoutWord> layoutWords = new List<LayoutWord>(text.Length / 7);
            string currentWord = string.Empty;
            bool containsDigits = false;
            bool isDecimal = false;
            bool containsLetters = false;
            // Starts true and is cleared by the first appended character that is not upper case,
            // so digits and punctuation clear it too.
            bool onlyUpperLetters = true;
            int i = 0;

            for (i = 0; i < text.Length; i++)
            {
                char c = text[i];
                string currentCharacter = c.ToString();

                bool? isCurrentLetterRtl;
                // Only letters decide direction. When the caller passed no direction, the first
                // letter seen sets it, and later letters are compared against it.
                if (char.IsLetter(text[i]))
                {
                    containsLetters = true;
                    isCurrentLetterRtl = StringUtils.IsRightToLeft(currentCharacter);

                    if (!isPreviousRtl.HasValue)
                    {
                        isPreviousRtl = isCurrentLetterRtl;
                    }
                }
                else
                {
                    // Non-letters take on the direction carried so far, so they never cause a
                    // direction split on their own.
                    isCurrentLetterRtl = isPreviousRtl;
                }

                // Each character whose code falls in one of IsSingleBoxSymbol's ranges becomes its
                // own token, flagged IsSingleSymbol. The pending word is flushed first with start
                // index i minus its length.
                if (IsSingleBoxSymbol(c))
                {
                    if (!string.IsNullOrEmpty(currentWord))
                    {
                        layoutWords.Add(new LayoutTokenizer.LayoutWord(currentWord, i - currentWord.Length, containsDigits, containsLetters, onlyUpperLetters, isDecimal, isPreviousRtl.HasValue ? isPreviousRtl.Value : false));
                        currentWord = string.Empty;
                    }

                    ResetFlags(ref containsDigits, ref containsLetters, ref isDecimal, ref onlyUpperLetters);

                    layoutWords.Add(new LayoutTokenizer.LayoutWord(currentCharacter, i, containsDigits, containsLetters, onlyUpperLetters, isDecimal, isCurrentLetterRtl.HasValue ? isCurrentLetterRtl.Value : false, true));
                }
                else if (text[i] == LayoutSpecialSymbols.NewLine[0]
                    && i + 1 < text.Length && text[i + 1] == LayoutSpecialSymbols.NewLine[1])
                {
                    if (!string.IsNullOrEmpty(currentWord))
                    {
                        layoutWords.Add(new LayoutTokenizer.LayoutWord(currentWord, i - currentWord.Length, containsDigits, containsLetters, onlyUpperLetters, isDecimal, isPreviousRtl.HasValue ? isPreviousRtl.Value : false));
                        currentWord = string.Empty;
                    }

                    ResetFlags(ref containsDigits, ref containsLetters, ref isDecimal, ref onlyUpperLetters);

                    // currentWord was emptied just above, so the index passed here equals i.
                    layoutWords.Add(new LayoutTokenizer.LayoutWord(LayoutSpecialSymbols.NewLine, i - currentWord.Length, containsDigits, containsLetters, onlyUpperLetters, isDecimal, false));

                    // Together with the loop increment, this skips the LF so the pair is consumed
                    // as one token.
                    i++;
                }
                else if (IsContinueFlowChar(text[i]) && isPreviousRtl.HasValue && isPreviousRtl.Value)
                {
                    if (!string.IsNullOrEmpty(currentWord))
                    {
                        layoutWords.Add(new LayoutTokenizer.LayoutWord(currentWord, i - currentWord.Length, containsDigits, containsLetters, onlyUpperLetters, isDecimal, isPreviousRtl.HasValue ? isPreviousRtl.Value : false));
                        currentWord = string.Empty;
                    }

                    ResetFlags(ref containsDigits, ref containsLetters, ref isDecimal, ref onlyUpperLetters);

                    if (i + 1 < text.Length && Char.IsDigit(text[i + 1]))
                    {
                        isDecimal = true;
                    }

                    layoutWords.Add(new LayoutTokenizer.LayoutWord(currentCharacter, i - currentWord.Length, containsDigits, containsLetters, onlyUpperLetters, isDecimal, isPreviousRtl.HasValue ? isPreviousRtl.Value : false));
                }
                else if (FormattingSymbolsDetector.IsSingleCharacterFormattingSymbol(currentCharacter))
                {
                    if (!string.IsNullOrEmpty(currentWord))
                    {
                        layoutWords.Add(new LayoutTokenizer.LayoutWord(currentWord, i - currentWord.Length, containsDigits, containsLetters, onlyUpperLetters, isDecimal, isPreviousRtl.HasValue ? isPreviousRtl.Value : false));
                        currentWord = string.Empty;
                    }

                    ResetFlags(ref containsDigits, ref containsLetters, ref isDecimal, ref onlyUpperLetters);

                    layoutWords.Add(new LayoutTokenizer.LayoutWord(currentCharacter, i - currentWord.Length, containsDigits, containsLetters, onlyUpperLetters, isDecimal, isPreviousRtl.HasValue ? isPreviousRtl.Value : false));

                }
                else
                {
                    // With stripNumbers, digits, '.' and ':' collect into one number run, flushing
                    // any word before it. For example, "ab12.5c" with direction false gives "ab"
                    // at 0, "12.5" at 2 and "c" at 6, provided none of these characters is a
                    // formatting symbol.
                    if (stripNumbers && (char.IsDigit(text[i]) || IsContinueFlowChar(text[i])))
                    {
                        if (!isDecimal)
                        {
                            if (!string.IsNullOrEmpty(currentWord))
                            {
                                layoutWords.Add(new LayoutTokenizer.LayoutWord(currentWord, i - currentWord.Length, containsDigits, containsLetters, onlyUpperLetters, isDecimal, isPreviousRtl.HasValue ? isPreviousRtl.Value : false));
                                currentWord = string.Empty;
                            }

                            ResetFlags(ref containsDigits, ref containsLetters, ref isDecimal, ref onlyUpperLetters);
                        }

                        isDecimal = true;
                        currentWord += text[i];
                        // Skips the digit and upper-case bookkeeping below, so a number run is
                        // identified by IsDecimal.
                        continue;
                    }

                    // Splits when both directions are known and differ, or when the next character
                    // ends a number run. The carried direction then moves to the current
                    // character's direction.
                    if ((isCurrentLetterRtl.HasValue && isPreviousRtl.HasValue && (isCurrentLetterRtl.Value != isPreviousRtl.Value || isCurrentLetterRtl.HasValue != isPreviousRtl.HasValue)) || isDecimal)
                    {
                        if (!string.IsNullOrEmpty(currentWord))
                        {
                            layoutWords.Add(new LayoutTokenizer.LayoutWord(currentWord, i - currentWord.Length, containsDigits, containsLetters, onlyUpperLetters, isDecimal, isPreviousRtl.HasValue ? isPreviousRtl.Value : false));
                            currentWord = string.Empty;
                        }

                        ResetFlags(ref containsDigits, ref containsLetters, ref isDecimal, ref onlyUpperLetters);

                        isPreviousRtl = isCurrentLetterRtl;
                    }

                    if (char.IsDigit(c))
                    {
                        containsDigits = true;
                    }

                    onlyUpperLetters = onlyUpperLetters && char.IsUpper(c);
                    currentWord += text[i];
                }
            }

            // Flushes the last token. Here i equals text.Length, so its start index is text.Length
            // minus the token length.
            if (!string.IsNullOrEmpty(currentWord))
            {
                layoutWords.Add(new LayoutTokenizer.LayoutWord(currentWord, i - currentWord.Length, containsDigits, containsLetters, onlyUpperLetters, isDecimal, isPreviousRtl.HasValue ? isPreviousRtl.Value : false));
            }

            return layoutWords;
        }

        /// <summary>
        /// Returns the flags to their starting state before the next token. onlyUpperLetters starts
        /// true and only becomes false once a character is seen.
        /// </summary>
        private static void ResetFlags(ref bool containsDigits, ref bool containsLetters, ref bool isDecimal, ref bool onlyUpperLetters)
        {
            containsDigits = false;
            containsLetters = false;
            isDecimal = false;
            onlyUpperLetters = true;
        }

        private static bool IsContinueFlowChar(char character)
        {
            return character == '.' || character == ':';
        }

        /// <summary>
        /// Character-by-character range test: a char inside any of the six inclusive ranges returns
        /// true, and anything else returns false.
        /// </summary>
        private static bool IsSingleBoxSymbol(char currentLetter)
        {
            if ((currentLetter >= 0x2E80 && currentLetter <= 0x312F) ||
               (currentLetter >= 0x3190 && currentLetter <= 0x4DBF) ||
               (currentLetter >= 0x4E00 && currentLetter <= 0xA4CF) ||
               (currentLetter >= 0xF900 && currentLetter <= 0xFAFF) ||
               (currentLetter >= 0xFE30 && currentLetter <= 0xFE6F) ||
               (currentLetter >= 0xFF00 && currentLetter <= 0xFFEF))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the characters before the first letter (or the first digit when ignoreDigits is
        /// false) and returns how many were removed. For example, "--ab" becomes "ab" and returns
        /// 2, while "..." becomes empty and returns 3.
        /// </summary>
        internal static int TrimWordStart(ref string word, bool ignoreDigits)
        {
            int i = 0;

            for (; i < word.Length; i++)
            {
                if (char.IsLetter(word[i]))
                {
                    break;
                }

                if (!ignoreDigits && char.IsDigit(word[i]))
                {
                    break;
                }
            }

            // Nothing precedes the first kept character, so the word is left unchanged.
            if (i == 0)
            {
                return i;
            }

            if (i < word.Length)
            {
                word = word.Substring(i);
            }
            else
            {
                word = string.Empty;
            }

            return i;
        }

        /// <summary>
        /// Scans from the end for the last letter (or digit when ignoreDigits is false) and returns
        /// the text up to it. For example, "ab!!" returns "ab". Null input gives null, and input
        /// with no such character gives an empty string.
        /// </summary>
        internal static string TrimWordEnd(string word, bool ignoreDigits)
        {
            if (word == null)
            {
                return null;
            }

            if (word == string.Empty)
            {
                return string.Empty;
            }

            int i = word.Length - 1;

            for (; i >= 0; i--)
            {
                if (char.IsLetter(word[i]))
                {
                    break;
                }

                if (!ignoreDigits && char.IsDigit(word[i]))
                {
                    break;
                }
            }

            if (i < 0)
            {
                return string.Empty;
            }

            word = word.Substring(0, i + 1);
            word.ToLower();

            return word;
        }

        /// <summary>
        /// One token from GetLayoutWordsFromText. IndexInText is the token's start offset in the
        /// source text, and the flags describe what was seen since the previous boundary.
        /// </summary>
        internal struct LayoutWord
        {
            public string Word;
            public int IndexInText;
            public bool ContainsDigits;
            public bool OnlyUpperLetters;
            public bool IsRtl;
            public bool IsDecimal;
            public bool IsSingleSymbol;
            public bool ContainsLetters;

            /// <summary>
            /// Same as the full constructor, with IsSingleSymbol false.
            /// </summary>
            public LayoutWord(string word, int indexInText, bool containsDigits, bool containsLetters, bool onlyUpperLetters, bool isDecimal, bool isRtl)
                : this(word, indexInText, containsDigits, containsLetters, onlyUpperLetters, isDecimal, isRtl, false)
            {
            }

            public LayoutWord(string word, int indexInText, bool containsDigits, bool containsLetters, bool onlyUpperLetters, bool isDecimal, bool isRtl, bool isSingleSymbol)
            {
                this.Word = word;
                this.IndexInText = indexInText;
                this.ContainsDigits = containsDigits;
                this.ContainsLetters = containsLetters;
                this.OnlyUpperLetters = onlyUpperLetters;
                this.IsRtl = isRtl;
                this.IsDecimal = isDecimal;
                this.IsSingleSymbol = isSingleSymbol;
            }
        }
    }
}
