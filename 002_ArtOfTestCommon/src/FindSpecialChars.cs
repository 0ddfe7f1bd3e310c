using System;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Special characters that can used in find clauses
    /// </summary>
    public static class FindSpecialChars
    {
        /// <summary>
        /// Indicates a 'contains' clause. Example: "InnerText=~abc"
        /// </summary>
        public const Char Contains = '~';

        /// <summary>
        /// Indicates a 'NotContains' clause. Example: "InnerText=!tes"
        /// </summary>
        public const Char NotContain = '!';

        /// <summary>
        /// Indicates a 'StartsWith' clause. Example "InnerText=^abc"
        /// </summary>
        public const Char StartsWith = '^';

        /// <summary>
        /// Indicates a 'EndsWith' clause. Example "InnerText=?abc"
        /// </summary>
        public const Char EndsWith = '?';

        /// <summary>
        /// Indicates a RegEx clause. Example "OuterHtml=#re[g,G]ex[ample]"  value = ^re[g,G]ex[ample]$
        /// </summary>
        public const Char RegEx = '#';

        /// <summary>
        /// Indicates the end of a chain. '|' (pipe, bar sign)
        /// </summary>
        public const Char Pipe = '|';

        /// <summary>
        /// Indicates prepending an escape value. This way if a value needs to begin with
        /// a special character, it can be escaped.
        /// </summary>
        public const Char Escape = '\'';

        /// <summary>
        /// Indicates that there's an exact match
        /// </summary>
        public const Char Equal = '=';
        /// <summary>
        /// The text after '-' is dropped; Missing only tests for absence.
        /// </summary>
        public const Char Missing = '-';

        /// <summary>
        /// The text after '+' is dropped as well.
        /// </summary>
        public const Char Exists = '+';
        /// <summary>
        /// This separator splits the segments of an expression path.
        /// </summary>
        public const Char ExpPathSeparator = '/';
    }
}
