namespace DistributionValidator.HelperClasses
{
    using System;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Converts wildcard file names to their equivelant regular expressions to let wildcard matching occur.
    /// </summary>
    public class Wildcard : Regex
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Wildcard"/> class
        /// with the specified wildcard pattern.
        /// </summary>
        /// <param name="pattern">File name pattern.</param>
        public Wildcard(string pattern)
            : base(WildcardToRegex(pattern))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Wildcard"/> class
        /// with the specified wildcard pattern and provided regex options.
        /// </summary>
        /// <param name="pattern">File name pattern.</param>
        /// <param name="options">RegexOptions value.</param>
        public Wildcard(string pattern, RegexOptions options)
            : base(WildcardToRegex(pattern), options)
        {
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Converts wildcard pattern string to a regular expression string.
        /// </summary>
        /// <param name="pattern">Wildcard string representing a file name.</param>
        /// <returns>Regular expression string representing the wildcard file name.</returns>
        public static string WildcardToRegex(string pattern)
        {
            // Escaping first makes every other character literal; only the escaped '*' and '?'
            // become ".*" and ".". Example: "App*.dll" becomes "^App.*\.dll$".
            string result = Regex.Escape(pattern)
                    .Replace("\\*", ".*")
                    .Replace("\\?", ".");

            // Anchors force the pattern to cover the whole name, so "*.dll" does not match
            // "a.dll.bak".
            return string.Format("^{0}$", result);
        }
        #endregion
    }
}
