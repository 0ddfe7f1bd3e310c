namespace Telerik.Windows.Documents.Model
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Represents a line breaking rule, which describes set of characters on which a line break is allowed (if <see cref="RadDocument.AllowSmartLineBreaks"/> is set to false) or forbidded (if <see cref="RadDocument.AllowSmartLineBreaks"/> is set to true).
    /// </summary>
    public class LineBreakingRule
    {
        private HashSet<char> characters = new HashSet<char>();
        private ReadOnlyCollection<char> readOnlyCharacters;

        /// <summary>
        /// The set of characters on which a line break is allowed (if <see cref="RadDocument.AllowSmartLineBreaks"/> is set to false) or forbidden (if <see cref="RadDocument.AllowSmartLineBreaks"/> is set to true).
        /// </summary>
        public ReadOnlyCollection<char> Characters
        {
            get
            {
                if (this.readOnlyCharacters == null)
                {
                    // Cached sorted copy; SetCharacters clears it, so a new character set is
                    // rebuilt on the next read.
                    this.readOnlyCharacters = new ReadOnlyCollection<char>(this.GetCharactersOrdered().ToList());
                }
                return this.readOnlyCharacters;
            }
        }

        /// <summary>
        /// Gets the language of the rule.
        /// </summary>
        public LineBreakingRuleLanguage Language { get; private set; }

        /// <summary>
        /// Gets or sets the characters as a string.
        /// </summary>
        /// <value>The characters string.</value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XamlSerializable("")]
        public string CharactersString
        {
            get
            {
                // Sorted order keeps the serialized string the same for the same set of
                // characters.
                return string.Join(string.Empty, this.GetCharactersOrdered());
            }
            set
            {
                this.SetCharacters(value ?? string.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the language information.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XamlSerializable]
        public LineBreakingRuleLanguage LanguageInfo
        {
            get
            {
                return this.Language;
            }
            set
            {
                this.Language = value;
            }
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="LineBreakingRule" /> class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public LineBreakingRule()
        {
        }

        /// <summary>
        /// Copies the set so changes to one rule never affect the other.
        /// </summary>
        internal LineBreakingRule(LineBreakingRule rule)
        {
            this.Language = rule.Language;
            this.characters = new HashSet<char>(rule.characters);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LineBreakingRule"/> class.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="characters">The characters.</param>
        public LineBreakingRule(LineBreakingRuleLanguage language, char[] characters)
        {
            this.SetCharacters(characters);
            this.Language = language;
        }

        /// <summary>
        /// Whether the character allows or forbids a break depends on AllowSmartLineBreaks; this
        /// method only tests membership.
        /// </summary>
        internal bool CharacterSatisfiesRule(char c)
        {
            return this.characters.Contains(c);
        }

        private IEnumerable<char> GetCharactersOrdered()
        {
            return this.characters.OrderBy(c => c);
        }

        private void SetCharacters(IEnumerable<char> charactersToSet)
        {
            this.characters = new HashSet<char>(charactersToSet);
            this.readOnlyCharacters = null;
        }
    }
}
