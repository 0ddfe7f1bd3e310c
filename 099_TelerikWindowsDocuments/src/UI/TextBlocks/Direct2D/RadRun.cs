/*
 * Holds one run of text with its font, colour, flow direction and culture, and records in a bit
 * set which of these were assigned through their setters. The constructor fills in default values
 * but sets no flags. Each IsDifferent method reports a difference only for a property that was
 * explicitly set, so a property left at its default never counts as different. ClearPropertyFlags
 * resets that record and keeps the stored values. Helpers test whether the text is numeric and
 * whether it starts or ends with a character from a fixed punctuation set.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Documents.UI.TextBlocks.Direct2D
{
    /// <summary>
    /// Represents a run of text with consistent properties.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Text = {Text}")]
    class RadRun : IRadRun
    {
        /// <summary>
        /// Each member is a separate bit, so flags combine. All (127) is the OR of the seven
        /// property bits, 1+2+4+8+16+32+64.
        /// </summary>
        [Flags]
        enum PropertySetFlags
        {   
            None = 0,
            FontSizeIsSet = 1,
            FontFamilyIsSet = 2,
            FontWeightIsSet = 4,
            FontStyleIsSet = 8,
            FlowDirectionIsSet = 16,
            ForegroundColorIsSet = 32,
            CultureIsSet = 64,
            All = 127
        }

        /// <summary>
        /// Only membership is tested, so the order of these characters does not matter.
        /// </summary>
        private static readonly char[] weakBidiCharacters = new char[] { '?', '!', '.', ':', ',', '+', '-', '%', '^', '@', '#', '*', '&', ')', '(', '$', '\\' };

        string text;
        double fontSize;
        FontFamily fontFamily;
        FontWeight fontWeight;
        FontStyle fontStyle;
        FlowDirection flowDirection;
        Color foregroundColor;
        CultureInfo culture;

        /// <summary>
        /// Starts as None, so until a setter runs every IsDifferent method returns false.
        /// </summary>
        PropertySetFlags localValuesSetFlags;

        /// <summary>
        /// Gets or sets the text to display from this run.
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                // Null is stored as an empty string, so IsDecimal's LINQ calls and the start and
                // end checks never see null.
                string val = value ?? string.Empty;
                if (this.text != val)
                {
                    this.text = val;                    
                }
            }
        }
        public FlowDirection FlowDirection
        {
            get
            {
                return this.flowDirection;
            }
            set
            {
                if (this.flowDirection != value)
                {
                    this.flowDirection = value;                    
                }
                // The flag is set even when the value is unchanged, so assigning the default still
                // marks the property. For example, setting FontSize to 16 makes
                // FontSizeIsDifferent(12) return true.
                this.WriteFlag(PropertySetFlags.FlowDirectionIsSet, true);
            }
        }

        public double FontSize
        {
            get
            {
                return this.fontSize;
            }
            set
            {
                if (this.fontSize != value)
                {
                    this.fontSize = value;                   
                }
                this.WriteFlag(PropertySetFlags.FontSizeIsSet, true);
            }
        }

        public FontFamily FontFamily
        {
            get
            {
                return this.fontFamily;
            }
            set
            {
                if (this.fontFamily != value)
                {
                    this.fontFamily = value;                   
                }
                this.WriteFlag(PropertySetFlags.FontFamilyIsSet, true);
            }
        }

        public FontWeight FontWeight
        {
            get
            {
                return this.fontWeight;
            }
            set
            {
                if (this.fontWeight != value)
                {
                    this.fontWeight = value;                    
                }
                this.WriteFlag(PropertySetFlags.FontWeightIsSet, true);
            }
        }

        public FontStyle FontStyle
        {
            get
            {
                return this.fontStyle;
            }
            set
            {
                if (this.fontStyle != value)
                {
                    this.fontStyle = value;                    
                }
                this.WriteFlag(PropertySetFlags.FontStyleIsSet, true);
            }
        }

        public Color ForegroundColor
        {
            get
            {
                return this.foregroundColor;
            }
            set
            {
                if (this.foregroundColor != value)
                {
                    this.foregroundColor = value;                    
                }
                this.WriteFlag(PropertySetFlags.ForegroundColorIsSet, true);
            }
        }

        public CultureInfo Culture
        {
            get
            {
                return this.culture;
            }
            set
            {
                if (this.culture != value)
                {
                    this.culture = value;                   
                }
                this.WriteFlag(PropertySetFlags.CultureIsSet, true);
            }
        }

        public RadRun()
        {
            this.text = string.Empty;
            // These defaults are not flagged, so the compare methods ignore them until the
            // matching setter is called.
            this.fontSize = 16.0;
            this.fontFamily = new FontFamily("Verdana");
            this.fontWeight = FontWeights.Normal;
            this.fontStyle = FontStyles.Normal;
            this.foregroundColor = Colors.Black;
            // The culture is captured from the constructing thread's UI culture, not read again
            // later.
            this.culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
        }

        /// <summary>
        /// A true argument ORs the bit in. A false argument clears only that bit with AND-NOT and
        /// leaves the others intact.
        /// </summary>
        void WriteFlag(PropertySetFlags reqFlag, bool set)
        {
            if (set)
            {
                this.localValuesSetFlags |= reqFlag;
            }
            else
            {
                this.localValuesSetFlags &= ~reqFlag;
            }
        }

        bool ReadFlag(PropertySetFlags reqFlag)
        {
            // Each reqFlag passed here is a single bit, so a nonzero result means that property
            // was set.
            return (this.localValuesSetFlags & reqFlag) != 0;
        }

        public bool FontFamilyIsDifferent(FontFamily textBlockValue)
        {
            // The result is false whenever the flag is unset, whatever argument is passed.
            return this.ReadFlag(PropertySetFlags.FontFamilyIsSet) && textBlockValue != this.fontFamily;
        }

        public bool CultureIsDifferent(CultureInfo textBlockValue)
        {
            return this.ReadFlag(PropertySetFlags.CultureIsSet) && textBlockValue != this.culture;
        }

        public bool FlowDirectionIsDifferent(FlowDirection textBlockValue)
        {
            return this.ReadFlag(PropertySetFlags.FlowDirectionIsSet) && textBlockValue != this.flowDirection;
        }

        public bool FontSizeIsDifferent(double textBlockValue)
        {
            return this.ReadFlag(PropertySetFlags.FontSizeIsSet) && textBlockValue != this.fontSize;
        }

        public bool FontStyleIsDifferent(FontStyle textBlockValue)
        {
            return this.ReadFlag(PropertySetFlags.FontStyleIsSet) && textBlockValue != this.fontStyle;
        }

        public bool FontWeightIsDifferent(FontWeight textBlockValue)
        {
            return this.ReadFlag(PropertySetFlags.FontWeightIsSet) && textBlockValue != this.fontWeight;
        }

        public bool ForegroundColorIsDifferent(Color textBlockValue)
        {
            return this.ReadFlag(PropertySetFlags.ForegroundColorIsSet) && textBlockValue != this.foregroundColor;
        }

        /// <summary>
        /// Only the set record is reset. The values stay, and every IsDifferent method returns
        /// false until its setter runs again.
        /// </summary>
        public void ClearPropertyFlags()
        {
            this.localValuesSetFlags = PropertySetFlags.None;
        }   

        public bool IsDecimal()
        {
            // For example, "12.5" has no letters and has a digit, so it returns true. "-" has no
            // digit and "A1" has a letter, so both return false. Empty text returns false.
            return !this.text.Any(ch => char.IsLetter(ch)) && this.text.Any(ch => char.IsDigit(ch));
        }

        public static bool IsWeakBidiCharacter(char ch)
        {
            return weakBidiCharacters.Contains(ch);
        }

        public bool ContainsWeakBidiCharacter()
        {
            // The result is true if either end matches. For example, "(12)" matches at the start.
            return this.ContainsWeakBidiCharacterAtStart() || this.ContainsWeakBidiCharacterAtEnd();
        }

        public bool ContainsWeakBidiCharacterAtStart()
        {
            // Empty text returns before indexing, which would otherwise throw.
            if (string.IsNullOrEmpty(this.text))
            {
                return false;
            }

            return IsWeakBidiCharacter(this.text[0]);
        }

        public bool ContainsWeakBidiCharacterAtEnd()
        {
            if (string.IsNullOrEmpty(this.text))
            {
                return false;
            }

            // For "12%" the last character '%' is in the set, so this returns true.
            return IsWeakBidiCharacter(this.text[this.text.Length - 1]);
        }
    }
}
