using ArtOfTest.WebAii.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.CodeGeneration
{
    /// <summary>
    ///  This file holds tests that aren't general usable statements. Too much
    ///  monkeying with parameters and literals.
    /// </summary>
    internal static class Usage
    {
        #region String format

        /// <summary>
        /// Replaces numbered placeholders by plain text substitution, so unlike string.Format
        /// braces need no escaping, for example "{0}+{1}" with 2, 3 gives "2+3"; a null argument
        /// throws.
        /// </summary>
        internal static string Format<T>(string codeLiteral, params T[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                codeLiteral = codeLiteral.Replace("{" + i + "}", args[i].ToString());
            }

            return codeLiteral;
        }

        #endregion String Format
    }
}
