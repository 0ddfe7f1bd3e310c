/*
 * Adds `StringBuilder` helpers that chain, appending formatted lines or a batch of lines, plus a
 * null-safe emptiness check.
 */
using System.Collections.Generic;
using System.Text;

namespace Telerik.TestingFramework.Extensions
{
    public static partial class StringExtensions
    {
        /// <summary>
        /// Returns the same builder, so calls can be chained.
        /// </summary>
        public static StringBuilder AppendFormatLine(this StringBuilder sb, string strFormat, params object[] aobjParams)
        {
            return sb.AppendFormat(strFormat, aobjParams).AppendLine();
        }

        public static StringBuilder AppendLines(this StringBuilder sb, IEnumerable<string> values)
        {
            foreach (string strLine in values)
            {
                sb.AppendLine(strLine);
            }
            return sb;
        }

        public static bool IsNullOrEmpty(this StringBuilder sb)
        {
            return ((sb == null) || (sb.Length == 0));
        }
    }
}
