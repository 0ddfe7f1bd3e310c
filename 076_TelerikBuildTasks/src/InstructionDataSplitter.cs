/*
 * Parses processing-instruction data made of key="value" pairs into a dictionary: a="1" b = "x y"
 * gives a mapped to 1 and b mapped to x y, and a repeated key keeps its last value.
 */
namespace Telerik.BuildTasks
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Linq;

    internal static class InstructionDataSplitter
    {
        /// <summary>
        /// Keys must start with a letter or underscore, and values cannot contain a double quote;
        /// with ExplicitCapture the named groups key and value are numbered 1 and 2.
        /// </summary>
        private static Regex spliterRegex = new Regex(@"(?>^|\s)(?<key>[a-zA-Z_](?>[a-zA-Z0-9_]*))(?>\s*)=(?>\s*)""(?<value>(?>[^""]*))""", RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.CultureInvariant);

        public static IDictionary<string, string> Split(string data)
        {
            var matches = spliterRegex.Matches(data);
            var result = new Dictionary<string, string>();
            foreach (var match in matches.OfType<Match>())
            {
                result[match.Groups[1].Value] = match.Groups[2].Value;
            }

            return result;
        }
    }
}
