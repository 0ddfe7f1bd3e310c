using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Lists
{
    /// <summary>
    /// Contains the default registered <see cref="ListStyle"/> instances.
    /// </summary>
    public static class DefaultListStyles
    {
        /// <summary>
        /// Static field initializers run in textual order, so this field must stay above
        /// BulletedListLevels, which reads it. Declared below it, the first bullet level would get
        /// null.
        /// </summary>
        internal static string FirstLevelBulletSymbol = "\uf0b7";

        /// <summary>
        /// Each entry pairs a bullet's text with the font it is drawn in. Levels cycle through
        /// these three entries by level index, so level 3 uses the first symbol and font again.
        /// </summary>
        private static readonly Tuple<string, FontFamily>[] BulletedListLevels =
            new Tuple<string, FontFamily>[]
                {
                    new Tuple<string, FontFamily>(FirstLevelBulletSymbol, new FontFamily("Symbol")),
                    new Tuple<string, FontFamily>("o", new FontFamily("Courier New")),
                    new Tuple<string, FontFamily>("\uF0A7", new FontFamily("Wingdings")),
                };

        /// <summary>
        /// Levels cycle through this array by level index, so level 3 returns to Decimal, level 4
        /// to LowerLetter, and so on.
        /// </summary>
        private static readonly ListNumberingFormat[] NumberedListLevels =
            new ListNumberingFormat[]
                {
                    ListNumberingFormat.Decimal,
                    ListNumberingFormat.LowerLetter,
                    ListNumberingFormat.LowerRoman,
                };

        /// <summary>
        /// Gets the <see cref="ListStyle"/> instance which results in no list styles being applied.
        /// </summary>
        public static ListStyle None { get; private set; }

        /// <summary>
        /// Gets the <see cref="ListStyle"/> instance which results in bulleted list styles being applied.
        /// </summary>
        public static ListStyle Bulleted { get; private set; }

        /// <summary>
        /// Gets the <see cref="ListStyle"/> instance which results in numbered list styles being applied.
        /// </summary>
        public static ListStyle Numbered { get; private set; }

        /// <summary>
        /// Gets the <see cref="ListStyle"/> instance which results in parenthesis numbered list styles being applied.
        /// </summary>
        public static ListStyle NumberedParenthesis { get; private set; }

        /// <summary>
        /// Gets the <see cref="ListStyle"/> instance which results in hierarchical styles being applied.
        /// </summary>
        public static ListStyle NumberedHierarchical { get; private set; }

        /// <summary>
        /// Gets default selection of <see cref="ListStyle"/> instances.
        /// Key is the list style name, value is the <see cref="ListStyle"/> instance,
        /// for example 'Bulleted' is the key for the bulleted <see cref="ListStyle"/> instance.
        /// </summary>
        public static Dictionary<string, ListStyle> RegisteredStyles { get; private set; }

        #region Initialization

        static DefaultListStyles()
        {
            CreateBulletedListStyle();
            CreateNumberedListStyle();
            CreateNumberedParenthesisStyle();
            CreateNumberedHierarchical();

            // The dictionary stores whatever the properties hold at this point, so every Create
            // call above must run first.
            RegisteredStyles = new Dictionary<string, ListStyle>
            {
                { "None", None },
                { "Bulleted", Bulleted },
                { "Numbered", Numbered },
                { "NumberedParenthesis", NumberedParenthesis },
                { "NumberedHierarchical", NumberedHierarchical },
            };
        }

        private static void CreateNumberedListStyle()
        {
            Numbered = CreateDefaultNumberedListStyle();
            Numbered.IsDefault = true;
        }

        /// <summary>
        /// Creates a new <see cref="ListStyle"/> instance.
        /// </summary>
        public static ListStyle CreateDefaultNumberedListStyle()
        {
            ListStyle numberedStyle = new ListStyle();
            for (int i = 0; i < ListStyle.ListLevels; i++)
            {
                // The escaped braces produce a placeholder for this level's own number: for i = 1
                // the text is "{1}.". Indent grows by 24 per level: level 0 is 48, level 2 is 96.
                numberedStyle.Levels.Add(new ListLevelStyle
                {
                    StartingIndex = 1,
                    NumberingFormat = NumberedListLevels[i % NumberedListLevels.Length],
                    LevelText = $"{{{i}}}.",
                    Indent = 48 + i * 24,
                });
            }

            return numberedStyle;
        }

        private static void CreateNumberedParenthesisStyle()
        {
            NumberedParenthesis = new ListStyle();
            NumberedParenthesis.IsDefault = true;
            for (int i = 0; i < ListStyle.ListLevels; i++)
            {
                // Same as the numbered style, except the number is followed by ")" instead of ".":
                // for i = 0 the text is "{0})".
                NumberedParenthesis.Levels.Add(new ListLevelStyle
                {
                    StartingIndex = 1,
                    NumberingFormat = NumberedListLevels[i % NumberedListLevels.Length],
                    LevelText = $"{{{i}}})",
                    Indent = 48 + i * 24,
                });
            }
        }

        private static void CreateNumberedHierarchical()
        {
            NumberedHierarchical = new ListStyle();
            NumberedHierarchical.IsDefault = true;
            for (int i = 0; i < ListStyle.ListLevels; i++)
            {
                StringBuilder levelText = new StringBuilder();
                // Appends a placeholder for every level up to and including this one, so level 2
                // gets "{0}.{1}.{2}." and shows the numbers of all its parent levels.
                for (int j = 0; j < i + 1; j++)
                {
                    levelText.Append($"{{{j}}}.");
                }

                NumberedHierarchical.Levels.Add(new ListLevelStyle
                {
                    StartingIndex = 1,
                    NumberingFormat = ListNumberingFormat.Decimal,
                    LevelText = levelText.ToString(),
                    Indent = 48 + i * 24,
                });
            }
        }

        private static void CreateBulletedListStyle()
        {
            Bulleted = CreateDefaultBulletedListStyle();
            Bulleted.IsDefault = true;
        }

        /// <summary>
        /// Creates a new <see cref="ListStyle"/> instance with the default bullet list styles.
        /// </summary>
        public static ListStyle CreateDefaultBulletedListStyle()
        {
            ListStyle bulletedStyle = new ListStyle();
            for (int i = 0; i < ListStyle.ListLevels; i++)
            {
                // The symbol and its font are read from the same entry so they always stay
                // matched.
                var levelText = BulletedListLevels[i % BulletedListLevels.Length];
                bulletedStyle.Levels.Add(new ListLevelStyle
                {
                    StartingIndex = 1,
                    NumberingFormat = ListNumberingFormat.Bullet,
                    LevelText = levelText.Item1,
                    FontFamily = levelText.Item2,
                    FontWeight = FontWeights.Normal,
                    Indent = 48 + i * 24,
                });
            }

            return bulletedStyle;
        }

        #endregion
    }
}
